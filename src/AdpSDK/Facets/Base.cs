/*
 * Holds a JsonValue bag that facet classes read and write by key, and Data creates an empty bag on
 * first access so callers never see null. Subclasses expose typed properties over fixed keys. They
 * use the protected helpers to keep string maps, string lists and lists of nested facets inside
 * that same bag, and each helper deletes its container key once it becomes empty. Core points
 * several facets at one JsonValue, so a write through any facet lands in the shared object.
 */
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Base class of all facets.
    /// </summary>
    public class Base
    {
        private JsonValue mData;

        public Base(JsonValue? data = null)
        {
            mData = data;
        }

        public JsonValue Data
        {
            get
            {
                if (mData == null)
                {
                    mData = new JsonValue();
                }
                return mData;
            }
            internal set
            {
                mData = value;
            }
        }

        public virtual void Clear()
        {
            // Clear removes keys that begin with the lowercase class name, e.g. a Browser facet
            // drops "browser_type" and "browser_language" but leaves other facets' keys.
            string sClassName = GetType().Name.ToLower();

            // Keys are copied to a list first so removals inside the loop don't alter the sequence
            // being walked.
            List<string> listKey = Data.Keys.ToList();
            foreach (string key in listKey)
            {
                if (key.IndexOf(sClassName) == 0)
                {
                    Data.Remove(key);
                }
            }
        }

        public virtual JsonValue Build()
        {
            return Data;
        }

        /// <summary>
        /// A null key drops the whole map; a non-null value creates the map if needed and sets the
        /// entry; a null value removes only that entry and drops the map when it empties.
        /// </summary>
        protected void SetMapKeyValue(string mapName, string? key = null, string? value = null)
        {
            if (key == null)
            {
                Data.Remove(mapName);
                return;
            }

            // true == allow update if value is null or not
            Dictionary<string, string>? dictData = Data.GetObject<Dictionary<string, string>>(mapName, value != null);
            if (value != null)
            {
                dictData[key] = value;
            }
            else if (dictData != null)
            {
                dictData.Remove(key);
                if (dictData.Count == 0)
                {
                    Data.Remove(mapName);
                }
            }
        }

        /// <summary>
        /// Read-only lookup: passing false means a missing map is not created, and a missing map or
        /// key yields null.
        /// </summary>
        protected string? GetMapKeyValue(string mapName, string key)
        {
            string? sRet = null;
            Dictionary<string, string>? dictData = Data.GetObject<Dictionary<string, string>>(mapName, false);
            if (dictData != null && dictData.ContainsKey(key))
            {
                sRet = dictData[key];
            }
            return sRet;
        }

        /// <summary>
        /// A null value deletes the list. Adding skips duplicates, so adding "content" twice leaves
        /// one entry. Removing drops the list when it becomes empty.
        /// </summary>
        protected void UpdateListValue(string listName, string? value = null, bool bAdd = true)
        {
            if (value == null)
            {
                Data.Remove(listName);
                return;
            }

            List<string>? list = Data.GetObject<List<string>>(listName, bAdd);
            if (bAdd)
            {
                if (list.Find(x => x.Equals(value)) == null)
                {
                    list.Add(value);
                }
            }
            else if (list != null)
            {
                list.Remove(value);
                if (list.Count == 0)
                {
                    Data.Remove(listName);
                }
            }
        }

        /// <summary>
        /// Reading wraps each stored JsonValue in a new T that shares it, so edits to the returned
        /// objects change Data. If the list is absent, the objList argument comes back unchanged.
        /// Setting with null deletes the list; otherwise the stored list is cleared in place and
        /// refilled with each object's Data.
        /// </summary>
        protected List<T>? ListObject<T>(string listName, bool bSet = false, List<T>? objList = null) where T : Base, new()
        {
            if (!bSet)
            {
                List<JsonValue>? jsonList = Data.GetObject<List<JsonValue>>(listName, false);
                if (jsonList != null)
                {
                    objList = new List<T>();
                    foreach (JsonValue json in jsonList)
                    {
                        Base? obj = new T();
                        obj.Data = json;
                        objList.Add((T)obj);
                    }
                }
            }
            else if (objList == null)
            {
                Data.Remove(listName);
            }
            else
            {
                List<JsonValue> jsonList = Data.GetObject<List<JsonValue>>(listName, true);
                jsonList.Clear();
                
                foreach (T obj in objList)
                {
                    jsonList.Add(obj.Data);
                }
            }
            return objList;
        }
    }
}
