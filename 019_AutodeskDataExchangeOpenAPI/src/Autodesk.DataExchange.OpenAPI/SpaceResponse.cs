using System = global::System;

namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Space</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Autodesk.Newtonsoft.Json v13.0.3.0)")]
    public class SpaceResponse
    {
        [Autodesk.Newtonsoft.Json.JsonProperty("createdBy", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public AuditEntity CreatedBy { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("lastModifiedBy", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public AuditEntity LastModifiedBy { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("id", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("collection", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public L2csCollectionResponse Collection { get; set; } = default!;

        /// <summary>Space type</summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("type", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; } = default!;

        /// <summary>Attributes as object data type Key Value</summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("attributes", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public AttributeEntityResponse Attributes { get; set; } = default!;

        /// <summary>List of component (element, material, light)</summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("components", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public ComponentEntityResponse Components { get; set; } = default!;

        /// <summary>Collection&apos;s revision id</summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("revisionId", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; } = default!;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();

        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
