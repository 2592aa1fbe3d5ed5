/*
 * Holds the version string from a reply's jsonapi block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Jsonapi
    {
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
