/*
 * Models exchange metadata: an item with a type, id and attributes, plus an Included list whose
 * entries link to resources and thumbnails through nested relationship types. The attributes hold
 * names, times, users, flags, a free-form Extension map, the project path and a version number,
 * and ThumbnailsImage is an untyped slot for the downloaded thumbnail.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Core.Models
{
    public class ExchangeMetaData
    {

        /// <summary>
        /// The Exchange Data
        /// </summary>
        public ExchangeItemMetaData Data { get; set; }

        /// <summary>
        /// The Included list
        /// </summary>
        public List<Included> Included { get; set; }

        /// <summary>
        /// Holds the image of the download thumbnail
        /// </summary>
        public object ThumbnailsImage { get; set; }
    }

    public class Included
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The Exchange attributes
        /// </summary>
        public ExchangeItemAttributes Attributes { get; set; }


        /// <summary>
        /// This is internal, but Newtonsoft.Json still fills it because of the JsonProperty
        /// attribute.
        /// </summary>
        [JsonProperty("relationships")]
        internal MetaDataRelationships Relationships { get; set; }

    }

    class MetaDataRelationships
    {
        [JsonProperty("resources")]
        public Resources Resources { get; set; }

        [JsonProperty("thumbnails")]
        public Thumbnails Thumbnails { get; set; }
    }


    class Thumbnails
    {
        /// <summary>
        /// Reuses the Data type from the folder request model, so it also has type, attributes and
        /// relationships fields.
        /// </summary>
        [JsonProperty("data")]
        public Data Data { get; set; }

        [JsonProperty("meta")]
        internal Meta Meta { get; set; }
    }

    class Meta
    {
        [JsonProperty("link")]
        internal Link Link { get; set; }
    }

    /// <summary>
    /// The href nested under a thumbnail's meta block.
    /// </summary>
    class Link
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }

    public class ExchangeItemMetaData
    {

        /// <summary>
        /// Properties without JsonProperty bind by name, and Newtonsoft.Json matches names
        /// case-insensitively when reading, so "type" fills Type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Exchange ID of the exchange
        /// </summary>
        public string Id { get; set; }


        /// <summary>
        /// The Exchange attributes
        /// </summary>
        public ExchangeItemAttributes Attributes { get; set; }
    }

    public class ExchangeItemAttributes
    {

        public string DisplayName { get; set; }

        public DateTime CreateTime { get; set; }

        public string CreateUserName { get; set; }

        public DateTime LastModifiedTime { get; set; }

        public string LastModifiedUserId { get; set; }

        public string LastModifiedUserName { get; set; }

        public bool Hidden { get; set; }

        public bool Reserved { get; set; }

        public Dictionary<string, object> Extension { get; set; }

        public string PathInProject { get; set; }

        public int VersionNumber { get; set; }

        public ExchangeItemAttributes()
        {
            // Starts empty rather than null, so readers need no null check unless the property is
            // reassigned.
            Extension = new Dictionary<string, object>();
        }

    }
}
