/*
 * Entry of the response's included list. It has the identity, attributes, links and relationships
 * of ExchangeSearchData but none of that class's state, file or storage fields.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchIncluded
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("attributes")]
        public ExchangeSearchAttributes Attributes { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("relationships")]
        public ExchangeSearchRelationships Relationships { get; set; }
    }
}
