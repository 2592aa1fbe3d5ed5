/*
 * Relationship block that pairs one ExchangeSearchData object with meta, as read under the
 * thumbnails key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchThumbnails
    {
        [JsonProperty("data")]
        public ExchangeSearchData Data { get; set; }

        [JsonProperty("meta")]
        public Meta Meta { get; set; }
    }
}
