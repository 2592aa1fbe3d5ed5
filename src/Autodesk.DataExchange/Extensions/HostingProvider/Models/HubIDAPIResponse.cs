/*
 * Single-entry counterpart of HubAPIResponse. Data is one HubData object, not a list, so an array
 * under data fails deserialization.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class HubIDAPIResponse
    {
        [JsonProperty("jsonapi")]
        public Jsonapi Jsonapi { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("data")]
        public HubData Data { get; set; }
    }
}
