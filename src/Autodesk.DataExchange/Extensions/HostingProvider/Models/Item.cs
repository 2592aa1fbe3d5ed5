/*
 * Binds a JSON relationship pointing at an item by type and id, with links.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Item
    {
        [JsonProperty("data")]
        public RelationshipData Data { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
