using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// Product class conforms to product schema
    /// 
    /// This class is used to define an ADP object for Product related properties.
    /// </summary>
    public class Product : Base
    {
        /// <summary>
        /// Product class of product objects
        /// </summary>
        public class Component : Base
        {
            /// <summary>
            /// Name property of a component object
            /// </summary>
            public string Name
            {
                get => (string)Data!["name"]!;
                set => Data!["name"] = value;
            }

            /// <summary>
            /// Version property of a component object
            /// </summary>
            public string Version
            {
                get => (string)Data!["version"]!;
                set => Data!["version"] = value;
            }

            /// <summary>
            /// Id property of a component object
            /// </summary>
            public string Id
            {
                get => (string)Data!["id"]!;
                set => Data!["id"] = value;
            }

            /// <summary>
            /// Components are built on their own and then assigned as a list through
            /// ProductComponents.
            /// </summary>
            public Component() : base(null)
            {

            }
        }

        /// <summary>
        /// Product name. Unfortunately this is a commonly defined value, so we populate a default value of 
        /// product_line_name {release_version}. NOTE this value does not include Suite branding/terminology and is therefore differnt than product_suite_name.
        /// </summary>
        public string ProductName
        {
            get
            {
                // An explicitly stored name always takes precedence over the derived one.
                if (Data!["product_name"] != null)
                {
                    return (string)Data!["product_name"]!;
                }
                // The derived name is plain concatenation with no separator. For example,
                // "AutoCAD" plus "2025" gives "AutoCAD2025". It is never written back, so later
                // changes to either part change what this returns. If both parts read as null, the
                // result is "".
                return ProductLineName + ProductReleaseId;
            }
            // Setting null restores the derived fallback on the next read.
            set => Data!["product_name"] = value;
        }

        /// <summary>
        ///     ID Provider must be set to jalranix so all products can be ADP compliant
        /// </summary>
        public string ProductIdProvider
        {
            get => (string)Data!["product_id_provider"]!;
            set => Data!["product_id_provider"] = value;
        }

        /// <summary>
        ///      AutoCAD {Provider ID}/{Product Name}/{Product Version}/{Build Number} all separated by a '/'.   
        /// </summary>
        public string ProductId
        {
            get => (string)Data!["product_id"]!;
            set => Data!["product_id"] = value;
        }

        /// <summary>
        /// Name of the entire stack included in this instance of the product and how that product came to exist; AutoCAD, ACAD, AutoDesk
        /// </summary>
        public string ProductLineName
        {
            get => (string)Data!["product_line_name"]!;
            set => Data!["product_line_name"] = value;
        }

        /// <summary>
        /// Marketing year number for the apex layer; ACAD2024, 2025.
        /// </summary>
        public string ProductReleaseId
        {
            get => (string)Data!["product_release_id"]!;
            set => Data!["product_release_id"] = value;
        }

        /// <summary>
        /// Release version and build number; R366.13.1.0
        /// </summary>
        public string ProductMasterId
        {
            get => (string)Data!["product_master_id"]!;
            set => Data!["product_master_id"] = value;
        }

        /// <summary>
        /// SCM Branch-Symbol-Patch; 1.0.1.2.119
        /// </summary>
        public string ProductBuildId
        {
            get => (string)Data!["product_build_id"]!;
            set => Data!["product_build_id"] = value;
        }

        /// <summary>
        /// Deployment model of the suite, i.e. can map to Billable Product; 057J1-20MJ-01-HLP-127P
        /// </summary>
        public string ProductKey
        {
            get => (string)Data!["product_key"]!;
            set => Data!["product_key"] = value;
        }

        /// <summary>
        /// Marketeer name of the Suite or Stack; Autodesk Vault Professional, AutoCAD LT
        /// </summary>
        public string ProductSuiteName
        {
            get => (string)Data!["product_suite_name"]!;
            set => Data!["product_suite_name"] = value;
        }

        /// <summary>
        /// Build tag if it exists; alpha, beta, release, private, internal
        /// </summary>
        public string ProductBuildTag
        {
            get => (string)Data!["product_build_tag"]!;
            set => Data!["product_build_tag"] = value;
        }

        /// <summary>
        /// The UI suite locale of the sphere of influence - top level component as defined by the build map.  Use this value for supported locale reporting.
        /// </summary>
        public string ProductLocale
        {
            get => (string)Data!["product_locale"]!;
            set => Data!["product_locale"] = value;
        }

        /// <summary>
        /// Platform to be included, if applicable, of the total product. e.g. win32. win64, linux64, mac64
        /// </summary>
        public string ProductPlatform
        {
            get => (string)Data!["product_platform"]!;
            set => Data!["product_platform"] = value;
        }

        /// <summary>
        /// Get or Set a list of product components.
        /// </summary>
        public List<Component> ProductComponents
        {
            // Reads and writes share ListObject under the same key. Reads pass false and null,
            // writes pass true and the new list.
            get => this.ListObject<Component>("product_components", false, null);
            // Assigning replaces the whole component list. To add one component, read the list,
            // modify it, and assign it back.
            set => this.ListObject("product_components", true, value);
        }

        /// <summary>
        /// Product meta contains the component metrics for custom in-memory components of a suite or product. For example, key is the name of the Main UI and value is tis running version.
        /// </summary>
        /// <param name="key">Name of the component</param>
        /// <param name="value">Version of the component</param>
        public void SetProductMeta(string? key = null, string? value = null)
        {          
            // Unlike the other meta setters, key may also be omitted here and is then passed on as
            // null.
            SetMapKeyValue("product_meta", key, value);
        }

        /// <summary>
        /// Product meta contains the component metrics for custom in-memory components of a suite or product. For example, key is the name of the Main UI and this returns it's running version.
        /// </summary>
        /// <param name="key">Name of the component</param>
        /// <returns>Returns the passed in component key's value, its version</returns>
        public string GetProductMeta(string key)
        {
            // The ! only silences the nullable warning and adds no runtime check.
            return GetMapKeyValue("product_meta", key)!;
        }

        /// <summary>
        /// Accessors, including the ProductName fallback, rely on Data being non-null after this
        /// call.
        /// </summary>
        public Product() : base(null)
        {

        }
    }
}
