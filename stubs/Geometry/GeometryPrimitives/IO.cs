// Stands in for Autodesk.GeometryPrimitives.IO (.JSON, .Design), the JSON reading and writing of primitive geometry
// in Autodesk's geometry libraries. The JSON here is the geometry's public properties written by Newtonsoft.Json;
// a curve inside a container carries its class name under "type" so that it can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.GeometryPrimitives.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.GeometryPrimitives.IO
{
    /// <summary>Thrown when geometry JSON cannot be read.</summary>
    public class JSONParseException : Exception
    {
        public JSONParseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>Reads and writes one geometry object as JSON.</summary>
    public class GeometryIO
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new CurveConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        /// <summary>Writes geometry with <see cref="Settings"/>; only used to serialize, and the settings never change, so it is shared.</summary>
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        internal GeometryIO(Geometry geometry)
        {
            Geometry = geometry ?? throw new ArgumentNullException(nameof(geometry));
        }

        internal Geometry Geometry { get; }

        /// <summary>The geometry as a JSON object (the SDK takes its text with ToString; it always passes false).</summary>
        public JObject ToJSON(bool indented)
        {
            return JObject.FromObject(Geometry, Serializer);
        }

        /// <summary>Fills the geometry from its JSON.</summary>
        public void Parse(string json)
        {
            try
            {
                JsonConvert.PopulateObject(json, Geometry, Settings);
            }
            catch (JsonException ex)
            {
                throw new JSONParseException($"Invalid {Geometry.GetType().Name} JSON: {ex.Message}", ex);
            }
        }

        private sealed class CurveConverter : JsonConverter
        {
            /// <summary>The concrete curve classes by class name (the name written under "type").</summary>
            private static readonly Dictionary<string, Type> CurveTypes = typeof(Curve).Assembly.GetTypes()
                .Where(t => typeof(Curve).IsAssignableFrom(t) && !t.IsAbstract)
                .GroupBy(t => t.Name)
                .ToDictionary(g => g.Key, g => g.First());

            public override bool CanConvert(Type objectType) => typeof(Curve).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var curve = JObject.FromObject(value);
                curve.AddFirst(new JProperty("type", value.GetType().Name));
                curve.WriteTo(writer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var curve = JObject.Load(reader);
                var typeName = (string)curve["type"];
                if (typeName == null || !CurveTypes.TryGetValue(typeName, out var type))
                {
                    throw new JsonSerializationException($"Unknown curve type '{typeName}'.");
                }
                curve.Remove("type");
                return curve.ToObject(type);
            }
        }
    }
}

namespace Autodesk.GeometryPrimitives.IO.JSON
{
    public static class ObjectFactory
    {
        /// <summary>The JSON reader/writer of a geometry object.</summary>
        public static GeometryIO ToIOObject(Geometry geometry) => new GeometryIO(geometry);
    }
}

namespace Autodesk.GeometryPrimitives.IO.Design
{
    /// <summary>A design point read from JSON.</summary>
    public class DesignPoint
    {
        public DesignPoint(string json)
        {
            JSON.ObjectFactory.ToIOObject(Data).Parse(json);
        }

        public Data.DX.DesignPoint Data { get; } = new Data.DX.DesignPoint();
    }

    /// <summary>A geometry container read from JSON.</summary>
    public class GeometryContainer
    {
        public GeometryContainer(string json)
        {
            JSON.ObjectFactory.ToIOObject(Data).Parse(json);
        }

        public Data.DX.GeometryContainer Data { get; } = new Data.DX.GeometryContainer();
    }

    /// <summary>A BRep read from JSON.</summary>
    public class BRep
    {
        public BRep(string json)
        {
            JSON.ObjectFactory.ToIOObject(Data).Parse(json);
        }

        public Data.DX.BRep Data { get; } = new Data.DX.BRep();
    }

    /// <summary>A mesh read from JSON.</summary>
    public class Mesh
    {
        public Mesh(string json)
        {
            JSON.ObjectFactory.ToIOObject(Data).Parse(json);
        }

        public Data.DX.Mesh Data { get; } = new Data.DX.Mesh();
    }
}
