/*
 * Binds a JSON object whose only mapped field is the region string.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class RegionAPIResponse
    {
        [JsonProperty("region")]
        public string Region { get; set; }
    }
}
