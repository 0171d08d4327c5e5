/*
 * A NamedObject with a rank and a parent reference stored as XML elements. ToString returns only
 * Name, so any string conversion of a genre shows just its name.
 */
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    public class Genre : NamedObject
    {
        [XmlElement("Rank")]
        public short Rank;
        [XmlElement("Parent")]
        public ushort Parent;

        public Genre() { }
        public Genre(ushort Id, string Name, ushort Parent)
        {
            this.Id = Id;
            this.Name = Name;
            this.Parent = Parent;
        }

        public override string ToString()
        { return Name; }
    }
}
