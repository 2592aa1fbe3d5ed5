using System = global::System;

namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Entity Relationships with assets fulfilled by job</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Autodesk.Newtonsoft.Json v13.0.3.0)")]
    public class FulfillmentSyncRequest
    {
        /// <summary>Root ID of the sync data</summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("root", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Root { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("schemas", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public SyncSchemaRequest Schemas { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("assets", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public SyncAssetRequest Assets { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("relationships", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public SyncRelationshipRequest Relationships { get; set; } = default!;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();

        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
