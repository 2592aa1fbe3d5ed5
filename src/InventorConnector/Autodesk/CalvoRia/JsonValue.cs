using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using Autodesk.DataExchange.Core.Exception;

namespace Autodesk.CalvoRia
{
	internal partial class JsonValue : IEnumerable
	{
		private dynamic mObject;

		/// <summary>
		/// Construct an empty node
		/// </summary>
		public JsonValue()
		{

		}

		/// <summary>
		/// Construct a node from an object
		/// </summary>
		/// <param name="o"></param>
		public JsonValue(object o)
		{
			mObject = o;
		}

		/// <summary>
		/// Define some implicit static conversions so we can call with dynamic types
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public static JsonValue FromObject(object o)
		{
			return new JsonValue(o);
		}

		public static implicit operator JsonValue(bool v)
		{
			return JsonValue.FromObject(v);
		}

		public static implicit operator JsonValue(int v)
		{
			return JsonValue.FromObject(v);
		}

		public static implicit operator JsonValue(string v)
		{
			return JsonValue.FromObject(v);
		}

		public static implicit operator JsonValue(long v)
		{
			return JsonValue.FromObject(v);
		}

		public static implicit operator JsonValue(double v)
		{
			return JsonValue.FromObject(v);
		}

		/// <summary>
		/// Get a compact Json string for this object
		/// </summary>
		/// <returns></returns>
		public string GetJsonString()
		{
			return JsonSerializer.Serialize<object>(GetNativeObject(mObject, true));
		}

		/// <summary>
		/// ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return GetJsonString();
		}

		private static bool TypeIsJsonValue(Type type)
		{
			if (type == null) return false;
			return type.Equals(typeof(JsonValue));
		}

		private static bool ObjectIsJsonValue(object obj)
		{
			if (obj == null) return false;
			return TypeIsJsonValue(obj.GetType());
		}

