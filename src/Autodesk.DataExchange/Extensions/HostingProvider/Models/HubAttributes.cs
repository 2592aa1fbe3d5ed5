/*
 * Hub attributes: a name, a region string and an extension whose data is again a HubData, allowing
 * nested reads.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class HubAttributes
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("extension")]
        public HubExtension Extension { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }
    }
}
