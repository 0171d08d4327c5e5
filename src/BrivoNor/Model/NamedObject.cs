/*
 * Base for objects with an id and a name that reads back in the current menu language when a
 * translation exists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    public abstract class NamedObject
    {
        public uint Id;
        public string Name
        {
            get
            {
                ObjectName current = TranslatedName.Find(tn => { return tn.Language == App.Menu.Labels.CurrentLanguage.Code; });
                return (current != null) ? current.Name : name;
            }
            // Setting stores only the fallback name; translations stay unchanged.
            set { name = value; }
        }
        [XmlElement("TName")]
        public List<ObjectName> TranslatedName = new List<ObjectName>();
        private string name;
    }
}
