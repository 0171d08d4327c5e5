/*
 * Holds a list of Country entries, serialized under a "Countries" XML root, and finds one by id;
 * the first match wins.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    [XmlRoot("Countries")]
    public class Countries : List<Country>
    {
        public Country GetCountry(uint id)
        {
            foreach (Country country in this)
                if (country.Id == id)
                    return country;
            // When no id matches, a new Country with id 0 and name "Other" is returned and is not
            // added to the list.
            return new Country(0, "Other");
        }
    }
}
