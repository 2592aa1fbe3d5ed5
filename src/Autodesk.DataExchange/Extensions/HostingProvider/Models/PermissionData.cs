/*
 * Binds the data of a permission response: a type string and attributes holding the extension.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class PermissionData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public PermissionAttributes Attributes { get; set; }
    }
}
