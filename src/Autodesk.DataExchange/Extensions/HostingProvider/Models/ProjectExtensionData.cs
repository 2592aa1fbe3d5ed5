/*
 * Binds the extension data of a project, holding only its projectType string.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ProjectExtensionData
    {
        [JsonProperty("projectType")]
        public string ProjectType { get; set; }
    }
}
