namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Attributes as object data type Key Value</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Autodesk.Newtonsoft.Json v13.0.3.0)")]
    public class AttributeResponse
    {
        [Autodesk.Newtonsoft.Json.JsonProperty("name", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("value", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Value { get; set; } = default!;

        [Autodesk.Newtonsoft.Json.JsonProperty("category", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Category { get; set; } = default!;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();

        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
