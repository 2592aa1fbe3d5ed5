namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Request to create binaries and get their upload urls</summary>
    public class BinaryUploadRequest
    {
        /// <summary>
        /// A null Binaries is left out of the JSON rather than sent as null. These types have no
        /// extension-data dictionary, so response fields they do not declare are not kept.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("binaries", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BinaryUploadRequestItem> Binaries { get; set; }
    }

    /// <summary>One binary to create</summary>
    public class BinaryUploadRequestItem
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("revisionId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; }

        /// <summary>Number of parts the binary is uploaded in</summary>
        [Newtonsoft.Json.JsonProperty("parts", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Parts { get; set; }

        /// <summary>
        /// A bool is never null, so the Ignore setting never applies and false is always written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("includeUploadUrl", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IncludeUploadUrl { get; set; }

        /// <summary>
        /// Written as the member name rather than a number, and an unset Type still goes out as the
        /// enum's zero value, since enums are never null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BinaryUploadRequestItemType Type { get; set; }
    }

    /// <summary>Binaries created, with their upload urls</summary>
    public class BinaryUploadResponse
    {
        /// <summary>
        /// DisallowNull lets "binaries" be absent, but an explicit null in the response makes
        /// deserialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("binaries", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BinaryUploadResponseItem> Binaries { get; set; }
    }

    /// <summary>One binary created</summary>
    public class BinaryUploadResponseItem
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("revisionId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; }

        /// <summary>Pre-signed urls to PUT the parts to</summary>
        [Newtonsoft.Json.JsonProperty("uploadUrls", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> UploadUrls { get; set; }
    }

    /// <summary>Request to mark uploaded binaries as complete</summary>
    public class BinaryUploadFinishRequest
    {
        [Newtonsoft.Json.JsonProperty("binaries", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BinaryUploadFinishRequestItem> Binaries { get; set; }
    }

    /// <summary>One uploaded binary</summary>
    public class BinaryUploadFinishRequestItem
    {
        /// <summary>
        /// A null Id or RevisionId is omitted from the item rather than written as null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("revisionId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RevisionId { get; set; }
    }
}
