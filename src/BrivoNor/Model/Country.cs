/*
 * Supplies each country's flag as a 42x28 bitmap, created the first time Flag is read. GetFlag
 * first tries a cached PNG under Data/Flags named after the Id and scales it. If that fails, it
 * returns a default flag and starts a background worker running LoadFlag. LoadFlag downloads the
 * image, writes it to that same cache file, scales it, stores it in the country's flag field and
 * asks the main window to refresh its images. GetFlag and the Flag setter both lock on the
 * instance.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using App.Menu;
namespace BrivoNor.Model
{
    public class Country : NamedObject
    {
        [XmlElement("ISO2")]
        public string ISO2;
        /// <summary>
        /// Holds the already-scaled flag; it is null until GetFlag first runs, and afterwards holds
        /// either the default flag or a loaded image.
        /// </summary>
        private Bitmap flag;
        [XmlElement("Location")]
        public uint Location;
        /// <summary>
        /// Once flag is set here it stays non-null, so disk and network are tried at most once per
        /// instance unless the Flag setter assigns null.
        /// </summary>
        private Bitmap GetFlag()
        {
            lock (this)
            {
                // If there is no flag yet loaded get it from disk
                // On failure of that download it, afterwards
                // Until then use a default flag
                if (flag == null)
                {
                    // No country? Use the default flag
                    if (Id == 0)
                    {
                        // Id 0 never touches the disk or the network.
                        flag = Icons.DefaultFlag();
                    }
                    else
                    {
                        Bitmap oFlag = null;
                        // Cached flag can be loaded from disk
                        try
                        {
                            // The target bitmap is created before the file is opened, so the catch
                            // can dispose it when opening or decoding fails.
                            oFlag = new Bitmap(42, 28);
                            using (FileStream fileStream = new FileStream(FileUtil.GetPath("Data/Flags", Id + ".png"), FileMode.Open))
                            {
                                using (Bitmap iFlag = new Bitmap(fileStream))
                                {
                                    using (Graphics graphics = Graphics.FromImage(oFlag))
                                    {
                                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                                        graphics.CompositingQuality = CompositingQuality.HighQuality;
                                        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                                        // Any source size is stretched to exactly 42x28; a 64x32
                                        // file, for example, ends up squashed to this box.
                                        graphics.DrawImage(iFlag, new Rectangle(0, 0, 42, 28));
                                    }
                                }
                            }

                            // Assigned only after drawing succeeds, so any failure leaves flag
                            // null and falls through to the download path below.
                            flag = oFlag;
                        }
                        catch
                        {
                            oFlag?.Dispose();
                        }
                    }

                    // Flag couldn't be loaded from disk, download it in the background
                    if (flag == null)
                    {
                        // Flag couldn't be loaded load a default for now
                        flag = Icons.DefaultFlag();
                        // The default flag is already stored, so callers get it at once; LoadFlag
                        // later replaces it, and callers see the new image only when they read
                        // Flag again.
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += LoadFlag;
                        worker.RunWorkerAsync(this);
                    }
                }

                return flag;
            }
        }
        /// <summary>
        /// Runs on a background thread as the DoWork handler; the country arrives through
        /// e.Argument.
        /// </summary>
        private static void LoadFlag(object sender, DoWorkEventArgs e)
        {
            Country country = (Country)e.Argument;

            Image origImg = null;
            // Download flag and make it 42x28
            try
            {
                // Any download or decode failure leaves origImg null, so the default flag stays
                // and no further attempt is made for this instance.
                using (MemoryStream stream = new MemoryStream(new WebClient().DownloadData(new Uri("http://www.flags.example/CFlag32/" + country.Id + ".png"))))
                {
                    origImg = new Bitmap(stream);
                }
            }
            catch
            {
            }

            // Save original flag to disk
            if (origImg != null)
            {
                // The full-size original is cached, not the scaled copy, because GetFlag scales
                // whatever it loads from disk; a failed write is ignored and the scaled image is
                // still used.
                try
                {
                    // Save flag
                    using (FileStream fileStream = new FileStream(FileUtil.GetPath("Data/Flags", country.Id + ".png"), FileMode.Create))
                    {
                        origImg.Save(fileStream, ImageFormat.Png);
                    }
                }
                catch
                {
                }
            }

            if (origImg != null)
            {
                Bitmap img = new Bitmap(42, 28);
                using (Graphics graphics = Graphics.FromImage(img))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    graphics.DrawImage(origImg, new Rectangle(0, 0, 42, 28));
                }
                origImg.Dispose();

                // Swaps out the default flag that GetFlag stored.
                country.flag = img;
                // Lets the window redraw with the downloaded flag, since anything drawn earlier
                // used the default.
                MainWindow.GetInstance().RequestImageUpdate();
            }

            e.Result = country;
        }
        [XmlIgnore]
        public Bitmap Flag
        {
            get
            {
                return GetFlag();
            }
            set
            {
                lock (this)
                {
                    flag = value;
                }
            }
        }
        public Country()
        {
        }
        public Country(ushort Id, string Name)
        {
            this.Id = Id;
            this.Name = Name;
        }
    }
}
