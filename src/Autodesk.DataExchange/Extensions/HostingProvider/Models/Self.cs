/*
 * Holds the href string found under a self key in a Links block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Self
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
