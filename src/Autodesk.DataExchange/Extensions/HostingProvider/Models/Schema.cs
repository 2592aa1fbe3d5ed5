/*
 * Holds the href string of an extension's schema key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Schema
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
