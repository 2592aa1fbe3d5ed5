/*
 * Describes the relationship part of a fulfillment sync body, shaped like the asset part: insert,
 * modify and remove lists, each left out of the written JSON when null. A relationship to create
 * names its type, its two ends and a component change set, and each end wraps the asset under an
 * asset key. A relationship to remove is named only by its from and to ends, which use a different
 * end type, and it carries no type or components. The modify entry type has no properties, so a
 * modify entry is written as an empty object.
 */
namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Relationships to insert, modify and remove in a fulfillment sync</summary>
    public class SyncRelationshipRequest
    {
        [Newtonsoft.Json.JsonProperty("insert", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncCreateRelationshipRequest> Insert { get; set; }

        [Newtonsoft.Json.JsonProperty("modify", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncUpdateRelationshipRequest> Modify { get; set; }

        [Newtonsoft.Json.JsonProperty("remove", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncRemoveRelationshipRequest> Remove { get; set; }
    }

    /// <summary>Relationship to create between two assets</summary>
    public class SyncCreateRelationshipRequest
    {
        /// <summary>The relationship's type, e.g. autodesk.design:relationship.reference-1.0.0</summary>
        [Newtonsoft.Json.JsonProperty("type", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }

        [Newtonsoft.Json.JsonProperty("from", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TypedRelation From { get; set; }

        [Newtonsoft.Json.JsonProperty("to", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TypedRelation To { get; set; }

        [Newtonsoft.Json.JsonProperty("components", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ComponentsChangeSet Components { get; set; }
    }

    /// <summary>Relationship to modify</summary>
    public class SyncUpdateRelationshipRequest
    {
    }

    /// <summary>Relationship to remove, given by its two ends</summary>
    public class SyncRemoveRelationshipRequest
    {
        /// <summary>
        /// Uses Relation rather than the TypedRelation of a create, so the ends of a remove are
        /// written in a different shape from those of an insert.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("from", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relation From { get; set; }

        [Newtonsoft.Json.JsonProperty("to", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Relation To { get; set; }
    }

    /// <summary>One end of a relationship to create</summary>
    public class TypedRelation
    {
        /// <summary>
        /// Written as an object under the asset key; a null Asset is omitted, which leaves an empty
        /// end object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("asset", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Entity Asset { get; set; }
    }
}
