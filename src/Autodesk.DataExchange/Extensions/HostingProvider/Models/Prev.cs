/*
 * Holds the href string found under a prev key in a Links block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Prev
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
