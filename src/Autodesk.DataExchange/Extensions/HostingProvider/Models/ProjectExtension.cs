/*
 * Binds the extension block of project attributes: type and version strings, a schema reference,
 * and data holding the projectType string.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ProjectExtension
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("schema")]
        public Schema Schema { get; set; }

        [JsonProperty("data")]
        public ProjectExtensionData Data { get; set; }
    }
}
