/*
 * Describes the asset part of a fulfillment sync body as three JSON lists keyed insert, modify and
 * remove, each holding its own request type. A created asset carries a client-chosen customId, a
 * type and a component change set. A modified asset is named by id with its component changes, and
 * a removed asset by id with the relationships to drop along with it. All properties share the
 * same Json.NET settings: a null property is left out when the object is written, and an explicit
 * null in incoming JSON is rejected, while a missing key is accepted.
 */
namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Assets to insert, modify and remove in a fulfillment sync</summary>
    public class SyncAssetRequest
    {
        /// <summary>
        /// Leaving a list null omits its key from the written JSON, so a sync that only removes
        /// assets need not send empty insert or modify lists.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("insert", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncCreateAssetRequest> Insert { get; set; }

        [Newtonsoft.Json.JsonProperty("modify", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncUpdateAssetRequest> Modify { get; set; }

        [Newtonsoft.Json.JsonProperty("remove", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SyncRemoveAssetRequest> Remove { get; set; }
    }

    /// <summary>Asset to create; the client chooses its id</summary>
    public class SyncCreateAssetRequest
    {
        /// <summary>
        /// Serialized as customId rather than id, since the client names the new asset; modified
        /// and removed assets are named by id instead.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("customId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomId { get; set; }

        /// <summary>The asset's type, e.g. autodesk.design:assets.instance-1.0.0</summary>
        [Newtonsoft.Json.JsonProperty("type", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }

        [Newtonsoft.Json.JsonProperty("components", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ComponentsChangeSet Components { get; set; }
    }

    /// <summary>Asset to modify</summary>
    public class SyncUpdateAssetRequest
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("components", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ComponentsChangeSet Components { get; set; }
    }

    /// <summary>Asset to remove, with the relationships to remove along with it</summary>
    public class SyncRemoveAssetRequest
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Written under the removeRelationships key; a null list omits the key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("removeRelationships", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<RemoveRelationshipImplicitRequest> RemoveRelationships { get; set; }
    }
}
