/*
 * JSON shape holding a "deletion" list whose entries each carry a type, an id and a deleted flag,
 * bound by their Newtonsoft.Json property names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Core.Models
{
    class CheckDeletedFolders
    {
        [JsonProperty("deletion")]
        public List<Deletion> Deletion { get; set; }
    }

    class Deletion
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }
}
