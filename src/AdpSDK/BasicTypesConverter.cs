/*
 * Converts JSON of unknown shape into plain .NET values and back. Read passes the reader to
 * ExtractValue, which switches on the current token and recurses through CreateDictionary and
 * CreateArray for nested objects and arrays. The result is nested Dictionary<string, object> and
 * object[] values holding bools, numbers, dates, strings and nulls. Each container method leaves
 * the reader on its closing token, which the caller's next Read steps past. Write serializes a
 * value by its runtime type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Autodesk.CalvoRia {
    class BasicTypesConverter : JsonConverter<object> {
        Dictionary<string, object> CreateDictionary(ref Utf8JsonReader reader) {
            var result = new Dictionary<string, object>();

            // Each pass reads a property name and then moves onto its value, ending at the
            // object's EndObject; a repeated name makes Add throw.
            while (reader.Read() && reader.TokenType != JsonTokenType.EndObject) {
                if (JsonTokenType.PropertyName != reader.TokenType) {
                    throw new  JsonException("JsonTokenType was not PropertyName");
                }
                
                var propertyName = reader.GetString();
                if (string.IsNullOrWhiteSpace(propertyName)) {
                    throw new  JsonException("Failed to get property name");
                }

                reader.Read();

                result.Add(propertyName, ExtractValue(ref reader));
            }

            return result;
        }

        object CreateArray(ref Utf8JsonReader reader) {
            var result = new List<object>();

            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray) {
                result.Add(ExtractValue(ref reader));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Numbers take the narrowest type that fits, so 5 becomes int, 3000000000 becomes long and
        /// 1.5 becomes double. Strings that parse as a DateTime come back as DateTime instead of
        /// string.
        /// </summary>
        public object ExtractValue(ref Utf8JsonReader reader) {
            return reader.TokenType switch {
                JsonTokenType.StartObject => CreateDictionary(ref reader),
                JsonTokenType.StartArray => CreateArray(ref reader),
                JsonTokenType.True => true,
                JsonTokenType.False => false,
                JsonTokenType.Number when reader.TryGetInt32(out int i32) => i32,
                JsonTokenType.Number when reader.TryGetInt64(out long i64) => i64,
                JsonTokenType.Number when reader.TryGetDouble(out double dbl) => dbl,
                JsonTokenType.Number => reader.GetDecimal(), // fallback if anything above not extracted
                JsonTokenType.String when reader.TryGetDateTime(out DateTime dtm) => dtm,
                JsonTokenType.String => reader.GetString(),
                _ => null
            };
        }

        public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) { 

            return ExtractValue(ref reader);
           
        }

        public override void Write(Utf8JsonWriter writer, object objectToWrite, JsonSerializerOptions options) {
            // Passing the runtime type instead of object makes the serializer use that type's own
            // contract.
            JsonSerializer.Serialize(writer, objectToWrite, objectToWrite.GetType(), options);
        }
    }
}
