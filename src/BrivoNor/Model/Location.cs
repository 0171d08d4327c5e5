/*
 * A NamedObject for a place, with its country, parent and browsable flag stored as XML elements.
 * The full constructor lets callers leave out the last three, which then default to 0, 0 and true.
 */
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    public class Location : NamedObject
    {
        [XmlElement("Country")]
        public ushort Country;
        [XmlElement("Parent")]
        public uint Parent;
        [XmlElement("Browsable")]
        public bool Browsable;

        public Location() { }
        public Location(uint Id, string Name, ushort Country = 0, uint Parent = 0, bool Browsable = true)
        {
            this.Id = Id;
            this.Name = Name;
            this.Country = Country;
            this.Parent = Parent;
            this.Browsable = Browsable;
        }
    }
}
