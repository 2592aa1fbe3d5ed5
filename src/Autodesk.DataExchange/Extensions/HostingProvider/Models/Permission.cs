/*
 * Binds one permission entry from JSON: type and id strings and details holding create and upload
 * flags.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Permission
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("details")]
        public PermissionDetails Details { get; set; }
    }
}
