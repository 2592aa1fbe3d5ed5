/*
 * Describes the schema part of a fulfillment sync body, which only inserts property set schemas,
 * and the shape of one schema property. Each property is named by id and typeid and may carry its
 * value both as a string and as a typed JSON node. Null properties are left out of the written
 * JSON, and an explicit null is rejected when read.
 */
namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Property set schemas to register in a fulfillment sync</summary>
    public class SyncSchemaRequest
    {
        [Newtonsoft.Json.JsonProperty("insert", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<PropertySetSchema> Insert { get; set; }
    }

    /// <summary>Property or constant of a property set schema</summary>
    public class SchemaProperty
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>full typeid</summary>
        [Newtonsoft.Json.JsonProperty("typeid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Typeid { get; set; }

        [Newtonsoft.Json.JsonProperty("value", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Value { get; set; }

        /// <summary>
        /// Written under typedValue next to value; either may be null, and a null one is then
        /// omitted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("typedValue", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public JsonNode TypedValue { get; set; }
    }
}
