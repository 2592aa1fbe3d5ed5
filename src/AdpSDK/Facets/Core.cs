/*
 * Core is the root record. It owns one JsonValue and attaches facet objects that share it,
 * tracking them in the private mFacets map while mirroring their lowercase names into a "facets"
 * string list in the data. BuildFromJsonValue takes a clone of an incoming record, strips its
 * "facets" array and re-attaches each named facet through ListFacetClass, which rebuilds the list.
 * Type and Scope are stored as one-letter Description codes. Because scope letters repeat across
 * types, Scope decodes a letter only within the ScopeEnum members grouped under the current Type.
 * Build lets every attached facet run its own Build before returning the shared data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Autodesk.CalvoRia.Facets
{
    public class Core : Base
    {
        /// <summary>
        /// The stored "type" value is the Description letter, e.g. DOCUMENT is written as "D";
        /// NO_TYPE has an empty description.
        /// </summary>
        public enum TypeEnum
        {
            [Description("")]
            NO_TYPE,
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
            BACKGROUND,
        }

        /// <summary>
        /// Members are grouped by type in contiguous runs that Scope scans by first and last
        /// member, so a new member must go inside its group and the matching bounds in Scope must
        /// be kept in step. The letters repeat across groups, e.g. "S" is SESSION_START,
        /// DOCUMENT_START, PROJECT_START and METRICS_SESSION.
        /// </summary>
        public enum ScopeEnum
        {
            [Description("")]
            NO_SCOPE,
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
            // Type == Document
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
            // Type == Project
            [Description("S")]
            PROJECT_START,
            [Description("E")]
            PROJECT_END,
            [Description("F")]
            PROJECT_FULL,
            [Description("N")]
            PROJECT_NAME,
            // Type == View
            [Description("U")]
            VIEW_USER,
            [Description("A")]
            VIEW_APPLICATION,
            [Description("O")]
            VIEW_OTHER,
            // Type == Click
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
            // Type == Metrics
            [Description("S")]
            METRICS_SESSION,
            [Description("C")]
            METRICS_COMPONENT,
            // Type == Gesture
            [Description("C")]
            GESTURE_COMPONENT,
            // Type == Hover
            [Description("C")]
            HOVER_COMPONENT,
            // Type == Background
            [Description("C")]
            BACKGROUND_CALL,
            [Description("U")]
            BACKGROUND_UPLOAD,
            [Description("D")]
            BACKGROUND_DOWNLOAD,
            [Description("I")]
            BACKGROUND_INSTALL,
            [Description("J")]
            BACKGROUND_JOB,
        }


        /// <summary>
        /// Lowercase facet name to facet instance; null whenever no facet is attached.
        /// </summary>
        private JsonValue? mFacets;
        public Core(JsonValue? jsonValue = null) : base()
        {
            BuildFromJsonValue(jsonValue);
        }

        public void BuildFromJsonValue(JsonValue? jsonValue)
        {
            // Resets facets and data first so nothing from an earlier record survives.
            Clear();
            if (jsonValue != null)
            {
                Data = JsonValue.Clone(jsonValue);
            }
            // The stored names are removed before re-attaching because each Facet call adds its
            // name back, so the list ends up holding exactly the facets attached. A name absent
            // from ListFacetClass throws KeyNotFoundException from its dictionary indexer.
            if (Data.ContainsKey("facets"))
            {
                object[] objs = (object[])Data["facets"];
                Data.Remove("facets");
                foreach (object obj in objs)
                {
                    Facet((string)obj);
                }
            }
        }

        /// <summary>
        /// Creates the facet by reflection from its registered type, points it at this Core's Data
        /// and records the name; an existing facet is returned as is.
        /// </summary>
        private Base Facet(string facetName)
        {
            if (!HasFacet(facetName))
            {
                if (mFacets == null)
                {
                    mFacets = new JsonValue();
                }
                Type type = ListFacetClass.GetFacetClassTypeFromTypeString(facetName);
                mFacets[facetName] = Activator.CreateInstance(type);
                ((Base)mFacets[facetName]).Data = Data;

                UpdateFacetArray(facetName, true);
            }

            return (Base)mFacets[facetName];
        }

        /// <summary>
        /// Returns default(T) when T does not derive from Base. The lowercase type name is the key,
        /// e.g. Content becomes "content". The GetObject call with true makes the entry when it is
        /// absent, and dynamic is used to set Data because T is only constrained to new().
        /// </summary>
        public T Facet<T>() where T : new()
        {
            if (!typeof(T).IsSubclassOf(typeof(Base)))
            {
                return default(T);
            }
            string facetName = typeof(T).Name;
            facetName = facetName.ToLower();
            if (!HasFacet(facetName))
            {
                if (mFacets == null)
                {
                    mFacets = new JsonValue();
                }
                dynamic obj = mFacets.GetObject<T>(facetName, true);
                obj.Data = Data;
                UpdateFacetArray(facetName, true);
            }
            return (T)mFacets[facetName];
        }

        /// <summary>
        /// Lowercases here, so HasFacet&lt;T&gt; can pass the raw type name.
        /// </summary>
        private bool HasFacet(string facetName)
        {
            if (mFacets == null)
            {
                return false;
            }
            facetName = facetName.ToLower();
            return mFacets.ContainsKey(facetName);
        }

        public bool HasFacet<T>()
        {
            if (mFacets == null)
            {
                return false;
            }
            string strType = typeof(T).Name;
            return HasFacet(strType);
        }

        /// <summary>
        /// Base.Clear on the facet deletes its prefixed keys from the shared data. The facet then
        /// leaves both the map and the "facets" list, and mFacets returns to null once empty so
        /// HasFacet short-circuits.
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

        /// <summary>
        /// A missing "type" reads as NO_TYPE; the setter writes the Description letter.
        /// </summary>
        public TypeEnum Type
        {
            get
            {
                if (!Data.ContainsKey("type"))
                {
                    return TypeEnum.NO_TYPE;
                }
                string sValue = (string)Data["type"];
                return CommonUtil.GetValueFromDescription<TypeEnum>(sValue);
            }
            set
            {
                Data["type"] = CommonUtil.GetEnumDescription(value);
            }
        }

        /// <summary>
        /// Linear scan from startScope to endScope inclusive, returning the first member whose
        /// description equals scopeDesc, or NO_SCOPE; a reversed range throws.
        /// </summary>
        private ScopeEnum GetScopeUsingDescription(string scopeDesc, ScopeEnum startScope, ScopeEnum endScope)
        {
            if (endScope < startScope)
            {
                throw new InvalidOperationException("Invalid arguments passed into Core::GetScopeUsingDescription() method");
            }
            for (ScopeEnum scope = startScope; scope <= endScope; ++scope) {
                string scopeTest = CommonUtil.GetEnumDescription(scope);
                if (scopeDesc.Equals(scopeTest)) {
                    return scope;
                }
            }
            return ScopeEnum.NO_SCOPE;
        }
        /// <summary>
        /// The letter is decoded within the current Type's group. For example, "S" under DOCUMENT
        /// gives DOCUMENT_START, and "S" under SESSION gives SESSION_START. The setter stores only
        /// the letter, so if Scope is set to DOCUMENT_SAVE ("V") while Type is VIEW, the getter
        /// searches U, A, O and throws. A missing Type leaves NO_SCOPE, which also throws.
        /// </summary>
        public ScopeEnum Scope
        {
            get
            {
                if (!Data.ContainsKey("scope"))
                {
                    return ScopeEnum.NO_SCOPE;
                }
                ScopeEnum e = ScopeEnum.NO_SCOPE;
                string sValue = (string)Data["scope"];
                switch (Type)
                {
                    case TypeEnum.SESSION:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.SESSION_START, ScopeEnum.SESSION_INACTIVITY);
                        break;
                    case TypeEnum.PROJECT:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.PROJECT_START, ScopeEnum.PROJECT_NAME);
                        break;
                    case TypeEnum.DOCUMENT:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.DOCUMENT_START, ScopeEnum.DOCUMENT_LINK);
                        break;
                    case TypeEnum.VIEW:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.VIEW_USER, ScopeEnum.VIEW_OTHER);
                        break;
                    case TypeEnum.CLICK:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.CLICK_PAGE, ScopeEnum.CLICK_ACKNOWLEDGE);
                        break;
                    case TypeEnum.METRICS:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.METRICS_SESSION, ScopeEnum.METRICS_COMPONENT);
                        break;
                    case TypeEnum.GESTURE:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.GESTURE_COMPONENT, ScopeEnum.GESTURE_COMPONENT);
                        break;
                    case TypeEnum.HOVER:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.HOVER_COMPONENT, ScopeEnum.HOVER_COMPONENT);
                        break;
                    case TypeEnum.BACKGROUND:
                        e = GetScopeUsingDescription(sValue, ScopeEnum.BACKGROUND_CALL, ScopeEnum.BACKGROUND_JOB);
                        break;
                }
                if (e == ScopeEnum.NO_SCOPE)
                {
                    throw new InvalidOperationException("Invalid 'scope' value discovered!");
                }
                return e;
            }
            set
            {
                Data["scope"] = CommonUtil.GetEnumDescription(value);
            }

        }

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
        /// Unlike Base.Clear, this drops every facet and replaces Data outright; facet objects
        /// handed out earlier still refer to the previous JsonValue.
        /// </summary>
        public override void Clear()
        {
            mFacets = null;
            Data = new JsonValue();
        }
        /// <summary>
        /// Each facet's Build is called for its side effects, e.g. Content writing its edit time;
        /// the results are ignored because every facet shares this Data.
        /// </summary>
        public override JsonValue Build()
        {
            if (mFacets != null)
            {
                foreach (KeyValuePair<string, dynamic> kv in mFacets)
                {
                    ((Base)kv.Value).Build();
                }
            }
            return base.Build();
        }


        /// <summary>
        /// Adds the lowercase name without duplicates, or removes it and drops "facets" once the
        /// list is empty.
        /// </summary>
        private void UpdateFacetArray(string facetName, bool bAdd)
        {
            facetName = facetName.ToLower();

            UpdateListValue("facets", facetName, bAdd);
        }
    }
}
