/*
 * Key-value store with optional named groups; Get can exclude the in-memory cache, and a grouped
 * Add can set an update flag.
 */
using System;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface IStorage
    {
        T Get<T>(string key, Boolean includeInMemoryCache = true);

        T Get<T>(string key, string group, Boolean includeInMemoryCache = true);

        void Add(string key, object value);

        void Add(string key, object value, string group, Boolean markForUpdate = false);

        void Remove(string key);

        void Remove(string key, string group);

        void Save();
    }
}
