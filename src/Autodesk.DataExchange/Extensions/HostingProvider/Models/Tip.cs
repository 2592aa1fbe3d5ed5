/*
 * Binds a JSON relationship pointing at a tip by type and id, with links.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Tip
    {
        [JsonProperty("data")]
        public RelationshipData Data { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
