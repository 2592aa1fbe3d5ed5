namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Change set of components keyed by component type id (e.g. autodesk.design:components.base-1.0.0)</summary>
    public class ComponentsChangeSet
    {
        /// <summary>Components to insert</summary>
        [Newtonsoft.Json.JsonProperty("insert", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string, object> Insert { get; set; }
    }
}
