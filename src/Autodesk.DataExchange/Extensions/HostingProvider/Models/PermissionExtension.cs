/*
 * Binds the extension of permission attributes: type and version strings and data that holds the
 * list of permissions.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class PermissionExtension
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("data")]
        public PermissionExtensionData Data { get; set; }
    }
}
