/*
 * Carries only a links block, under the downloadFormats key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class DownloadFormats
    {
        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
