namespace Autodesk.DataExchange.Extensions
{
    /// <summary>
    /// Represents the Dictionary Extension class
    /// </summary>
    internal static class DictionaryExtensions
    {
        /// <summary>
        /// Gets the value of the type T from the dictionary based on the key, or returns 
        /// the default value of type T.
        /// </summary>
        /// <typeparam name="TKey">Type of the key</typeparam>
        /// <typeparam name="TValue">Type of the value</typeparam>
        /// <param name="dictionary"> The dictionary contaning the key and value </param>
        /// <param name="key"> The key to lookup in the dicionary</param>
        /// <param name="defaultValue">The default value to return when not found.</param>
        /// <returns>the type of the value set</returns>
        public static TValue GetValueOrDefault<TKey, TValue>(
            this Dictionary<TKey, TValue> dictionary,
            TKey key,
            TValue defaultValue = default)
        {

            // Being an extension method, this can be called on a null dictionary, and then returns
            // the default instead of throwing.
            if (dictionary is null)
            {
                return defaultValue;
            }

            // A null key still throws from TryGetValue, so this guards only against a null
            // dictionary.
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
