/*
 * Wraps the JSON object of a telemetry facet, created empty on first read of Data, and gives
 * derived facets helpers for string maps, string lists and lists of nested facets kept under named
 * keys. Core points every facet's Data at its own object, so all facets write into one flat JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.CalvoRia.Facets
{
	internal class Base
	{
		public Base(JsonValue data = null)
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
		/// <summary>
		/// Removes keys starting with the lower-cased class name, e.g. content_id and content_meta
		/// for Content; the keys are copied to a list first because Data changes inside the loop.
		/// </summary>
		public virtual void Clear()
		{
			string classNameLower = GetType().Name.ToLower();
			List<string> listKeys = Data.Keys.ToList();
			foreach (string key in listKeys)
			{
				if (key.IndexOf(classNameLower) == 0)
				{
					Data.Remove(key);
				}
			}
		}
		public virtual JsonValue Build()
		{
			return Data;
		}
		protected void SetMapKeyValue(string mapName, string key = null, string value = null)
		{
			if (key == null)
			{
				Data.Remove(mapName);
			}
			else
			{
				// The flag passed to GetObject is true only when storing, so removing from an
				// absent map does nothing; removing the last key drops the whole map.
				Dictionary<string, string> mapValue = Data.GetObject<Dictionary<string, string>>(mapName, value != null);
				if (value != null)
				{
					mapValue[key] = value;
				}
				else if (mapValue != null)
				{
					mapValue.Remove(key);
					if (mapValue.Count == 0)
					{
						Data.Remove(mapName);
					}
				}
			}
		}
		protected string GetMapKeyValue(string mapName, string key)
		{
			string value = null;
			Dictionary<string, string> mapValue = Data.GetObject<Dictionary<string, string>>(mapName, false);
			if (mapValue != null && mapValue.ContainsKey(key))
			{
				value = mapValue[key];
			}
			return value;
		}
		protected void UpdateListValue(string listName, string value = null, bool bAdd = true)
		{
			if (value == null)
			{
				Data.Remove(listName);
			}
			else
			{
				List<string> listValue = Data.GetObject<List<string>>(listName, bAdd);
				if (bAdd)
				{
					if (listValue.Find(x => x.Equals(value)) == null)
					{
						listValue.Add(value);
					}
				}
				else if (listValue != null)
				{
					listValue.Remove(value);
					if (listValue.Count == 0)
					{
						Data.Remove(listName);
					}
				}
			}
		}
		/// <summary>
		/// Get mode wraps each stored JsonValue in a new T that uses it as its Data, returning null
		/// if the list is absent and no objList was given; set mode refills the list with each
		/// object's Data, and a null objList removes the key.
		/// </summary>
		protected List<T> ListObject<T>(string listName, bool bSet = false, List<T> objList = null) where T : Facets.Base, new()
		{
			if (!bSet)
			{
				List<JsonValue> listValue = Data.GetObject<List<JsonValue>>(listName, false);
				if (listValue != null)
				{
					objList = new List<T>();
					foreach (JsonValue value in listValue)
					{
						T obj = new T();
						obj.Data = value;
						objList.Add(obj);
					}
				}
			}
			else if (objList == null)
			{
				Data.Remove(listName);
			}
			else
			{
				List<JsonValue> listValue = Data.GetObject<List<JsonValue>>(listName, true);
				listValue.Clear();
				foreach (var obj in objList)
				{
					listValue.Add(obj.Data);
				}
			}
			return objList;
		}

		private JsonValue mData;
	}
}
