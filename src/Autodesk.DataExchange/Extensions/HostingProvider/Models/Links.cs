/*
 * Links block reused by most models, where each member holds a single href. The links key maps to
 * another Links named Link, so nested links blocks deserialize to any depth. Absent keys stay
 * null.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Links
    {
        [JsonProperty("self")]
        public Self Self { get; set; }

        [JsonProperty("webView")]
        public WebView WebView { get; set; }

        [JsonProperty("related")]
        public Related Related { get; set; }

        [JsonProperty("links")]
        public Links Link { get; set; }

        [JsonProperty("next")]
        public Next Next { get; set; }

        [JsonProperty("prev")]
        public Prev Prev { get; set; }

        [JsonProperty("first")]
        public First First { get; set; }
    }
}
