/*
 * Converts JSON into plain .NET values when the target type is object: objects become string-keyed
 * dictionaries, arrays become object arrays, and scalars become bool, number, DateTime or string.
 * Read passes the current token to ExtractValue, which recurses through CreateDictionary and
 * CreateArray, each reading tokens up to its matching end token. Write defers to the serializer.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Autodesk.CalvoRia;

internal class BasicTypesConverter : JsonConverter<object>
{
  private Dictionary<string, object?> CreateDictionary(ref Utf8JsonReader reader)
  {
    Dictionary<string, object?> dict = new();
    bool done = false;

    while (!done && reader.Read())
    {
      if (reader.TokenType == JsonTokenType.EndObject)
      {
        done = true;
        continue;
      }

      if (reader.TokenType != JsonTokenType.PropertyName)
      {
        throw new JsonException("JsonTokenType was not PropertyName");
      }

      string? propertyName = reader.GetString();
      if (string.IsNullOrWhiteSpace(propertyName))
      {
        throw new JsonException("Failed to get property name");
      }

      // Moves from the property name to its value token; a repeated property name makes Add throw.
      reader.Read();
      dict.Add(propertyName, ExtractValue(ref reader));
    }

    return dict;
  }

  private object CreateArray(ref Utf8JsonReader reader)
  {
    var list = new List<object?>();
    bool done = false;
    while (!done && reader.Read())
    {
      if (reader.TokenType == JsonTokenType.EndArray)
      {
        done = true;
        continue;
      }
      var o = ExtractValue(ref reader);
      list.Add(o);
    }

    return list.ToArray();
  }

  public object? ExtractValue(ref Utf8JsonReader reader)
  {
    // Numbers take the first type that fits: 5 gives int, 5000000000 gives long, 1.5 gives double.
    // Strings that parse as dates become DateTime; other tokens, including null, give null.
    return reader.TokenType switch
    {
      JsonTokenType.StartObject => CreateDictionary(ref reader),
      JsonTokenType.StartArray => CreateArray(ref reader),
      JsonTokenType.True => true,
      JsonTokenType.False => false,
      JsonTokenType.Number =>
          reader.TryGetInt32(out int i) ? i
          : reader.TryGetInt64(out long l) ? l
          : reader.TryGetDouble(out double d) ? d
          : reader.GetDecimal(),
      JsonTokenType.String =>
          reader.TryGetDateTime(out DateTime datetime) ? datetime
          : reader.GetString(),
      _ => null,
    };
  }

  public override object? Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options) => ExtractValue(ref reader);

  public override void Write(
      Utf8JsonWriter writer,
      object objectToWrite,
      JsonSerializerOptions options)
  {
    // Passing the runtime type makes the serializer write the value's actual members rather than
    // treat it as a bare object.
    JsonSerializer.Serialize(writer, objectToWrite, objectToWrite.GetType(), options);
  }
}
