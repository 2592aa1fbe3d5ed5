/*
 * Holds the href string found under a first key in a Links block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class First
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
