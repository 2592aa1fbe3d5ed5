/*
 * Binds a permission check response: the jsonapi header and one PermissionData object, without
 * links.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ProjectFolderPermissionAPIResponse
    {
        [JsonProperty("jsonapi")]
        public Jsonapi Jsonapi { get; set; }

        [JsonProperty("data")]
        public PermissionData Data { get; set; }
    }
}
