/*
 * Attribute set shared by ExchangeSearchData and ExchangeSearchIncluded, covering names, user and
 * time stamps, version, reservation and storage details. Value-type fields are never null. An
 * absent key leaves 0, false or DateTime.MinValue, and those defaults cannot be told apart from
 * real values.
 */
using Newtonsoft.Json;
using System;

namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class ExchangeSearchAttributes
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// DateTime is not nullable, so a JSON null here makes Newtonsoft.Json throw, while a
        /// missing key leaves DateTime.MinValue. The other three DateTime fields behave the same
        /// way.
        /// </summary>
        [JsonProperty("createTime")]
        public DateTime CreateTime { get; set; }

        [JsonProperty("createUserId")]
        public string CreateUserId { get; set; }

        [JsonProperty("createUserName")]
        public string CreateUserName { get; set; }

        [JsonProperty("lastModifiedTime")]
        public DateTime LastModifiedTime { get; set; }

        [JsonProperty("lastModifiedUserId")]
        public string LastModifiedUserId { get; set; }

        [JsonProperty("lastModifiedUserName")]
        public string LastModifiedUserName { get; set; }

        [JsonProperty("versionNumber")]
        public int VersionNumber { get; set; }

        [JsonProperty("fileType")]
        public string FileType { get; set; }

        [JsonProperty("extension")]
        public ExchangeSearchExtension Extension { get; set; }

        [JsonProperty("hidden")]
        public bool Hidden { get; set; }

        [JsonProperty("reserved")]
        public bool Reserved { get; set; }

        [JsonProperty("reservedTime")]
        public DateTime ReservedTime { get; set; }

        [JsonProperty("reservedUserId")]
        public string ReservedUserId { get; set; }

        [JsonProperty("reservedUserName")]
        public string ReservedUserName { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        /// <summary>
        /// This is an int, so a JSON value above 2,147,483,647 cannot be converted and fails
        /// deserialization. ObjectCount and VersionNumber follow the same rule.
        /// </summary>
        [JsonProperty("storageSize")]
        public int StorageSize { get; set; }

        [JsonProperty("lastModifiedTimeRollup")]
        public DateTime LastModifiedTimeRollup { get; set; }

        [JsonProperty("objectCount")]
        public int ObjectCount { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }
    }
}
