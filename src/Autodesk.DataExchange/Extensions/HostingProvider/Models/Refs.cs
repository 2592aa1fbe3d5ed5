/*
 * Carries only a links block, under the refs key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Refs
    {
        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
