/*
 * Maps a component's object info between JSON and a Component object. Create reads sourceId, name
 * and revision from the objectInfo.String object, and ToJObject writes them back into the same
 * nested shape, so output from one can be read by the other.
 */
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;
using System;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Converter between component and Json
    /// </summary>
    internal class ComponentConverter : Converter
    {
        /// <summary>
        /// Component constructor
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider instance</param>
        public ComponentConverter(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <summary>
        /// Convert into Component.
        /// </summary>
        /// <param name="component">come from widget params "component"</param>
        public Component Create(JObject component)
        {
            var segment = component["objectInfo"]?["String"];
            // Only the objectInfo.String object is checked here. The null-conditional above also
            // gives null when objectInfo itself is absent, and both cases end in the
            // ArgumentException below.
            if (segment is not null)
            {
                return new Component()
                {
                    SourceId = (string)segment["sourceId"],
                    Name = (string)segment["name"],
                    Revision = (string)segment["revision"]
                };
            }
            throw new ArgumentException("Missing required fields in the inputs");
        }

        /// <summary>
        /// Change Component into JObject.
        /// </summary>
        /// <param name="component">Component</param>
        public JObject ToJObject(Component component)
        {
            // Null properties are written as empty strings. A Component with Name null produces
            // "name": "", and reading that back gives "" rather than null.
            return new JObject
            {
                { "objectInfo", new JObject {
                    { "String", new JObject {
                        { "sourceId", ((component.SourceId ?? string.Empty) == "") ? string.Empty : component.SourceId },
                        { "name", ((component.Name ??  string.Empty) == "") ? string.Empty : component.Name},
                        { "revision", ((component.Revision ?? string.Empty) == "")  ? string.Empty : component.Revision}
                    } }
                }}
            };
        }
    }
}
