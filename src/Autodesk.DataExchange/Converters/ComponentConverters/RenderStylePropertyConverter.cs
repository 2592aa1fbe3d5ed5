/*
 * Converts a render style's transparency between its JSON component form and RenderStyleProperty,
 * whose only value is a double stored under transparency.Float64.value. Create reads the same path
 * that ToJObject writes, so the two round-trip.
 */
using System;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Math;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    internal class RenderStylePropertyConverter : Converter
    {
            public RenderStylePropertyConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }
        
        public RenderStyleProperty Create(JObject component)
        {
            var transparencyValue = component.SelectToken("transparency"); 
            // SelectToken with a dotted path reads the nested value; for { transparency: {
            // Float64: { value: 0.25 } } } the result has Value 0.25.
            var transparency = new RenderStyleProperty()
            {
                Value = transparencyValue.SelectToken("Float64.value").Value<double>()
            };
            return transparency;
        }
        
        public JObject ToJObject(RenderStyleProperty renderStyle)
        {
            JObject jObject = new JObject()
            {
                { "transparency", new JObject() { { "Float64", new JObject() { { "value", renderStyle.Value } } }
                    }
                }
            };
            return jObject;
        }

    }
}
