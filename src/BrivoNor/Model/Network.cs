/*
 * Named network record serialized as XML, carrying rank, country and image version. It also
 * exposes a picture loaded lazily from Networks/Images/{Id}.png.
 */
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    public class Network : NamedObject
    {
        const string ImagePath = "Networks/Images/";

        [XmlElement("Rank")]
        public uint Rank;
        [XmlElement("Country")]
        public ushort Country;
        [XmlElement("ImageVersion")]
        public ushort ImageVersion;

        Image image;
        [XmlIgnore]
        public Image Image
        {
            get
            {
                // Loading happens only while no image is held and the file exists; a read or
                // decode failure leaves image null, so the next read tries again.
                if (image == null && FileUtil.Exists(ImagePath, string.Format("{0}.png", Id)))
                {
                    try
                    {
                        // A copy, since a bitmap needs its stream for as long as it lives.
                        using (MemoryStream stream = new MemoryStream(FileUtil.ReadAllBytes(ImagePath, string.Format("{0}.png", Id))))
                        using (Bitmap stored = new Bitmap(stream))
                        {
                            // Copying into a new Bitmap detaches the image from the stream, which
                            // the using block then disposes.
                            image = new Bitmap(stored);
                        }
                    }
                    catch { }
                }
                return image;
            }
            set
            {
                // The previous image is disposed, so any reference obtained earlier becomes
                // unusable after a new one is assigned.
                if (image != null) image.Dispose();
                image = value;
            }
        }

        public Network()
        {
        }
        public Network(uint Id, string Name, ushort Country)
        {
            this.Id = Id;
            this.Name = Name;
            this.Country = Country;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
