/*
 * Binds the permissions array; the list stays null when the JSON has no such field.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class PermissionExtensionData
    {
        [JsonProperty("permissions")]
        public List<Permission> Permissions { get; set; }
    }
}
