/*
 * Warning entry of a meta block. Its keys are capitalized except meta, and Newtonsoft.Json falls
 * back to case-insensitive name matching, so other casings also bind. The object-typed fields keep
 * whatever value arrives, untyped, while HttpStatusCode is held as a string.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Warning
    {
        [JsonProperty("Id")]
        public object Id { get; set; }

        [JsonProperty("HttpStatusCode")]
        public string HttpStatusCode { get; set; }

        [JsonProperty("ErrorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("Detail")]
        public string Detail { get; set; }

        [JsonProperty("AboutLink")]
        public object AboutLink { get; set; }

        [JsonProperty("Source")]
        public object Source { get; set; }

        [JsonProperty("meta")]
        public object Meta { get; set; }
    }
}
