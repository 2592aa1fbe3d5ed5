/*
 * Holds the href string found under a next key in a Links block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Next
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
