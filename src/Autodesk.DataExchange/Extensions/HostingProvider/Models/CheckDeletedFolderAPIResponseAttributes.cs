/*
 * Holds the status string and the extension object of the data entry. Any absent key leaves its
 * property null.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class CheckDeletedFolderAPIResponseAttributes
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("extension")]
        public CheckDeletedFolderAPIResponseExtension Extension { get; set; }
    }
}
