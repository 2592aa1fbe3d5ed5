/*
 * Nested types mirror a JSON:API body: a jsonapi block with a version, and a data block whose
 * attributes carry an extension type and version and whose relationships list resources as type
 * and id pairs. The JSON names come from the JsonProperty attributes, not from the C# names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Core.Models
{
    class CheckFolderRequest
    {
        [JsonProperty("jsonapi")]
        internal Jsonapi Jsonapi { get; set; }

        /// <summary>
        /// Newtonsoft.Json reads and writes non-public properties only when they carry
        /// JsonProperty, as these internal ones do.
        /// </summary>
        [JsonProperty("data")]
        internal Data Data { get; set; }
    }

    class Attributes
    {
        [JsonProperty("extension")]
        internal Extension Extension { get; set; }
    }

    class Data
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        internal Attributes Attributes { get; set; }

        [JsonProperty("relationships")]
        internal Relationships Relationships { get; set; }
    }

    class Extension
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    class Jsonapi
    {
        [JsonProperty("version")]
        public string Version { get; set; }
    }

    class Relationships
    {
        [JsonProperty("resources")]
        public Resources Resources { get; set; }
    }

    class Resources
    {
        [JsonProperty("data")]
        public List<Datum> Data { get; set; }
    }

    class Datum
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
