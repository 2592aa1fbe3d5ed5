/*
 * Binds the create and upload flags; a field missing from the JSON leaves its flag false.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class PermissionDetails
    {
        [JsonProperty("create")]
        public bool Create { get; set; }

        [JsonProperty("upload")]
        public bool Upload { get; set; }
    }
}
