/*
 * Binds a JSON object holding a type-and-id data reference together with a meta block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Storage
    {
        [JsonProperty("data")]
        public RelationshipData Data { get; set; }

        [JsonProperty("meta")]
        public Meta Meta { get; set; }
    }
}
