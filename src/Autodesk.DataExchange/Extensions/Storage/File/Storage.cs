/*
 * A disk-backed key/value store that keeps entries in an in-memory dictionary, keyed by group plus
 * key, and writes them to files only when Save is called. Reads use the dictionary unless told to
 * bypass it; otherwise they look for a gzip file, then a plain JSON file, named after the key in
 * the base directory or a group subdirectory, and cache what they deserialize. Add and Remove
 * write no files; they set change or deletion flags on dictionary entries, and Remove may first
 * load an entry from disk. Save then writes changed entries as compressed JSON, deletes files of
 * marked entries and drops those entries, all under one lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Autodesk.DataExchange.Core.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Environment = System.Environment;

namespace Autodesk.DataExchange.Extensions.Storage.File
{
    public class Storage : IStorage
    {
        /// <summary>
        /// Guards every read and write of Collection; Remove calls GetData while holding it, which
        /// works because C# lock is reentrant on the same thread.
        /// </summary>
        private readonly object dictionaryLock = new object();
        private const string GzExtension = ".gz";
        private const string JsonExtension = ".json";
        /// <summary>
        /// TypeNameHandling.Auto writes type names where the runtime type differs from the declared
        /// one, so values added as object come back as their real type; PreserveReferencesHandling
        /// keeps shared references, and a null MaxDepth lifts the nesting limit.
        /// </summary>
        private  JsonSerializerSettings localJsonSerializerSettings;
        private  JsonSerializer localJsonSerializer;
        /// <summary>
        /// Keyed by group concatenated with key; a null group adds nothing, so group "g1" with key
        /// "k" gives "g1k" and an ungrouped key "k" gives "k".
        /// </summary>
        protected virtual Dictionary<string, StorageDetails> Collection { get; set; }
        public DirectoryInfo BaseDirectory { get; protected set; }

        /// <summary>
        /// Defaults to a "Connector" folder under the user's application data folder.
        /// </summary>
        public Storage(): this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Connector"))
        { }

        public Storage(string path)
        {
            Collection = new Dictionary<string, StorageDetails>();
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path));
            }
            // Creates the folder if it is missing and returns it unchanged if it already exists.
            BaseDirectory = Directory.CreateDirectory(path);
            localJsonSerializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                TypeNameHandling = TypeNameHandling.Auto,
                MaxDepth = null
            };
            localJsonSerializer = JsonSerializer.Create(localJsonSerializerSettings);
        }

    
        public virtual T Get<T>(string key, bool includeInMemoryCache = true)
        {
            // Ungrouped entries live directly in the base directory with a null group.
            return GetData<T>(key, null, BaseDirectory, includeInMemoryCache);
        }

        /// <summary>
        /// The group must exactly match the name of an immediate subdirectory; a missing group, or
        /// any exception rethrown by GetData, gives default(T) after the error is written to the
        /// console.
        /// </summary>
        public virtual T Get<T>(string key, string group, bool includeInMemoryCache = true)
        {
            try
            {
                DirectoryInfo directory = BaseDirectory
                    .EnumerateDirectories()
                    .FirstOrDefault(directory => directory.Name == group);

                if (directory == null) return default;

                return GetData<T>(key, group, directory, includeInMemoryCache);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return default;
        }
        

        private T GetData<T>(string key, string group, DirectoryInfo directory, bool includeInMemoryCache = true)
        {
            try
            {
                string inMemeoryKey = group + key;

                bool getFromFile;
                lock (dictionaryLock)
                {
                    // Goes to disk when the entry is not cached or when the caller asks to bypass
                    // the cache.
                    getFromFile = !Collection.ContainsKey(inMemeoryKey) || !includeInMemoryCache;
                }

                if (getFromFile)
                {
                    string pattern = "*";
                    // Gzip files win over JSON; the file name without extension must equal the key
                    // exactly, so "k.gz" matches key "k".
                    FileInfo file = directory.GetFiles(pattern + GzExtension).FirstOrDefault(file => Path.GetFileNameWithoutExtension(file.FullName) == key);;
                    if (file == null)
                    {
                        file = directory.GetFiles(pattern + JsonExtension).FirstOrDefault(file => Path.GetFileNameWithoutExtension(file.FullName) == key);
                        if(file == null) return default;
                    }

                    // A file found by the gzip search has a ".gz" extension, so only a JSON
                    // fallback takes this branch and gzip files fall through to decompression.
                    if (file.Extension.Equals(JsonExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        using (FileStream fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        using (StreamReader streamReader = new StreamReader(fileStream))
                        using (JsonTextReader jsonReader = new JsonTextReader(streamReader))
                        {
                            T deserializeObject = localJsonSerializer.Deserialize<T>(jsonReader);
                            lock (dictionaryLock)
                            {
                                // Replaces any cached entry, and the new entry has HasChanges
                                // false so a loaded value is not rewritten by Save; when the cache
                                // is bypassed this also drops any pending edit or deletion mark
                                // for the key.
                                Collection.Remove(inMemeoryKey);
                                Collection.Add(inMemeoryKey,
                                    new StorageDetails { Value = deserializeObject, Group = group, Key = key });
                            }
                            return deserializeObject;
                        }
                    }

                    // Open the file that was persisted on the disk in a compressed format
                    using (FileStream fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (GZipStream decompressionStream = new GZipStream(fileStream, CompressionMode.Decompress))
                    using (StreamReader streamReader = new StreamReader(decompressionStream))
                    using (JsonTextReader jsonReader = new JsonTextReader(streamReader))
                    {
                        // Using a custom serializer to support custom objects
                       
                        T deserializeObject = localJsonSerializer.Deserialize<T>(jsonReader);
                        lock (dictionaryLock)
                        {
                            Collection.Remove(inMemeoryKey);
                            Collection.Add(inMemeoryKey,
                                new StorageDetails { Value = deserializeObject, Group = group, Key = key });
                        }
                        // return take the object if took from file
                        return deserializeObject;
                    }
                }

                // Cached path: an entry whose stored value is null yields default(T).
                lock (dictionaryLock)
                {
                    // take the object if it was in dictionary
                    if (Collection.ContainsKey(inMemeoryKey))
                    {
                        StorageDetails storageDetailes = Collection[inMemeoryKey];
                        if (storageDetailes.Value != null)
                        {
                            // An entry of another type throws InvalidCastException, which is
                            // logged and rethrown below.
                            return (T)storageDetailes.Value;
                        }
                    }
                }
                
                return default;

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        public virtual void Add(string key, object value)
        {
            // Ungrouped add with a null group.
            Add(key, value, null, false);
        }
        
        public virtual void Add(string key, object value, string group, bool markForUpdate = false)
        {
            lock (dictionaryLock)
            {
                // Always stores a fresh entry flagged as changed, so adding over an entry marked
                // for deletion clears the mark and the value is written on the next Save.
                Collection[group + key] = new StorageDetails { Value = value, HasChanges = true, Group = group, Key = key };
            }
        }
        
        /// <summary>
        /// Takes the composite dictionary key; a cached entry is only flagged, and its files go on
        /// the next Save.
        /// </summary>
        public virtual void Remove(string key)
        {
            lock (dictionaryLock)
            {
                if (Collection.ContainsKey(key))
                {
                    Collection[key].IsMarkedForDeletion = true;
                    return;
                }
                
                // In order to delete persisted file, we need to walk the filesystem in our queue folder to find the correct file.
                // The order of lookup is important. First look for a gzip file. Then if nothing is found, look for a json file.
                // Otherwise, stop the search on the first file match.
                // We are taking a shortcut here assuming that the key must be a valid file name. This has to be true because we are using the key as
                // a file name when we are persisting to disk.
                
                string gzipFilePath = Path.Combine(BaseDirectory.FullName, key + GzExtension);
                string jsonFilePath = Path.Combine(BaseDirectory.FullName, key + JsonExtension);

                // Only the base directory is searched; if neither file exists nothing is marked.
                if (System.IO.File.Exists(gzipFilePath) || System.IO.File.Exists(jsonFilePath))
                {
                    // queue up this group to be deleted on next save
                    // GetData will either find it in the collection or get it from disk. Either way, we know
                    // there is something to delete

                    GetData<object>(key, null, BaseDirectory);
                    // GetData has just cached the entry under this same key with a null group, so
                    // the indexer finds it.
                    Collection[key].IsMarkedForDeletion = true;
                }
            }
        }
        
        public virtual void Remove(string key, string group)
        {
            lock (dictionaryLock)
            {
                // Loads an uncached group entry from its subdirectory first, so the composite-key
                // Remove below finds it in the dictionary; without that step it would look for a
                // file named group plus key in the base directory.
                if (!Collection.ContainsKey(group + key) && !string.IsNullOrEmpty(group))
                {
                    string groupPath = Path.Combine(BaseDirectory.FullName, group);
                    if (System.IO.File.Exists(Path.Combine(groupPath, key + GzExtension)) || System.IO.File.Exists(Path.Combine(groupPath, key + JsonExtension)))
                    {
                        GetData<object>(key, group, new DirectoryInfo(groupPath));
                    }
                }
                Remove(group + key);
            }
        }
        
        /// <summary>
        /// Drops a cached entry without marking it or touching any file.
        /// </summary>
        internal void RemoveFromCollection(string key)
        {
            lock (dictionaryLock)
            {
                if (Collection.ContainsKey(key))
                {
                    Collection.Remove(key);
                }
            }
        }
        
        /// <summary>
        /// Runs the whole pass under the lock; an exception from writing or deleting a file
        /// propagates, leaving later entries unprocessed and marked entries still in the
        /// dictionary.
        /// </summary>
        public virtual void Save()
        {
            lock (dictionaryLock)
            {
                foreach (var kv in Collection)
                {
                    var v = kv.Value;
                    if (v.IsMarkedForDeletion)
                    {
                        Delete(v);
                    }
                    else if (v.HasChanges)
                    {
                        Save(v);
                        // Cleared only after the write succeeded, so a failed write keeps the
                        // entry pending.
                        v.HasChanges = false;
                    }
                }

                // Rebuilds the dictionary rather than removing inside the foreach, since a
                // Dictionary cannot be modified while being enumerated.
                Collection = Collection
                    .Where(item => !item.Value.IsMarkedForDeletion)
                    .ToDictionary(kv => kv.Key, kv => kv.Value);
            }
        }
        
        /// <summary>
        /// Always writes key.gz in the base or group directory, creating the group directory if
        /// needed, even when the entry was loaded from a JSON file.
        /// </summary>
        private void Save(StorageDetails storageDetails)
        {
            try
            {
                string group = storageDetails.Group;
                object value = storageDetails.Value;
                DirectoryInfo directory = BaseDirectory;
                if (!string.IsNullOrEmpty(group))
                {
                    directory = Directory.CreateDirectory(Path.Combine(BaseDirectory.FullName, group));
                }

                string filePath = Path.Combine(directory.FullName, storageDetails.Key + GzExtension);
                // first persist new Data to temp file.
                string tempFilePath = filePath + ".tmp";
                
                // Save the data to a GZIP file
                using (FileStream fileStream = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (GZipStream compressionStream = new GZipStream(fileStream, CompressionMode.Compress))
                using (StreamWriter streamWriter = new StreamWriter(compressionStream))
                using (JsonTextWriter jsonWriter = new JsonTextWriter(streamWriter))
                {
                    localJsonSerializer.Serialize(jsonWriter, value);
                }
                // now move temp file to filePath.
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                System.IO.File.Move(tempFilePath, filePath);
            }
            catch (IOException ioEx)
            {
                Console.WriteLine("I/O error occurred: " + ioEx.Message);
                throw;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        /// <summary>
        /// Removes both the gzip and the JSON file for the key, whichever exist.
        /// </summary>
        private void Delete(StorageDetails storageDetails)
        {
            try
            {
                string group = storageDetails.Group;
                object value = storageDetails.Value;
                DirectoryInfo directory = BaseDirectory;
                
                if (!string.IsNullOrEmpty(group))
                {
                    // CreateDirectory leaves an existing folder alone and otherwise creates an
                    // empty one, so the enumeration at the end does not fail on a missing group
                    // folder.
                    directory = Directory.CreateDirectory(Path.Combine(BaseDirectory.FullName, group));
                }
                
                string filePath = Path.Combine(directory.FullName, storageDetails.Key + GzExtension);
                if (string.IsNullOrEmpty(filePath))
                {
                    filePath = Path.Combine(directory.FullName, storageDetails.Key + JsonExtension);
                }

                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                
                filePath = Path.Combine(directory.FullName,  storageDetails.Key + JsonExtension);
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }

                // if there are no files left in the directory, remove it
                if (!string.IsNullOrEmpty(group) && !Directory.EnumerateFileSystemEntries(directory.FullName).Any())
                {
                    directory.Delete();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        /// <summary>
        /// One dictionary entry: Add sets HasChanges, Remove sets IsMarkedForDeletion, and Save
        /// acts on and then clears them.
        /// </summary>
        protected class StorageDetails
        {
            public string Key { get; set; }
            public string Group { get; set; }
            public object Value { get; set; }
            public bool HasChanges { get; set; }
            public bool IsMarkedForDeletion { get; set; }
        }
    }
}
