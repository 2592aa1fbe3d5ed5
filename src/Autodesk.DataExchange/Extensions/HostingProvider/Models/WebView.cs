/*
 * Holds the href string found under a webView key in a Links block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class WebView
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
