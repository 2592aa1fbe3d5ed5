namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>
    /// Request model for fulfillment API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Newtonsoft.Json v13.0.3.0)")]
    public class FulfillmentRequest
    {
        /// <summary>
        /// url of the file version to fetch from URN
        /// </summary>
        [Newtonsoft.Json.JsonProperty(
                "sourceFileVersionUrn",
                Required = Newtonsoft.Json.Required.DisallowNull,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            )
        ]
        public string SourceFileVersionUrn { get; set; } = default!;

        /// <summary>
        /// Order in which to extract the resources
        /// </summary>
        [Newtonsoft.Json.JsonProperty(
                "executionOrder",
                Required = Newtonsoft.Json.Required.DisallowNull,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            )
        ]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public FulfillmentRequestExecutionOrder ExecutionOrder { get; set; }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
