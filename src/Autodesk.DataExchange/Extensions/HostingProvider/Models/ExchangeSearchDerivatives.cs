/*
 * Relationship block that pairs one ExchangeSearchData object with a meta block of warnings and a
 * link.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchDerivatives
    {
        [JsonProperty("data")]
        public ExchangeSearchData Data { get; set; }

        [JsonProperty("meta")]
        public Meta Meta { get; set; }
    }
}
