/*
 * Extension block of the attributes: a type string plus the data object that carries the deletion
 * entries.
 */
using Autodesk.DataExchange.Extensions.HostingProvider.Models;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class CheckDeletedFolderAPIResponseExtension
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("data")]
        public CheckDeletedFolderAPIResponseExtensionData Data { get; set; }
    }
}
