/*
 * One search node: state strings, identity, attributes, links and relationships, plus file-level
 * fields such as storage URN and type. The same class is reused as the data object inside
 * relationship blocks and inside ExchangeSearchExtension. A single JSON node may therefore fill
 * only a few of these properties and leave the rest null or empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchData
    {
        [JsonProperty("processState")]
        public string ProcessState { get; set; }

        [JsonProperty("extractionState")]
        public string ExtractionState { get; set; }

        [JsonProperty("splittingState")]
        public string SplittingState { get; set; }

        [JsonProperty("conformingStatus")]
        public string ConformingStatus { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Attributes can hold an Extension whose Data is again an ExchangeSearchData, so nested
        /// payloads are read recursively to whatever depth the JSON has.
        /// </summary>
        [JsonProperty("attributes")]
        public ExchangeSearchAttributes Attributes { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        [JsonProperty("relationships")]
        public ExchangeSearchRelationships Relationships { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        [JsonProperty("revisionDisplayLabel")]
        public string RevisionDisplayLabel { get; set; }

        [JsonProperty("sourceFileName")]
        public string SourceFileName { get; set; }

        [JsonProperty("originalName")]
        public string OriginalName { get; set; }

        [JsonProperty("reviewState")]
        public string ReviewState { get; set; }

        /// <summary>
        /// These string lists are null when their key is absent and empty for [].
        /// </summary>
        [JsonProperty("visibleTypes")]
        public List<string> VisibleTypes { get; set; }

        [JsonProperty("actions")]
        public List<string> Actions { get; set; }

        [JsonProperty("allowedTypes")]
        public List<string> AllowedTypes { get; set; }

        /// <summary>
        /// NamingStandardIds and TempUrn are typed object and are not converted. Primitive JSON
        /// values arrive as CLR primitives such as string or long, and objects or arrays arrive as
        /// JObject or JArray.
        /// </summary>
        [JsonProperty("namingStandardIds")]
        public List<object> NamingStandardIds { get; set; }

        [JsonProperty("tempUrn")]
        public object TempUrn { get; set; }

        [JsonProperty("storageUrn")]
        public string StorageUrn { get; set; }

        [JsonProperty("storageType")]
        public string StorageType { get; set; }
    }
}
