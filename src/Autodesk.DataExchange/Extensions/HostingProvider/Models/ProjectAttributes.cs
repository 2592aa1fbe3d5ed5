/*
 * Binds project attributes from JSON: the name and an extension block carrying the projectType
 * string.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ProjectAttributes
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("extension")]
        public ProjectExtension Extension { get; set; }
    }
}
