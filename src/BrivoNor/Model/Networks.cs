using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrivoNor.Model
{
    /// <summary>
    /// Serializes as a "Networks" element; ids are expected to be unique, since lookups stop at the
    /// first match.
    /// </summary>
    [XmlRoot("Networks")]
    public class Networks : List<Network>
    {
        public Networks() 
        { 
        }

        /// <summary>
        /// Preallocates room for the given number of items.
        /// </summary>
        public Networks(int capacity) 
            :base(capacity) 
        {
        }
        public Network GetNetwork(uint Id)
        {
            foreach (Network network in this)
                if (network.Id == Id)
                    return network;
            // A miss yields a new Network with id 0 and an empty name, never null.
            return new Network(0, string.Empty, 0);
        }

        public Network GetNetwork(string Name)
        {
            // Name matching is exact and case-sensitive.
            foreach (Network network in this)
                if (network.Name == Name)
                    return network;
            return new Network(0, string.Empty, 0);
        }

        /// <summary>This method does not ensure that the name is unique; it always adds a new network.</summary>
        /// <param name="Name"></param>
        /// <return>Returns a new network with highest Id + 1.</return>
        public Network CreateNewNetwork(string Name, ushort Country)
        {
            // Starting at 0 makes the first id in an empty list 1.
            uint id = 0;
            foreach (Network network1 in this)
                if(id < network1.Id)
                    id = network1.Id;

            // Example: ids 3, 7, 5 give 8; gaps are never reused, and uint.MaxValue wraps to 0.
            id++;
            Network newNetwork = new Network(id, Name, Country);
            // The new network is added to this list before being returned.
            Add(newNetwork);
            return newNetwork;
        }
    }
}
