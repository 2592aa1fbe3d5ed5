/*
 * Maps lowercase class names to facet types so Core can create facets from the names stored in a
 * record's "facets" array. The dictionary is filled on first lookup with eleven types. Lookups are
 * case-sensitive on the lowercase key, and a name not listed throws KeyNotFoundException from the
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.CalvoRia.Facets
{
    internal static class ListFacetClass
    {
        private static Dictionary<string, Type> _listFacetClassType = new Dictionary<string, Type>();

        internal static Type GetFacetClassTypeFromTypeString(string facetName)
        {
            // An empty dictionary marks the first call, which fills the table once; later calls
            // only look up.
            if (_listFacetClassType.Count() == 0)
            {
                _listFacetClassType.Add(typeof(Browser).Name.ToLower(), typeof(Browser));
                _listFacetClassType.Add(typeof(Component).Name.ToLower(), typeof(Component));
                _listFacetClassType.Add(typeof(Content).Name.ToLower(), typeof(Content));
                _listFacetClassType.Add(typeof(Device).Name.ToLower(), typeof(Device));
                _listFacetClassType.Add(typeof(Entitlement).Name.ToLower(), typeof(Entitlement));
                _listFacetClassType.Add(typeof(Geo).Name.ToLower(), typeof(Geo));
                _listFacetClassType.Add(typeof(Http).Name.ToLower(), typeof(Http));
                _listFacetClassType.Add(typeof(Operation).Name.ToLower(), typeof(Operation));
                _listFacetClassType.Add(typeof(Product).Name.ToLower(), typeof(Product));
                _listFacetClassType.Add(typeof(Search).Name.ToLower(), typeof(Search));
                _listFacetClassType.Add(typeof(User).Name.ToLower(), typeof(User));
            }
            return _listFacetClassType[facetName];
        }
    }
}
