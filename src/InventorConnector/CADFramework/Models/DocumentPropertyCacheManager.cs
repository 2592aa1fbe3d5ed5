/*
 * Keeps per-exchange property caches in three places. Live caches are keyed by the open Document
 * object. Persistent caches are keyed by document display name and then by FileUrn, so one
 * document can carry several exchanges. RestoredCache is a single cache rebuilt from serialized
 * text. SerializePersistentCaches turns the persistent layer into nested JSON through
 * ExchangePropertyCache.ToDictionary, and RestoreFromSerialized reads that shape back, merging
 * every document and FileUrn into RestoredCache by occurrence name. Clear resets all three.
 */
using Inventor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InventorConnector.CADFramework.Models
{
    public class DocumentPropertyCacheManager
    {
        /// <summary>
        /// Keyed by the Document object itself, not its name; lookups by name go through
        /// FindDocumentCacheByDisplayName, which scans every entry.
        /// </summary>
        private readonly Dictionary<Document, ExchangePropertyCache> _documentCaches =
            new Dictionary<Document, ExchangePropertyCache>();

        // Two-level structure: doc display name → FileUrn → cache
        // Supports multiple exchanges on the same document
        private readonly Dictionary<string, Dictionary<string, ExchangePropertyCache>> _persistentCaches =
            new Dictionary<string, Dictionary<string, ExchangePropertyCache>>();

        // Cache restored from serialized data
        public ExchangePropertyCache RestoredCache { get; set; } = new ExchangePropertyCache();

        public int DocumentCacheCount => _documentCaches.Count;

        /// <summary>
        /// Replaces any cache already held for the same document.
        /// </summary>
        public void StoreDocumentCache(Document doc, ExchangePropertyCache cache)
        {
            _documentCaches[doc] = cache;
        }

        public ExchangePropertyCache GetDocumentCache(Document doc)
        {
            return _documentCaches.TryGetValue(doc, out var cache) ? cache : null;
        }

        /// <summary>
        /// Returns the cache of the first document whose DisplayName matches, ignoring case. With
        /// no match, FirstOrDefault yields a default pair with a null key, and the null-or-empty
        /// check turns that into a null result.
        /// </summary>
        public ExchangePropertyCache FindDocumentCacheByDisplayName(string displayName)
        {
            var kvp = _documentCaches.FirstOrDefault(kvp =>
                kvp.Key.DisplayName.Equals(displayName, StringComparison.OrdinalIgnoreCase));
            return string.IsNullOrEmpty(kvp.Key?.DisplayName) ? null : kvp.Value;
        }

        public bool HasDocumentCache(Document doc)
        {
            return _documentCaches.ContainsKey(doc);
        }

        public void RemoveDocument(Document doc)
        {
            if (_documentCaches.ContainsKey(doc))
                _documentCaches.Remove(doc);
        }

        public bool HasAnyDocumentCaches() => _documentCaches.Count > 0;

        /// <summary>
        /// The inner map is created on first use. Storing the same document name and FileUrn again
        /// replaces the earlier cache.
        /// </summary>
        public void StorePersistentCache(string documentName, string fileUrn, ExchangePropertyCache cache)
        {
            if (!_persistentCaches.ContainsKey(documentName))
                _persistentCaches[documentName] = new Dictionary<string, ExchangePropertyCache>();
            _persistentCaches[documentName][fileUrn] = cache;
        }

        public bool HasAnyPersistentCaches() => _persistentCaches.Count > 0;

        /// <summary>
        /// Drops every FileUrn entry under that document name at once.
        /// </summary>
        public void RemovePersistentCache(string documentName)
        {
            if (_persistentCaches.ContainsKey(documentName))
                _persistentCaches.Remove(documentName);
        }

        /// <summary>
        /// Each cache is converted with ToDictionary, so the JSON holds only plain strings, nested
        /// four levels deep.
        /// </summary>
        public string SerializePersistentCaches()
        {
            // Serialize: doc display name → FileUrn → occName → (propName → value)
            var result = new Dictionary<string,
                Dictionary<string, Dictionary<string, Dictionary<string, string>>>>();

            foreach (var docEntry in _persistentCaches)
            {
                var fileUrnDict = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
                foreach (var fileUrnEntry in docEntry.Value)
                    fileUrnDict[fileUrnEntry.Key] = fileUrnEntry.Value.ToDictionary();
                result[docEntry.Key] = fileUrnDict;
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(result);
        }

        public IEnumerable<string> GetPersistentCacheFileUrns(string documentName)
        {
            return _persistentCaches.TryGetValue(documentName, out var urnCaches)
                ? urnCaches.Keys
                : Enumerable.Empty<string>();
        }

        /// <summary>Gets the first FileUrn stored for a document, or null.</summary>
        public string GetFirstFileUrn(string documentName)
        {
            if (!_persistentCaches.TryGetValue(documentName, out var urnCaches))
                return null;
            return urnCaches.Keys.FirstOrDefault();
        }

        public IEnumerable<string> GetPersistentCacheDocumentNames() => _persistentCaches.Keys;

        /// <summary>
        /// Restores from serialized format: { docName: { fileUrn: { occName: { propName: value } } } },
        /// flattened by occurrence name.
        /// </summary>
        public void RestoreFromSerialized(string json)
        {
            // Occurrence entries from all documents and FileUrns are pooled and grouped by
            // occurrence name, and the first one met wins. For example, Bolt:1 stored under two
            // FileUrns yields a single Bolt:1 entry.
            var dict = Newtonsoft.Json.JsonConvert.DeserializeObject<
                Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, string>>>>>(json)
                .SelectMany(d => d.Value)
                .SelectMany(fileUrnEntry => fileUrnEntry.Value)
                .GroupBy(occ => occ.Key)
                .ToDictionary(g => g.Key, g => g.First().Value);
            RestoredCache = ExchangePropertyCache.FromDictionary(dict);
        }

        public void Clear()
        {
            _documentCaches.Clear();
            _persistentCaches.Clear();
            RestoredCache = new ExchangePropertyCache();
        }
    }
}
