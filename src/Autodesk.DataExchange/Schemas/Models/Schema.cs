/*
 * Plain classes mirroring schema-service JSON, with property names used as the JSON keys because
 * no attributes rename them. In SDK, Schema is the only one deserialized directly.
 */
using Newtonsoft.Json;
using System;

#region Schemas models

namespace Autodesk.DataExchange.Schemas.Models
{
    /// <summary>
    /// Top-level envelope holding the main resource plus an untyped included array.
    /// </summary>
    public class SchemaObject
    {
        public Data data { get; set; }
        public object[] included { get; set; }
    }

    public class Data
    {
        public string id { get; set; }
        public string type { get; set; }
        public Attributes attributes { get; set; }
        public Relationships relationships { get; set; }
        public Links links { get; set; }
    }

    public class Attributes
    {
        public Schema schema { get; set; }
        public string extensionStatus { get; set; }
        public DateTime lastModifiedTime { get; set; }
        public DateTime createTime { get; set; }
        public string extensionId { get; set; }
        public string version { get; set; }
    }

    public class Schema
    {
        /// <summary>
        /// SDK keys batch-downloaded schemas by this value, not by the identifier that was
        /// requested.
        /// </summary>
        public string typeid { get; set; }

        public string[] inherits { get; set; }

        public Constant[] constants { get; set; }

        public Property1[] properties { get; set; }
    }

    public class Constant
    {
        public string id { get; set; }
        /// <summary>
        /// Because these are object, Newtonsoft leaves JSON objects or arrays as JToken instances.
        /// </summary>
        public object value { get; set; }
        public object typedValue { get; set; }
        public string typeid { get; set; }
    }

    public class Typedvalue
    {
        public string typeid { get; set; }
    }

    public class Property1
    {
        public string id { get; set; }
        public string typeid { get; set; }
        public object value { get; set; }
        public Annotation annotation { get; set; }
    }

    /// <summary>
    /// Has no members, so any relationship data in the JSON is dropped when it is deserialized.
    /// </summary>
    public class Relationships
    {
    }

    public class Links
    {
        public string self { get; set; }
    }

    public class Annotation
    {
        public string description { get; set; }
        public string doc { get; set; }
    }
}

#endregion  // Schemas models
