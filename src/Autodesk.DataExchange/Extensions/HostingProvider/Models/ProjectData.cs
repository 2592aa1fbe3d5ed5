/*
 * Binds one project entry: type and id, attributes with name and extension, links and
 * relationships; it serves both project lists and single-project responses.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ProjectData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("attributes")]
        public ProjectAttributes Attributes { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("relationships")]
        public Relationships Relationships { get; set; }
    }
}
