/*
 * Gives a two-way lookup between type ids (keys) and fully qualified class names (values), backed
 * by its own copy of the given dictionary. Lookup by type id is a direct key lookup, while lookup
 * by class name scans the values and returns the first match.
 */
using System.Collections.Generic;
using System.Linq;


namespace Autodesk.DataExchange.Converters.Utils
{
    internal class ComponentSchemaManager
    {
        internal Dictionary<string, string> Schemas;
        public ComponentSchemaManager (Dictionary<string, string> schemas)
        {
            // Copying into a new dictionary means later edits to the caller's dictionary do not
            // change these lookups.
            Schemas= new Dictionary<string, string>();
            foreach(KeyValuePair<string, string> pair in schemas)
            {
                if(!Schemas.ContainsKey(pair.Key))
                    Schemas.Add(pair.Key, pair.Value);
            }
        }

        public string GetTypeId(string fullyQualifiedClassName)
        {
            // When no value matches, FirstOrDefault returns a default pair whose Key is null, so
            // null means not found. If several ids share one class name, the first in enumeration
            // order wins.
            var myKey = Schemas.FirstOrDefault(x => x.Value == fullyQualifiedClassName).Key;
            if(myKey != null) return myKey.ToString();
            return null;
            
        }

        public string GetFullyQualifiedClassName(string typeId)
        {
            // A null typeId makes ContainsKey throw ArgumentNullException instead of returning
            // null.
            if (Schemas.ContainsKey(typeId))
                return Schemas[typeId];
            return null;
        }

        public int Count { get { return Schemas.Count; } }
    }
}
