/*
 * The class is named Related rather than RelatedLink and holds the href found under a related key.
 */
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Related
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
