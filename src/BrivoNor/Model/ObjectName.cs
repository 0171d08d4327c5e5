/*
 * Holds one translated name as XML text, tagged by lng attribute.
 */
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    public class ObjectName
    {
        [XmlText]
        public string Name;
        [XmlAttribute("lng")]
        public string Language;
    }
}
