/*
 * Maps the data object's type string and its attributes. Newtonsoft.Json fills only the keys that
 * are present.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class CheckDeletedFolderAPIResponseData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public CheckDeletedFolderAPIResponseAttributes Attributes { get; set; }
    }
}
