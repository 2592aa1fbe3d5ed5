/*
 * Describes one schema to request in a batch-get call, serialized under the JSON names shown.
 * Value equality lets a HashSet drop duplicate requests.
 */
using System;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Schemas.Models
{
    public class BatchGetSchemaPayload
    {
        [JsonProperty("qualifier")]
        public string Qualifier { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("semanticVersion")]
        public string SemanticVersion { get; set; }

        [JsonProperty("schemaType")]
        public string SchemaType { get; set; }


        /// <summary>
        /// Compares all four fields ordinally, so two instances whose fields are all null are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is BatchGetSchemaPayload item)
            {
                return string.Equals(Qualifier, item.Qualifier) &&
                       string.Equals(Name, item.Name) &&
                       string.Equals(SemanticVersion, item.SemanticVersion) &&
                       string.Equals(SchemaType, item.SchemaType);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields that Equals compares, so equal payloads get equal
            // hashes. Null fields are allowed.
            return (Qualifier, Name, SemanticVersion, SchemaType).GetHashCode();
        }
    }
}
