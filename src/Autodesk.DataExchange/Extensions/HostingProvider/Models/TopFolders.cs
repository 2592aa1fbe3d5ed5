/*
 * Binds a relationship that carries only links, with no data reference.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class TopFolders
    {
        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
