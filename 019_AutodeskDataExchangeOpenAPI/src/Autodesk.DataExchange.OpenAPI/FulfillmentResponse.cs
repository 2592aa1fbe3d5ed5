namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>
    /// Fulfillment Response
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "11.5.1.0 (Autodesk.Newtonsoft.Json v13.0.3.0)")]
    public class FulfillmentResponse
    {
        /// <summary>
        /// Version Id of the resource this belongs to
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("revisionId", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; } = default!;

        /// <summary>
        /// Unique Id
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("id", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; } = default!;

        /// <summary>
        /// Status of current workitem
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("status", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; } = default!;

        /// <summary>
        /// Date indicating when this resource was created
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("createdDate", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CreatedDate { get; set; } = default!;

        /// <summary>
        /// Collection of Errors, usually one error object on 500+errors
        /// </summary>
        [Autodesk.Newtonsoft.Json.JsonProperty("errors", Required = Autodesk.Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Autodesk.Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Error> Errors { get; set; } = default!;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();

        [Autodesk.Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
    }
}
