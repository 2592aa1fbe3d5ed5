/*
 * Meta block with a list of Warning entries and one link. Absent keys leave them null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class Meta
    {
        [JsonProperty("warnings")]
        public List<Warning> Warnings { get; set; }

        [JsonProperty("link")]
        public Link Link { get; set; }
    }
}