		private static bool TypeIsList(Type type)
		{
			if (type == null) return false;
			return type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>)));
		}

		private static bool IsList(object o)
		{
			if (o == null) return false;
			return o.GetType().IsArray || (o is IList && TypeIsList(o.GetType()));
		}

		/// <summary>
		/// Returns true if this JsonValue is a list
		/// </summary>
		/// <returns></returns>
		public bool IsList()
		{
			return IsList(mObject);
		}

		private static bool TypeIsDictionary(Type type)
		{
			if (type == null) return false;
			return type.IsGenericType && type.GetGenericTypeDefinition().IsAssignableFrom(typeof(Dictionary<,>));
		}

		private static bool IsDictionary(object o)
		{
			if (o == null) return false;
			return o is IDictionary && TypeIsDictionary(o.GetType());
		}

		/// <summary>
		/// Returns true if this JsonValue is a dictionary
		/// </summary>
		/// <returns></returns>
		public bool IsDictionary()
		{
			return IsDictionary(mObject);
		}

		private static bool TypeNeedsConversion(Type type)
		{
			if (type == null) return false;
			return type == typeof(object) || TypeIsJsonValue(type) || TypeIsDictionary(type) || TypeIsList(type);
		}

		private static bool ObjectNeedsConversion(object obj)
		{
			return ObjectIsJsonValue(obj) || IsDictionary(obj) || IsList(obj);
		}

		/// <summary>
		/// Returns the original collection untouched unless some element needed conversion, so flat
		/// collections are not reallocated. T must match the element type, because the casts below
		/// run outside the try.
		/// </summary>
		private static object ConvertFromGenericCollection<T>(object collectionObject, bool bRecursive)
		{
			if (!IsList(collectionObject) && !IsDictionary(collectionObject)) return collectionObject;
			bool bIsList = IsList(collectionObject);
			List<object> newList = bIsList ? new List<object>() : null;
			Dictionary<string, object> newDictionary = bIsList ? null : new Dictionary<string, object>();
			IList<T> list = bIsList ? (IList<T>)collectionObject : null;
			IDictionary<string, T> dictionary = bIsList ? null : (IDictionary<string, T>)collectionObject;
			// Keys are snapshotted so both shapes can be walked by index.
			List<string> keys = bIsList ? null : new List<string>(dictionary.Keys);
			int iCount = bIsList ? list.Count : keys.Count;
			bool bConverted = false;
			try
			{
				for (int i = 0; i < iCount; i++)
				{
					object obj = bIsList ? list[i] : dictionary[keys[i]];
					if (ObjectNeedsConversion(obj))
					{
						obj = GetNativeObject(obj, bRecursive);
						bConverted = true;
					}
					if (bIsList)
					{
						newList.Add(obj);
					}
					else
					{
						newDictionary[keys[i]] = obj;
					}
				}
			}
			catch (Exception)
			{

			}
			if (!bConverted) return collectionObject;
			return bIsList ? (object)newList : (object)newDictionary;
		}

		/// <summary>
		/// Two values are equal when their compact JSON text matches, and GetHashCode hashes the
		/// same text to stay consistent.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			JsonValue j = FromObject(obj);
			return String.Equals(this.ToString(), j.ToString());
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		#region For Dictionary

		/// <summary>
		/// Returns true if Dictionary contains key
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool ContainsKey(string key)
		{
			if (this == null || key == null) return false;
			if (!IsDictionary()) return false;
			return ((IDictionary<string, object>)mObject).ContainsKey(key);
		}

		/// <summary>
		/// Returns value for key
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public object GetKeyValue(string key)
		{
			if (!ContainsKey(key)) return null;
			return ((IDictionary<string, object>)mObject)[key];
		}

		/// <summary>
		/// Removes key from dictionary
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Remove(string key)
		{
			if (!ContainsKey(key)) return false;
			return ((IDictionary<string, object>)mObject).Remove(key);
		}

		/// <summary>
		/// Gets the ICollection of keys
		/// </summary>
		public ICollection<string> Keys
		{
			get
			{
				try
				{
					// Null when the node is not a string-keyed dictionary.
					return ((IDictionary<string, object>)mObject).Keys;
				}
				catch (Exception)
				{

				}
				return null;
			}
		}

		#endregion

		#region For List

		/// <summary>
		/// Returns true if this is null
		/// </summary>
		public bool IsNull
		{
			get
			{
				return this == null || mObject == null;
			}
		}

		/// <summary>
		/// Gets the count for a dictionary or a list
		/// </summary>
		public int Count
		{
			get
			{
				// Tries the dictionary view, then the list view. Scalars and null count as 0.
				if (IsNull) return 0;
				try
				{
					return ((IDictionary<string, object>)mObject).Count;
				}
				catch (Exception)
				{

				}
				try
				{
					return ((IList<object>)mObject).Count;
				}
				catch (Exception)
				{

				}
				return 0;
			}
		}

		/// <summary>
		/// Gets an item at index
		/// </summary>
		/// <param name="iIndex"></param>
		/// <returns></returns>
		public object GetObjectAtIndex(int iIndex)
		{
			try
			{
				// Out-of-range indexes and non-list nodes yield null instead of throwing.
				return ((IList<object>)mObject)[iIndex];
			}
			catch (Exception)
			{

			}
			return null;
		}

		/// <summary>
		/// Gets or sets an item at index
		/// </summary>
		/// <param name="iIndex"></param>
		/// <returns></returns>
		public object this[int iIndex]
		{
			get
			{
				return GetObjectAtIndex(iIndex);
			}
			set
			{
				// Setting an index on a null node turns it into a list.
				if (mObject == null)
				{
					mObject = new List<object>();
				}
				try
				{
					IList<object> list = ((IList<object>)mObject);
					// An index that is negative or past the end appends instead of throwing. On a
					// 2-item list, [5] = x puts x at index 2.
					if (iIndex < 0 || iIndex >= list.Count)
					{
						// it does not exist
						if (mObject.GetType().IsArray)
						{
							// Arrays have a fixed size, so they are copied into a List before
							// appending.
							list = new List<object>(mObject);
							mObject = list;
						}
						list.Add(value);
					}
					else
					{
						// it does exist
						list[iIndex] = value;
					}
				}
				catch (Exception)
				{

				}
			}
		}

		#endregion

		#region For Dictionary

		/// <summary>
		/// Add the key and value to the Dictionary
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Add(string key, object value)
		{
			if (this == null) return false;
			// A null node becomes a dictionary on first add. Adding to a scalar fails and returns
			// false.
			if (mObject == null)
			{
				mObject = new Dictionary<string, object>();
			}
			try
			{
				mObject[key] = value;
				return true;
			}
			catch (Exception)
			{

			}
			return false;
		}

		/// <summary>
		/// Sets value for key
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public object this[string key]
		{
			get
			{
				return GetKeyValue(key);
			}
			set
			{
				Add(key, value);
			}
		}

		#endregion

		/// <summary>
		/// A direct cast is tried first. After that come wrapping as a JsonValue, IConvertible
		/// conversion (long 5 becomes int 5), and element-wise rebuilds of arrays and
		/// List&lt;T&gt;. Any other failure yields default(T).
		/// </summary>
		public static T GetObjectForType<T>(object obj)
		{
			try
			{
				return (T)obj;
			}
			catch (InvalidCastException)
			{
				try
				{
					if (obj == null) return default(T);
					Type type = typeof(T);
					if (type.Equals(typeof(JsonValue)))
					{
						// Any non-null source is wrapped, so asking for a JsonValue never fails.
						return (T)Convert.ChangeType(FromObject(obj), typeof(T));
					}
					if (obj is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
					{
						return (T)Convert.ChangeType(obj, type);
					}
					// GetGenericTypeDefinition throws for a non-generic, non-array T. The outer
					// catch turns that into default(T).
					if (type.IsArray || type.GetGenericTypeDefinition() == typeof(List<>))
					{
						object[] objArray = new List<object>((IEnumerable<object>)obj).ToArray();
						Type subtype = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
						// Array.Copy casts each element to the target type. One mismatched element
						// aborts the whole conversion.
						Array array = Array.CreateInstance(subtype, objArray.Length);
						if (subtype.Equals(typeof(JsonValue)))
						{
							int i = 0;
							foreach (object item in objArray)
							{
								array.SetValue(FromObject(item), i);
								i++;
							}
						}
						else
						{
							Array.Copy(objArray, array, objArray.Length);
						}

						if (type.IsArray)
						{
							return (T)Convert.ChangeType(array, type);
						}

						// List<T> is built through its IEnumerable<T> constructor, so the result
						// is a new list, not the stored one.
						return (T)Activator.CreateInstance(type, array);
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

		/// <summary>
		/// Get a strongly type object from a key
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="key"></param>
		/// <param name="bCreateIfNotExists"></param>
		/// <returns></returns>
		public T GetObject<T>(string key, bool bCreateIfNotExists = true) where T : new()
		{
			// The new T is stored and that same instance is returned, so filling it in updates the
			// node. An existing value is returned by reference only if it already is a T.
			// Otherwise it is a converted copy.
			if (bCreateIfNotExists && !ContainsKey(key))
			{
				T empty = new T();
				this[key] = empty;
				return empty;
			}
			return GetObjectForType<T>(this[key]);
		}

		/// <summary>
		/// Return an object of type with key
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="key"></param>
		/// <returns></returns>
		public T GetObjectForKey<T>(string key)
		{
			return GetObjectForType<T>(this[key]);
		}

		/// <summary>
		/// Return a JsonNode from a json string
		/// </summary>
		/// <param name="json"></param>
		/// <returns></returns>
		public static JsonValue FromJsonString(string json)
		{
			// Null or empty input, and unparseable JSON, both return null. Parse errors are only
			// traced.
			if (String.IsNullOrEmpty(json)) return null;
			try
			{
				// Create JsonSerializerOptions with custom converter for basic types
				var options = new JsonSerializerOptions();
				options.Converters.Add(new BasicTypesConverter());
				
				// Deserialize directly - no pre-processing needed
				object Ret = JsonSerializer.Deserialize<object>(json, options);
				return FromObject(Ret);
			}
			catch (Exception ex)
			{
				Trace.TraceError("Invalid json: {0}\nError: {1}", json, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Clone a json node from an json node
		/// </summary>
		/// <param name="inJsonValue"></param>
		/// <returns></returns>
		public static JsonValue Clone(JsonValue inJsonValue = null)
		{
			// Deep copy by a serialize-and-parse round trip. A null input gives an empty node.
			if (inJsonValue == null) return new JsonValue();
			return FromJsonString(inJsonValue.GetJsonString());
		}

		/// <summary>
		/// Get the enumerator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			try
			{
				// Dictionaries enumerate key/value pairs and lists enumerate elements. Anything
				// else enumerates nothing.
				return ((IDictionary<string, object>)mObject).GetEnumerator();
			}
			catch (Exception)
			{
			}
			try
			{
				return ((IList<object>)mObject).GetEnumerator();
			}
			catch (Exception)
			{
			}
			return Enumerable.Empty<object>().GetEnumerator();
		}

		/// <summary>
		/// Gets if Dictionary contains value
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool ContainsValue(object value)
		{
			try
			{
				// Works only when the node is a Dictionary<string, object>. Otherwise it returns
				// false.
				return ((Dictionary<string, object>)mObject).ContainsValue(value);
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Gets index of item
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public int IndexOf(object item)
		{
			try
			{
				return ((IList<object>)mObject).IndexOf(item);
			}
			catch (Exception)
			{
			}
			return -1;
		}

		/// <summary>
		/// Gets if List contains item
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool Contains(object item)
		{
			return IndexOf(item) >= 0;
		}

		/// <summary>
		/// Removes item at index
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			try
			{
				((IList<object>)mObject).RemoveAt(index);
			}
			catch (Exception)
			{

			}
		}
	}
}
