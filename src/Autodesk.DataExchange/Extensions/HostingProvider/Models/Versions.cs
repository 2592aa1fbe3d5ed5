/*
 * Carries only a links block, under the versions key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Versions
    {
        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
