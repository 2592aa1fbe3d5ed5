/*
 * Extension of hub attributes with type, version, schema href and a nested HubData, read
 * recursively to the JSON's depth.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class HubExtension
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("schema")]
        public Schema Schema { get; set; }

        [JsonProperty("data")]
        public HubData Data { get; set; }
    }
}
