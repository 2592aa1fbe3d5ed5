/*
 * Wraps a Dictionary so that every operation takes a lock on the inner dictionary object, which
 * lets one instance be shared across threads. Queries that return many entries copy them into a
 * new list or dictionary while the lock is held, so callers iterate a snapshot rather than the
 * live map. Newtonsoft.Json serializes only the private dictionary field; the indexer and Values
 * are marked JsonIgnore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Utilities
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryMainClass']/*" />
    [JsonObject]
    internal class LockedDictionary<TKey, TValue>
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryDictionary']/*" />
        [JsonProperty]
        private Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryIndexer']/*" />
        [JsonIgnore]
        public TValue this[TKey key]
        {
            get
            {
                // The getter throws KeyNotFoundException for a missing key. The setter adds a new
                // key or replaces an existing value.
                lock (dictionary)
                {
                    return dictionary[key];
                }
            }
            set
            {
                lock (dictionary)
                {
                    dictionary[key] = value;
                }
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryValues']/*" />
        [JsonIgnore]
        public Dictionary<TKey, TValue>.ValueCollection Values
        {
            get
            {
                lock (dictionary)
                {
                    // Copies the dictionary, keeping its comparer, inside the lock and returns the
                    // copy's ValueCollection. Later writes to this wrapper therefore do not show
                    // up while the caller enumerates the result.
                    return new Dictionary<TKey, TValue>(dictionary, dictionary.Comparer).Values;
                }
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryDefaultConstructor']/*" />
        public LockedDictionary()
        {
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryParameterizedConstructor']/*" />
        public LockedDictionary(Dictionary<TKey, TValue> dict)
        {
            // The given dictionary is used as it is, not copied: its comparer is kept and it
            // becomes the lock object. A null argument makes every later lock statement throw
            // ArgumentNullException.
            dictionary = dict;
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryWhere']/*" />
        public IEnumerable<KeyValuePair<TKey, TValue>> Where(Func<KeyValuePair<TKey, TValue>, bool> predicate)
        {
            lock (dictionary)
            {
                // ToList runs the predicate inside the lock. Returning the lazy Where query
                // instead would enumerate the live dictionary after the lock is released.
                return dictionary.Where(predicate).ToList();
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryGetEnumerable']/*" />
        public IEnumerable<KeyValuePair<TKey, TValue>> GetEnumerable()
        {
            lock (dictionary)
            {
                // Select(i => i).ToList() is a plain list copy of all pairs, taken while the lock
                // is held.
                return dictionary.Select(i => i).ToList();
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryAdd']/*" />
        public void Add(TKey key, TValue value)
        {
            lock (dictionary)
            {
                // Throws ArgumentException on a duplicate key, unlike AddOrUpdate and the indexer
                // setter.
                dictionary.Add(key, value);
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryAddOrUpdate']/*" />
        public void AddOrUpdate(TKey key, TValue value)
        {
            lock (dictionary)
            {
                // The check and the write share one lock, so no other call on this wrapper can
                // insert the key between them.
                if (dictionary.ContainsKey(key))
                {
                    dictionary[key] = value;
                }
                else
                {
                    dictionary.Add(key, value);
                }
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryContainsKey']/*" />
        public bool ContainsKey(TKey key)
        {
            lock (dictionary)
            {
                return dictionary.ContainsKey(key);
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryRemove']/*" />
        public bool Remove(TKey key)
        {
            lock (dictionary)
            {
                // Returns false when the key is absent rather than throwing.
                return dictionary.Remove(key);
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/Utilities/LockedDictionary[@name='LockedDictionaryClear']/*" />
        public void Clear()
        {
            lock (dictionary)
            {
                dictionary.Clear();
            }
        }
    }
}
