/*
 * Wraps the deletion key as a list of Deletion entries. The list is null when the key is absent
 * and empty for [].
 */
using Autodesk.DataExchange.Extensions.HostingProvider.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class CheckDeletedFolderAPIResponseExtensionData
    {
        [JsonProperty("deletion")]
        public List<Deletion> Deletion { get; set; }
    }
}
