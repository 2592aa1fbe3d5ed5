/*
 * Root of the search reply: a data list of ExchangeSearchData, an included list of
 * ExchangeSearchIncluded, jsonapi version and links. Both lists stay null when their keys are
 * missing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchAPIResponse
    {
        [JsonProperty("jsonapi")]
        public Jsonapi Jsonapi { get; set; }

        [JsonProperty("data")]
        public IList<ExchangeSearchData> Data { get; set; }

        [JsonProperty("included")]
        public IList<ExchangeSearchIncluded> Included { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
