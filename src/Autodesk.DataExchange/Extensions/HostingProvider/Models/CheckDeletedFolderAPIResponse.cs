/*
 * Deserialization root whose single data object leads through attributes and extension to a list
 * of deletion entries.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class CheckDeletedFolderAPIResponse
    {
        [JsonProperty("jsonapi")]
        public Jsonapi Jsonapi { get; set; }

        [JsonProperty("data")]
        public CheckDeletedFolderAPIResponseData Data { get; set; }
    }
}
