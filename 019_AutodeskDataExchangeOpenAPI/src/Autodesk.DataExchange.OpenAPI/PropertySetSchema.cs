namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Next Gen Property sets specification</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Autodesk.Newtonsoft.Json v13.0.3.0)")]
    public class PropertySetSchema
    {
        /// <summary>full typeid</summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("typeid", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Typeid { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("inherits", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Inherits { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("annotation", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string, object> Annotation { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("properties", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SchemaProperty> Properties { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("constants", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SchemaProperty> Constants { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("schemaSpecification", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchemaSpecification { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("sealed", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Sealed { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("schemaType", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SchemaType { get; set; } = default!;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();

        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
