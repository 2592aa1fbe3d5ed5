/*
 * Binds permission attributes from JSON, which carry only the extension block.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class PermissionAttributes
    {
        [JsonProperty("extension")]
        public PermissionExtension Extension { get; set; }
    }
}
