using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;
using System;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Converter between ColorRGBA and Json
    /// </summary>
    internal class ColorRGBAConverter : Converter
    {
        /// <summary>
        /// ColorRGBA constructor
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider instance</param>
        public ColorRGBAConverter(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <summary>
        /// Convert into ColorRGBA.
        /// </summary>
        /// <param name="component">come from widget params "component"</param>
        public ColorRGBA Create(JObject component)
        {
            // All four channels sit under diffuse_color.Uint8 and are read as ushort. If that path
            // is missing, subtoken is null and indexing it throws.
            var subtoken = component.SelectToken("diffuse_color.Uint8");
            return new ColorRGBA()
            {
                Red = subtoken["red"].Value<ushort>(),
                Green = subtoken["green"].Value<ushort>(),
                Blue = subtoken["blue"].Value<ushort>(),
                Alpha = subtoken["alpha"].Value<ushort>(),
            };
        }

        /// <summary>
        /// Change ColorRGBA into JOject
        /// </summary>
        /// <param name="color">color from Design Exchange API</param>
        public JObject ToJObject(ColorRGBA color)
        {
            // Writes the same diffuse_color.Uint8 layout that Create reads, so a color
            // round-trips.
            return new JObject{
                    {"diffuse_color", new JObject {
                        {"Uint8", new JObject {
                            { "red", color.Red },
                            { "green", color.Green },
                            { "blue", color.Blue },
                            { "alpha", color.Alpha },
                        } }
                    } }
                };
        }
    }
}
