/*
 * Reads any IDataExchange JSON as the concrete DataExchange model and writes values with the
 * serializer's default rules. Each method removes itself from the serializer's converters before
 * the nested call, so that call does not come back into this converter, then adds itself back in a
 * finally block.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.UI.Converters
{
    internal class DataExchangeConverter : JsonConverter<IDataExchange>
    {
        public override IDataExchange ReadJson(JsonReader reader, Type objectType, IDataExchange existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);

            // Remove the converter to avoid recursion
            serializer.Converters.Remove(this);
            // The finally block puts the converter back even if ToObject throws, so later
            // conversions on this serializer still use it.
            try
            {
                // Create a new instance of DataExchange
                return jsonObject.ToObject<Autodesk.DataExchange.Core.Models.DataExchange>(serializer);
            }
            finally
            {
                serializer.Converters.Add(this);
            }
        }

        public override void WriteJson(JsonWriter writer, IDataExchange value, JsonSerializer serializer)
        {
            // Use the default serializer for serialization
            serializer.Converters.Remove(this);
            try
            {
                serializer.Serialize(writer, value);
            }
            finally
            {
                serializer.Converters.Add(this);
            }
        }
    }
}
