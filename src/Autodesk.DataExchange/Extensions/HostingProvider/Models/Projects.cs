/*
 * Carries only a links block, under the projects key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Projects
    {
        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
