/*
 * Holds only a links block of the shared Links type.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Contents
    {
        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
