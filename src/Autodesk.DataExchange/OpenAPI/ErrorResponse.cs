namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Error body returned by the API with a non-success status code</summary>
    public class ErrorResponse
    {
        /// <summary>Error code</summary>
        [Newtonsoft.Json.JsonProperty("code", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Code { get; set; }
    }
}
