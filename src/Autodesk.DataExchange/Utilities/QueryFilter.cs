/*
 * Collects key/value filter pairs and renders them as one string, each pair written key==value and
 * the pairs joined by semicolons.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.DataExchange.Utilities
{
    ///<include file="DataExchangeDocs.xml" path="DataExchange/Utilities/QueryFilter[@name='QueryFilterClass']/*" />
    internal class QueryFilter
    {
        public IDictionary<string, string> Filters { get; set; }

        public QueryFilter()
        {
            Filters = new Dictionary<string, string>();
        }

        public override string ToString()
        {
            // For example, {a: "1", b: "2"} gives "a==1;b==2" in the dictionary's enumeration
            // order. No filters gives an empty string, and keys and values are inserted without
            // escaping.
            IEnumerable<string> filters = Filters.Select(item => $"{item.Key}=={item.Value}");
            return String.Join(";", filters);
        }
    }
}
