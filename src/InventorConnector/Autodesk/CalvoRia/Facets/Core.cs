/*
 * Defines the root telemetry event, Core, which owns one JSON object and attaches facet objects
 * such as Content or Device that read and write their own prefixed keys in that same object.
 * Facets are created on demand by type or, when rebuilding from parsed JSON, by the lower-cased
 * names in its "facets" array, with ListFacetClass resolving names to types; the names of attached
 * facets are kept in that array. Type and Scope are stored as the single-letter descriptions of
 * their enums, and a scope letter is decoded only within the range of scopes belonging to the
 * current type. Build lets each facet finish its fields before returning the shared object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Autodesk.CalvoRia.Facets
{
	static class ListFacetClass
	{
		/// <summary>
		/// Fills the name-to-type map on the first call only, keyed by lower-cased class name such
		/// as "geo" or "user"; a name not in the map makes the Dictionary indexer throw
		/// KeyNotFoundException.
		/// </summary>
		static internal Type GetFacetClassTypeFromTypeString(string facetName)
		{
			if (_listFacetClassType.Count() == 0)
			{
				_listFacetClassType.Add(typeof(Browser).Name.ToLower(), typeof(Browser));
				_listFacetClassType.Add(typeof(Component).Name.ToLower(), typeof(Component));
				_listFacetClassType.Add(typeof(Content).Name.ToLower(), typeof(Content));
				_listFacetClassType.Add(typeof(Device).Name.ToLower(), typeof(Device));
				_listFacetClassType.Add(typeof(Entitlement).Name.ToLower(), typeof(Entitlement));
				_listFacetClassType.Add(typeof(Geo).Name.ToLower(), typeof(Geo));
				_listFacetClassType.Add(typeof(Http).Name.ToLower(), typeof(Http));
				_listFacetClassType.Add(typeof(Operation).Name.ToLower(), typeof(Operation));
				_listFacetClassType.Add(typeof(Product).Name.ToLower(), typeof(Product));
				_listFacetClassType.Add(typeof(Search).Name.ToLower(), typeof(Search));
				_listFacetClassType.Add(typeof(User).Name.ToLower(), typeof(User));
			}
			return _listFacetClassType[facetName];
		}

		private static Dictionary<string, Type> _listFacetClassType = new Dictionary<string, Type>();
	}

	internal class Core : Base
	{
		public Core(JsonValue jsonValue = null):
		base(null)
		{
			BuildFromJsonValue(jsonValue);
		}
		public void BuildFromJsonValue(JsonValue jsonValue)
		{
			// Clear drops earlier facets and data, so calling this on an existing Core replaces
			// rather than merges.
			Clear();
			if (jsonValue != null)
			{
				Data = JsonValue.Clone(jsonValue);
			}

			// If we ever parsed json and set up facets of derived child objects, we need to get these objects up
			if (Data.ContainsKey("facets"))
			{
				object[] array = (object[])Data["facets"];
				// The parsed array is removed before the facets are recreated because Facet adds
				// each name back through UpdateListValue as a List<string>; an input listing
				// "content" and "device" ends with those two names again.
				Data.Remove("facets");

				string[] keys = Array.ConvertAll(array, x => (string)x);
				foreach (string facetName in keys)
				{
					Facet(facetName);
				}
			}
		}
		/// <summary>
		/// Creates the facet by reflection from its name and points its Data at this Core's Data,
		/// so setting a property on the facet writes straight into the event's JSON; the name is
		/// then recorded in the facets array.
		/// </summary>
		private Base Facet(string facetName)
		{
			if (!HasFacet(facetName))
			{
				if (mFacets == null)
				{
					mFacets = new JsonValue();
				}
				Type derivedType = ListFacetClass.GetFacetClassTypeFromTypeString(facetName);
				mFacets[facetName] = Activator.CreateInstance(derivedType);
				((Base)mFacets[facetName]).Data = Data;
				UpdateFacetArray(facetName, true);
			}
			return (Base)mFacets[facetName];
		}
		public T Facet<T>() where T : new()
		{
			// Types that do not derive from Base get the default value and are never attached.
			if (!typeof(T).IsSubclassOf(typeof(Base)))
			{
				return default(T);
			}
			string facetName = typeof(T).Name.ToLower();
			if (!HasFacet(facetName))
			{
				if (mFacets == null)
				{
					mFacets = new JsonValue();
				}
				// dynamic is used because T is constrained only to new(), so Base's Data setter is
				// reached at run time.
				dynamic a = mFacets.GetObject<T>(facetName, true);
				a.Data = Data;
				UpdateFacetArray(facetName, true);
			}
			return (T)mFacets[facetName];
		}
		private bool HasFacet(string facetName)
		{
			if (mFacets == null)
				return false;
			facetName = facetName.ToLower();
			return mFacets.ContainsKey(facetName);
		}

		public bool HasFacet<T>()
		{
			if (mFacets == null)
				return false;
			string facetName = typeof(T).Name;
			return HasFacet(facetName);
		}

		/// <summary>
		/// Removing a facet deletes its prefixed keys from the shared JSON through Base.Clear, so
		/// RemoveFacet&lt;Content&gt;() strips content_id, content_meta and the rest, then drops
		/// its name from the facets array; mFacets becomes null after the last removal so HasFacet
		/// returns false early.
		/// </summary>
		public void RemoveFacet<T>()
		{
			if (HasFacet<T>())
			{
				string facetName = typeof(T).Name.ToLower();
				((Base)mFacets[facetName]).Clear();
				mFacets.Remove(facetName);
				UpdateFacetArray(facetName, false);
				if (mFacets.Count == 0)
				{
					mFacets = null;
				}
			}
		}
		public string Status
		{
			get
			{
				return (string)Data["status"];
			}
			set
			{
				Data["status"] = value;
			}
		}
		public long Duration
		{
			get
			{
				return (long)Data["duration"];
			}
			set
			{
				Data["duration"] = value;
			}
		}

		// We are using casts in the scopes and type enum, don't change the ordering unless you fix that.

		public enum TypeEnum
		{
			[Description("")]
			NO_TYPE = 0,
			[Description("S")]
			SESSION,

			[Description("P")]
			PROJECT,

			[Description("D")]
			DOCUMENT,

			[Description("V")]
			VIEW,

			[Description("C")]
			CLICK,

			[Description("M")]
			METRICS,

			[Description("G")]
			GESTURE,

			[Description("H")]
			HOVER,

			[Description("B")]
			BACKGROUND
		};

		public enum ScopeEnum
		{
			[Description("")]
			NO_SCOPE = 0,

			// SESSION 
			[Description("S")]
			SESSION_START,

			[Description("E")]
			SESSION_END,

			[Description("F")]
			SESSION_FULL,

			[Description("D")]
			SESSION_DETAILS,

			[Description("I")]
			SESSION_INACTIVITY,

			// DOCUMENT 
			[Description("S")]
			DOCUMENT_START,

			[Description("E")]
			DOCUMENT_END,

			[Description("F")]
			DOCUMENT_FULL,

			[Description("N")]
			DOCUMENT_NAME,

			[Description("T")]
			DOCUMENT_TYPE,

			[Description("O")]
			DOCUMENT_OPEN,

			[Description("X")]
			DOCUMENT_EXPORT,

			[Description("I")]
			DOCUMENT_IMPORT,

			[Description("V")]
			DOCUMENT_SAVE,

			[Description("A")]
			DOCUMENT_SAVEAS,

			[Description("L")]
			DOCUMENT_LINK,

			// PROJECT 
			[Description("S")]
			PROJECT_START,

			[Description("E")]
			PROJECT_END,

			[Description("F")]
			PROJECT_FULL,

			[Description("N")]
			PROJECT_NAME,

			// VIEW 
			[Description("U")]
			VIEW_USER,

			[Description("A")]
			VIEW_APPLICATION,

			[Description("O")]
			VIEW_OTHER,

			// CLICK 
			[Description("P")]
			CLICK_PAGE,

			[Description("C")]
			CLICK_COMPONENT,

			[Description("D")]
			CLICK_DISPLAY,

			[Description("U")]
			CLICK_UPDATE,

			[Description("O")]
			CLICK_OPERATION,

			[Description("A")]
			CLICK_ACKNOWLEDGE,

			// METRICS 
			[Description("S")]
			METRICS_SESSION,

			[Description("C")]
			METRICS_COMPONENT,

			// GESTURE
			[Description("C")]
			GESTURE_COMPONENT,

			// HOVER
			[Description("C")]
			HOVER_COMPONENT,

			// BACKGROUND 
			[Description("C")]
			BACKGROUND_CALL,

			[Description("U")]
			BACKGROUND_UPLOAD,

			[Description("D")]
			BACKGROUND_DOWNLOAD,

			[Description("I")]
			BACKGROUND_INSTALL,

			[Description("J")]
			BACKGROUND_JOB
		};

		/// <summary>
		/// The enum is stored as its description letter, so DOCUMENT is written as "D"; a missing
		/// key reads back as NO_TYPE.
		/// </summary>
		public TypeEnum Type
		{
			get
			{
				if (!Data.ContainsKey("type"))
					return TypeEnum.NO_TYPE;
				return CommonUtil.GetValueFromDescription<TypeEnum>((string)Data["type"]); ;
			}
			set
			{
				Data["type"] = CommonUtil.GetEnumDescription(value);
			}
		}
		/// <summary>
		/// Scans the inclusive enum range from startScope to endScope and returns the first member
		/// whose description equals scopeDesc, or NO_SCOPE when none does; this relies on each
		/// type's scopes being contiguous in ScopeEnum, since letters such as "S" repeat across
		/// groups.
		/// </summary>
		private ScopeEnum GetScopeUsingDescription(string scopeDesc, ScopeEnum startScope, ScopeEnum endScope)
		{
			if (endScope < startScope)
			{
				throw new InvalidOperationException("Invalid arguments passed into Core::GetScopeUsingDescription() method");
			}
			for (ScopeEnum aScope = startScope; aScope <= endScope; aScope++)
			{
				string enumDesc = CommonUtil.GetEnumDescription(aScope);
				if (scopeDesc.Equals(enumDesc))
				{
					return aScope;
				}
			}
			return ScopeEnum.NO_SCOPE;
		}
		/// <summary>
		/// Because the stored letter alone is ambiguous, the getter picks the range from Type: with
		/// type "D" and scope "V" it searches DOCUMENT_START to DOCUMENT_LINK and returns
		/// DOCUMENT_SAVE. A missing scope gives NO_SCOPE, but a letter outside the range, or any
		/// scope while Type is NO_TYPE, throws InvalidOperationException.
		/// </summary>
		public ScopeEnum Scope
		{
			get
			{
				if (!Data.ContainsKey("scope"))
					return ScopeEnum.NO_SCOPE;
				ScopeEnum resultScopeEnum = ScopeEnum.NO_SCOPE;
				string resultScopeStr = (string)Data["scope"];
				var type = Type;
				switch (type)
				{
					case TypeEnum.SESSION:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.SESSION_START, ScopeEnum.SESSION_INACTIVITY);
						break;
					case TypeEnum.PROJECT:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.PROJECT_START, ScopeEnum.PROJECT_NAME);
						break;
					case TypeEnum.DOCUMENT:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.DOCUMENT_START, ScopeEnum.DOCUMENT_LINK);
						break;
					case TypeEnum.VIEW:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.VIEW_USER, ScopeEnum.VIEW_OTHER);
						break;
					case TypeEnum.CLICK:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.CLICK_PAGE, ScopeEnum.CLICK_ACKNOWLEDGE);
						break;
					case TypeEnum.METRICS:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.METRICS_SESSION, ScopeEnum.METRICS_COMPONENT);
						break;
					case TypeEnum.GESTURE:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.GESTURE_COMPONENT, ScopeEnum.GESTURE_COMPONENT);
						break;
					case TypeEnum.HOVER:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.HOVER_COMPONENT, ScopeEnum.HOVER_COMPONENT);
						break;
					case TypeEnum.BACKGROUND:
						resultScopeEnum = GetScopeUsingDescription(resultScopeStr, ScopeEnum.BACKGROUND_CALL, ScopeEnum.BACKGROUND_JOB);
						break;
				}
				if (resultScopeEnum == ScopeEnum.NO_SCOPE)
				{
					throw new InvalidOperationException("Invalid 'scope' value discovered!");
				}
				return resultScopeEnum;
			}
			// Only the letter is written, so Type must be set to the matching group for the value
			// to read back; SESSION_END stored under type "P" reads as PROJECT_END.
			set
			{
				Data["scope"] = CommonUtil.GetEnumDescription(value);
			}
		}
		/// <summary>
		/// Like Status and Duration, these pass straight through to keys of the shared JSON with a
		/// cast on read.
		/// </summary>
		public string ParentId
		{
			get
			{
				return (string)Data["parent_id"];
			}
			set
			{
				Data["parent_id"] = value;
			}
		}
		public string ProviderName
		{
			get
			{
				return (string)Data["provider_name"];
			}
			set
			{
				Data["provider_name"] = value;
			}
		}
		public string UserId
		{
			get
			{
				return (string)Data["user_id"];
			}
			set
			{
				Data["user_id"] = value;
			}
		}
		public string SrcServiceName
		{
			get
			{
				return (string)Data["src_service_name"];
			}
			set
			{
				Data["src_service_name"] = value;
			}
		}
		public string SrcServiceId
		{
			get
			{
				return (string)Data["src_service_id"];
			}
			set
			{
				Data["src_service_id"] = value;
			}
		}
		public string DstServiceName
		{
			get
			{
				return (string)Data["dst_service_name"];
			}
			set
			{
				Data["dst_service_name"] = value;
			}
		}
		/// <summary>
		/// Replaces Data with a new empty object instead of removing keys by prefix and forgets all
		/// facets, so facets must be requested again afterwards to write into the new object.
		/// </summary>
		override public void Clear()
		{
			mFacets = null;
			Data = new JsonValue();
		}

		/// <summary>
		/// Each facet's Build runs first so facets like Content can add computed fields to the
		/// shared object before it is returned; the facets' own return values are ignored.
		/// </summary>
		override public JsonValue Build()
		{
			if (mFacets != null)
			{
				foreach (KeyValuePair<string, dynamic> jsonKeyValue in mFacets)
				{
					((Base)jsonKeyValue.Value).Build();
				}
			}
			return base.Build();
		}
		/// <summary>
		/// Names are lower-cased and added at most once, so the facets array holds lower-case names
		/// without duplicates.
		/// </summary>
		private void UpdateFacetArray(string facetName, bool bAdd)
		{
			facetName = facetName.ToLower();
			UpdateListValue("facets", facetName, bAdd);
		}
		/// <summary>
		/// Maps lower-case facet name to facet object; null while no facet is attached, which
		/// HasFacet checks first.
		/// </summary>
		private JsonValue mFacets;
	}
}
