/*
 * Wraps a parsed JSON value (a scalar, a string-keyed dictionary or a list) in JsonValue, so
 * callers can read, add and remove entries by key or index, convert entries to typed values and
 * serialize back to text. Text enters through FromJsonString, which deserializes with
 * System.Text.Json into the wrapped object. It leaves through GetJsonString, which first passes
 * that object through GetNativeObject. Instance members share the single mObject field. Dictionary
 * and list operations try a cast and return a neutral value (null, false, 0, -1 or an empty
 * enumerator) when the wrapped object has another shape. Equality, hashing and cloning all go
 * through the serialized text.
 */
namespace Autodesk.CalvoRia
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.Json;

    #region Dynamic JSON document classes and converters
    public partial class JsonValue : IEnumerable
    {
        /// <summary>
        /// Holds whatever was wrapped: null for an empty value, a scalar, or a collection such as
        /// the Dictionary&lt;string, dynamic&gt; or List&lt;dynamic&gt; that the setters below
        /// create; its runtime type decides which operations succeed.
        /// </summary>
        private dynamic mObject;

        public JsonValue()
        {
        }

        public JsonValue(dynamic o)
        {
            mObject = o;
        }

        /// <summary>
        /// Stores the given reference as is, without copying or converting it, so later changes to
        /// a wrapped collection show through this JsonValue.
        /// </summary>
        public static JsonValue FromObject(dynamic o)
        {
            return new JsonValue(o);
        }

        /// <summary>
        /// These conversions let bool, int, string, long and double values be used wherever a
        /// JsonValue is expected; each one just wraps the value.
        /// </summary>
        public static implicit operator JsonValue(bool v)
        {
            return FromObject(v);
        }

        public static implicit operator JsonValue(int v)
        {
            return FromObject(v);
        }

        public static implicit operator JsonValue(String v)
        {
            return FromObject(v);
        }

        public static implicit operator JsonValue(Int64 v)
        {
            return FromObject(v);
        }

        public static implicit operator JsonValue(double v)
        {
            return FromObject(v);
        }

        public string GetJsonString()
        {
            // The true argument asks GetNativeObject for a recursive pass; the result is
            // serialized as object, so its runtime type drives the JSON output.
            Object obj = GetNativeObject(mObject, true);
            return JsonSerializer.Serialize<object>(obj);
        }

        public override string ToString()
        {
            return GetJsonString();
        }

        private static bool TypeIsJsonValue(Type type)
        {
            if (type == null)
                return false;
            return type.Equals(typeof(JsonValue));
        }

        private static bool ObjectIsJsonValue(object obj)
        {
            if (obj == null)
                return false;
            return TypeIsJsonValue(obj.GetType());
        }

        private static bool TypeIsList(Type type)
        {
            if (type == null)
                return false;
            // Counts arrays and List<T> types as lists.
            return
                type.IsArray ||
                type.IsGenericType &&
                type.GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
        }

        private static bool IsList(object o)
        {
            if (o == null)
                return false;

            // A generic type also has to be an IList at run time to count as a list.
            return o.GetType().IsArray || (o is IList && TypeIsList(o.GetType()));
        }

        public bool IsList()
        {
            return IsList(mObject);
        }

        private static bool TypeIsDictionary(Type type)
        {
            if (type == null)
                return false;
            return
                type.IsGenericType &&
                type.GetGenericTypeDefinition().IsAssignableFrom(typeof(Dictionary<,>));
        }

        private static bool IsDictionary(object o)
        {
            if (o == null)
                return false;

            return (o is IDictionary) && TypeIsDictionary(o.GetType());
        }

        public bool IsDictionary()
        {
            return IsDictionary(mObject);
        }

        private static bool TypeNeedsConversion(Type type)
        {
            if (type == null)
                return false;
            return type == typeof(object)
                   || TypeIsJsonValue(type)
                   || TypeIsDictionary(type)
                   || TypeIsList(type);
        }

        private static bool ObjectNeedsConversion(object obj)
        {
            // Runtime counterpart of the type checks; scalars such as strings and numbers fail all
            // three tests and are kept unchanged by ConvertFromGenericCollection.
            return ObjectIsJsonValue(obj) || IsDictionary(obj) || IsList(obj);
        }

        private static object ConvertFromGenericCollection<T>(object collectionObject, bool bRecursive)
        {
            // Anything that is neither a list nor a dictionary is returned untouched.
            if (!IsList(collectionObject) && !IsDictionary(collectionObject))
                return collectionObject;

            bool bIsList = IsList(collectionObject);
            List<object> genericList = bIsList ? new List<object>() : null;
            Dictionary<string, object> genericDictionary =
                bIsList ? null : new Dictionary<string, object>();
            // T has to match the collection's element or value type for these casts; a mismatch
            // throws here, before the try below.
            IList<T> iList = bIsList ? (IList<T>) collectionObject : null;
            IDictionary<string, T> iDictionary = bIsList ? null : (IDictionary<string, T>) collectionObject;
            // Keys are copied into a list so dictionary entries can be visited by position in the
            // same loop as list items.
            List<string> keys = bIsList ? null : new List<string>(iDictionary.Keys);
            int iCount = bIsList ? iList.Count : keys.Count;
            bool bAtLeastOneConversion = false;
            // Convert each item.
            try
            {
                // An exception from any item ends the loop and is swallowed, so a collection built
                // so far may be returned with later items missing.
                for (int count = 0; count < iCount; count++)
                {
                    object oValue = bIsList ? iList[count] : iDictionary[keys[count]];
                    if (ObjectNeedsConversion(oValue))
                    {
                        oValue = GetNativeObject(oValue, bRecursive);
                        bAtLeastOneConversion = true;
                    }

                    if (bIsList)
                        genericList.Add(oValue);
                    else
                        genericDictionary[keys[count]] = oValue;
                }
            }
            catch (Exception)
            {
            }

            // A new collection is returned only when some item was converted; e.g. a list [1, "a"]
            // comes back as the same instance, while [1, someJsonValue] yields a new List<object>
            // whose second item is GetNativeObject's result.
            if (bAtLeastOneConversion)
            {
                if (bIsList)
                    return genericList;
                return genericDictionary;
            }

            return collectionObject;
        }

        public override bool Equals(object obj)
        {
            // Only another JsonValue can be equal; a plain dictionary or scalar never is, even if
            // it would serialize to the same text.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // Equality compares serialized text, so it depends on the exact JSON output, including
            // the order in which dictionary entries are written.
            var objJsonValue = FromObject(obj);
            return String.Equals(this.ToString(), objJsonValue.ToString());
        }

        public override int GetHashCode()
        {
            // Hashes the same text that Equals compares, so equal values get equal hash codes;
            // both reserialize the whole value on every call.
            return ToString().GetHashCode();
        }

        public bool ContainsKey(string key)
        {
            if (this == null)
                return false;
            if (key == null)
                return false;
            // Lists, scalars and empty values have no keys, so GetKeyValue and Remove reach their
            // dictionary casts only for dictionaries.
            if (!IsDictionary())
                return false;
            return ((IDictionary<string, dynamic>) mObject).ContainsKey(key);
        }

        public object GetKeyValue(string key)
        {
            // A missing key and a key stored with null both read as null.
            if (!ContainsKey(key))
                return null;
            return ((IDictionary<string, dynamic>) mObject)[key];
        }

        public bool Remove(string key)
        {
            if (!ContainsKey(key))
                return false;
            return ((IDictionary<string, dynamic>) mObject).Remove(key);
        }

        public ICollection<string> Keys
        {
            get
            {
                try
                {
                    return ((IDictionary<string, dynamic>) mObject).Keys;
                }
                catch (Exception)
                {
                }

                return null;
            }
        }

        public bool IsNull
        {
            // True for a value created empty or holding a JSON null.
            get { return this == null || mObject == null; }
        }

        public int Count
        {
            // Tries the dictionary count, then the list count, and otherwise gives 0; e.g. a
            // wrapped string gives 0, not its length.
            get
            {
                if (IsNull)
                    return 0;
                try
                {
                    return ((IDictionary<string, dynamic>) mObject).Count;
                }
                catch (Exception)
                {
                }

                try
                {
                    return ((IList<dynamic>) mObject).Count;
                }
                catch (Exception)
                {
                }

                return 0;
            }
        }

        public object GetObjectAtIndex(int iIndex)
        {
            try
            {
                // A non-list value or an index out of range gives null, which cannot be told apart
                // from a stored null.
                return ((IList<dynamic>) mObject)[iIndex];
            }
            catch (Exception)
            {
            }

            return null;
        }

        public dynamic this[int iIndex]
        {
            get { return GetObjectAtIndex(iIndex); }
            set
            {
                // An empty value becomes a list on its first indexed assignment.
                if (mObject == null)
                    mObject = new List<dynamic>();
                try
                {
                    IList<dynamic> list = ((IList<dynamic>) mObject);
                    // Any index outside 0..Count-1 appends instead of failing: with three items,
                    // setting [5] or [-1] stores the value at index 3.
                    if (iIndex < 0 || iIndex >= list.Count)
                    {
                        // Arrays are fixed-size and reject Add, so they are first copied into a
                        // new List<dynamic> that replaces mObject.
                        if (mObject.GetType().IsArray)
                        {
                            list = new List<dynamic>(mObject);
                            mObject = list;
                        }

                        list.Add(value);
                    }
                    else
                    {
                        list[iIndex] = value;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public bool Add(string key, object value)
        {
            if (this == null)
                return false;
            // An empty value becomes a dictionary on its first keyed assignment.
            if (mObject == null)
                mObject = new Dictionary<string, dynamic>();

            try
            {
                // Dynamic indexing overwrites an existing key; on a list or scalar the string
                // index fails at run time and Add returns false.
                mObject[key] = value;
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public dynamic this[string key]
        {
            get { return GetKeyValue(key); }
            // Writes go through Add, and its false result is dropped.
            set { Add(key, value); }
        }

        public static T GetObjectForType<T>(object obj)
        {
            // Only an InvalidCastException from this direct cast leads to the conversions below; a
            // failure anywhere ends in default(T).
            try
            {
                return (T) obj;
            }
            catch (InvalidCastException)
            {
                /*
                 * If we make it here, then the object couldn't be cast.
                 * Now we need to determine whether to attempt a type conversion
                 */
                try
                {
                    if (obj == null)
                        return default(T);
                    Type t = typeof(T);
                    // Wraps obj in a JsonValue, e.g. a dictionary stored under a key comes back as
                    // a JsonValue over that same dictionary.
                    if (t.Equals(typeof(JsonValue)))
                    {
                        return (T)Convert.ChangeType(FromObject(obj), typeof(T));
                    }
                    else if (obj is IConvertible && typeof(IConvertible).IsAssignableFrom(t))
                    {
                        // Covers scalar changes such as a parsed long asked for as int; ChangeType
                        // throws on overflow or an unparsable string, which yields default(T).
                        return (T)Convert.ChangeType(obj, t);
                    }
                    else if (t.IsArray || t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // we can copy it to an object array, and then iterate over it
                        object[] objArray = new List<object>((IEnumerable<object>)obj).ToArray();
                        // The source must enumerate as objects; the element type comes from the
                        // array type or the list's type argument. A target that is neither an
                        // array nor generic makes GetGenericTypeDefinition throw, which ends in
                        // default(T).
                        Type arrayType = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                        Array newArray = Array.CreateInstance(arrayType, objArray.Length);
                        // these are JsonValues that we need to create
                        if (arrayType.Equals(typeof(JsonValue)))
                        {
                            // JsonValue elements are wrapped one by one, because Array.Copy only
                            // casts elements; e.g. boxed long elements copied into an int[] throw
                            // and give default(T).
                            int j = 0;
                            foreach (var item in objArray)
                            {
                                newArray.SetValue(FromObject(item), j);
                                j++;
                            }
                        }
                        else
                            Array.Copy(objArray, newArray, objArray.Length);
                        if (t.IsArray)
                            return (T)Convert.ChangeType(newArray, t);
                        return (T)Activator.CreateInstance(t, newArray);
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            return default(T);
        }

        public T GetObject<T>(string key, bool bCreateIfNotExists = true) where T : new()
        {
            // With the default true, a missing key gets a fresh T that is stored and returned; for
            // a reference type, later edits to it show in the document. Otherwise a missing key
            // ends in default(T).
            if (bCreateIfNotExists && !ContainsKey(key))
            {
                var o = new T();
                this[key] = o;
                return o;
            }

            return GetObjectForType<T>(this[key]);
        }

        public T GetObjectForKey<T>(string key)
        {
            return GetObjectForType<T>(this[key]);
        }

        public static JsonValue FromJsonString(string json)
        {
            // Null or empty text gives null, not an empty JsonValue.
            if (String.IsNullOrEmpty(json))
                return null;
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new BasicTypesConverter());

                return FromObject(JsonSerializer.Deserialize<object>(json, options));
            }
            catch (Exception ex)
            {
                // Parse errors are traced together with the full input text, and the method
                // returns null.
                System.Diagnostics.Trace.TraceError("Invalid json: {0}\nError: {1}", json, ex.Message);
                return null;
            }
        }

        public static JsonValue Clone(JsonValue inJsonValue = null)
        {
            // A null argument gives an empty value; anything else is rebuilt from its own JSON
            // text, so the copy shares no collection instances with the source.
            if (inJsonValue == null)
                return new JsonValue();
            return FromJsonString(inJsonValue.GetJsonString());
        }

        public IEnumerator GetEnumerator()
        {
            try
            {
                // Dictionaries enumerate as key/value pairs, lists as their elements, and any
                // other value as an empty sequence.
                return ((IDictionary<string, dynamic>) mObject).GetEnumerator();
            }
            catch (Exception)
            {
            }

            try
            {
                return ((IList<dynamic>) mObject).GetEnumerator();
            }
            catch (Exception)
            {
            }

            return Enumerable.Empty<object>().GetEnumerator();
        }

        public bool ContainsValue(object value)
        {
            try
            {
                // Only a concrete Dictionary<string, dynamic> is searched; any other content gives
                // false.
                return ((Dictionary<string, dynamic>) mObject).ContainsValue(value);
            }
            catch (Exception)
            {
            }

            return false;
        }

        public int IndexOf(object item)
        {
            try
            {
                // Gives -1 when the value is not a list.
                return ((IList<dynamic>) mObject).IndexOf(item);
            }
            catch (Exception)
            {
            }

            return -1;
        }

        public bool Contains(object item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// A non-list value or an out-of-range index leaves the value unchanged without an error; a
        /// wrapped array also stays unchanged, because arrays reject RemoveAt.
        /// </summary>
        public void RemoveAt(int index)
        {
            try
            {
                ((IList<dynamic>) mObject).RemoveAt(index);
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion
}
