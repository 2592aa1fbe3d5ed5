/*
 * Binds the attributes of a folder from JSON: its name, display name and an extension block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class FolderAttributes
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("extension")]
        public FolderExtension Extension { get; set; }
    }
}
