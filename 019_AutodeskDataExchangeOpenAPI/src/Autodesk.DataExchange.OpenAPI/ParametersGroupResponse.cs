namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>
    /// Parameters Collection Response
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Autodesk.Newtonsoft.Json v13.0.0.0))")]
    public class ParametersCollectionResponse
    {
        /// <summary>
        /// On-demand load Parameters
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("id", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Id { get; set; }

        /// <summary>
        /// Parameter  Group Identifier
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("groupId", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? GroupId { get; set; }

        /// <summary>
        /// Account identifier of this resource
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("accountId", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? AccountId { get; set; }

        /// <summary>
        /// Title of this group
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("title", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Title { get; set; }

        /// <summary>
        /// Description for this group
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("description", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Description { get; set; }

        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
}
