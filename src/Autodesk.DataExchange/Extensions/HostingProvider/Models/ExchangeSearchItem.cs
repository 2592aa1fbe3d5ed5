/*
 * Relationship block that pairs one ExchangeSearchData object with links, as read under the item
 * key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchItem
    {
        [JsonProperty("data")]
        public ExchangeSearchData Data { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
