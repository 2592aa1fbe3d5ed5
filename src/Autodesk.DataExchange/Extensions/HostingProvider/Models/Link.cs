/*
 * Holds one href string, used by Meta under its link key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Link
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
