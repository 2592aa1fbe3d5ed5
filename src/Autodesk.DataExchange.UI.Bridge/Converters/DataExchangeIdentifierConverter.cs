/*
 * Reads any IDataExchangeIdentifier JSON as the concrete DataExchangeIdentifier and writes values
 * with the serializer's default rules. Each method takes itself out of the serializer's converters
 * before the nested call, which would otherwise recurse into this converter, then adds itself
 * back.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.UI.Converters
{
    internal class DataExchangeIdentifierConverter : JsonConverter<IDataExchangeIdentifier>
    {
        public override IDataExchangeIdentifier ReadJson(JsonReader reader, Type objectType, IDataExchangeIdentifier existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Loading into a JObject reads the whole object first, so the reader has moved past it
            // before the concrete type is built.
            var jsonObject = JObject.Load(reader);

            // Remove the converter to avoid recursion
            serializer.Converters.Remove(this);

            // Create a new instance of DataExchangeIdentifier
            var dataExchangeIdentier = jsonObject.ToObject<DataExchangeIdentifier>(serializer);
            serializer.Converters.Add(this);

            return dataExchangeIdentier;
        }

        public override void WriteJson(JsonWriter writer, IDataExchangeIdentifier value, JsonSerializer serializer)
        {
            // Use the default serializer for serialization
            serializer.Converters.Remove(this);
            serializer.Serialize(writer, value);
            serializer.Converters.Add(this);
        }
    }
}
