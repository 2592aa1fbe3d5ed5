/*
 * Binds a JSON object with a type-and-id data reference plus a meta block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Derivatives
    {
        [JsonProperty("data")]
        public RelationshipData Data { get; set; }

        [JsonProperty("meta")]
        public Meta Meta { get; set; }
    }
}
