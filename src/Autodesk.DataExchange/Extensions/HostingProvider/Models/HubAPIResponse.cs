/*
 * Root of the hub reply: a list of HubData entries with jsonapi version, links and meta. Data is
 * null if the data key is missing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class HubAPIResponse
    {
        [JsonProperty("jsonapi")]
        public Jsonapi Jsonapi { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("data")]
        public List<HubData> Data { get; set; }

        [JsonProperty("meta")]
        public Meta Meta { get; set; }
    }
}
