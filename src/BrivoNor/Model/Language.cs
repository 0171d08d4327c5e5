/*
 * Serializable named language record that adds a Code element to the Id and Name its constructor
 * sets.
 */
using System.Xml.Serialization;
namespace BrivoNor.Model
{
    public class Language : NamedObject
    {
        [XmlElement("Code")]
        public string Code;
        public Language()
        {
        }
        public Language(ushort Id, string Name, string Code)
        {
            this.Id = Id;
            this.Name = Name;
            this.Code = Code;
        }
    }
}
