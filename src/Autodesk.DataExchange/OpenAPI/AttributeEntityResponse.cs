namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Attributes of an entity as returned by the API</summary>
    public class AttributeEntityResponse
    {
        /// <summary>
        /// An explicit JSON null for data fails deserialization, while an absent field leaves Data
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<AttributeResponse> Data { get; set; }
    }
}
