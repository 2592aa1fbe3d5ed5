/*
 * Binds a JSON API response listing folder entries, with jsonapi header and links;
 * TopFolderAPIResponse reuses this shape unchanged.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ProjectFolderAPIResponse
    {
        [JsonProperty("jsonapi")]
        public Jsonapi Jsonapi { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("data")]
        public List<FolderData> Data { get; set; }
    }
}
