/*
 * Maps occurrence names to their property dictionaries. It can be rebuilt from a plain dictionary,
 * for example after deserialization, or exported back to one.
 */
namespace InventorConnector.CADFramework.Models
{
    public class ExchangePropertyCache
    {
        private readonly Dictionary<string, Dictionary<string, string>> _occurrenceProperties = new();

        public int Count => _occurrenceProperties.Count;

        public void Add(string occurrenceName, Dictionary<string, string> properties)
        {
            // Uses the indexer, so adding an existing name replaces that name's properties instead
            // of throwing.
            _occurrenceProperties[occurrenceName] = properties;
        }

        public bool TryGetProperties(string occurrenceName, out Dictionary<string, string> properties)
        {
            return _occurrenceProperties.TryGetValue(occurrenceName, out properties);
        }

        public bool ContainsKey(string occurrenceName) => _occurrenceProperties.ContainsKey(occurrenceName);

        public void Clear() => _occurrenceProperties.Clear();

        public Dictionary<string, Dictionary<string, string>> ToDictionary()
        {
            // Only the outer dictionary is copied. The inner property dictionaries are the same
            // objects the cache holds.
            return new Dictionary<string, Dictionary<string, string>>(_occurrenceProperties);
        }

        public static ExchangePropertyCache FromDictionary(Dictionary<string, Dictionary<string, string>> dict)
        {
            var cache = new ExchangePropertyCache();
            // A null input gives an empty cache. The inner dictionaries are stored by reference,
            // not copied.
            if (dict != null)
            {
                foreach (var kvp in dict)
                    cache._occurrenceProperties[kvp.Key] = kvp.Value;
            }
            return cache;
        }
    }
}
