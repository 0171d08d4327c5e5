/*
 * Holds a list of Language entries, serialized under a "Languages" XML root element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    [XmlRoot("Languages")]
    public class Languages : List<Language>
    {
    }
}
