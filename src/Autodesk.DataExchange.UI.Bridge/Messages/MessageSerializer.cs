using Autodesk.DataExchange.Resources;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Text;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages;

/// <summary>
/// Handles the serialization and deserialization of messages.
/// The serialized data format looks like:
/// [0..7]: header [DXUIMESG]
/// [8..11]: jsonLength (n)
/// [12..15]: binaryPayloadLength (m)
/// [16..(15+n)]: json (UTF8-encoded)
/// [(16+n)..(16+n+m-1)]: binaryPayload (byte[])
/// </summary>
internal class MessageSerializer : IMessageSerializer
{
    /// <summary>
    /// Deserializes a data buffer into a message bundle.
    /// The data must to have this format:
    /// [0..7]: header [DXUIMESG]
    /// [8..11]: jsonLength (n)
    /// [12..15]: binaryPayloadLength (m)
    /// [16..(15+n)]: json (UTF8-encoded)
    /// [(16+n)..(16+n+m-1)]: binaryPayload (byte[])
    /// </summary>
    /// <param name="data">The data buffer to deserialize.</param>
    /// <returns>The deserialized message wrapped by a MessageBundle.</returns>
    public MessageBundle Deserialize(byte[] data)
    {
        // 16 bytes is the fixed header: 8 for the magic, 4 for the JSON length, 4 for the payload
        // length.
        if (data.Length < 16)
        {
            throw new ArgumentException($"Invalid 'data' size: {data.Length} bytes");
        }

        var header = Encoding.ASCII.GetBytes("DXUIMESG");
        for (var i = 0; i < header.Length; i++)
        {
            if (data[i] != header[i])
            {
                throw new ArgumentException($"Invalid 'data' header: {data.Length} bytes");
            }
        }

        // BitConverter uses host byte order, so writer and reader must share it. Serialize writes
        // these as int, and they are read back as the same 4 bytes.
        uint jsonByteLength = BitConverter.ToUInt32(data, 8);
        uint binaryPayloadByteLength = BitConverter.ToUInt32(data, 12);

        // For a uint, "<= 0" means exactly 0, so every message needs some JSON. A 16-byte buffer
        // therefore always fails here.
        if (jsonByteLength <= 0 || jsonByteLength > (data.Length - 16))
        {
            throw new ArgumentException($"Invalid JSON payload size: {jsonByteLength} bytes");
        }

        // Casting to long keeps the subtraction from wrapping. Example: a 26-byte buffer with n =
        // 8 allows m up to 2. Bytes beyond 16+n+m are ignored.
        if (binaryPayloadByteLength > (data.Length - 16 - (long)jsonByteLength))
        {
            throw new ArgumentException($"Invalid binary payload size: {binaryPayloadByteLength} bytes");
        }

        var jsonByteArray = new byte[jsonByteLength];
        Array.Copy(data, 16, jsonByteArray, 0, jsonByteLength);

        byte[] binaryPayload = null;
        if (binaryPayloadByteLength > 0)
        {
            binaryPayload = new byte[binaryPayloadByteLength];
            Array.Copy(data, 16 + jsonByteLength, binaryPayload, 0, binaryPayloadByteLength);
        }

        // Unlike Serialize, these settings register MessageConverter, which picks the concrete
        // IMessage type from messageType.
        var serializerSettings = new JsonSerializerSettings()
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters =
            {
                new InputDescriptorConverter(),
                new DataExchangeConverter(),
                new DataExchangeIdentifierConverter(),
                new MessageConverter()
            }
        };

        var jsonString = Encoding.UTF8.GetString(jsonByteArray);
        var message = JsonConvert.DeserializeObject<IMessage>(jsonString, serializerSettings);
        return new MessageBundle(message, binaryPayload);
    }

    /// <summary>
    /// Serializes a message bundle into a buffer with this format:
    /// [0..7]: header [DXUIMESG]
    /// [8..11]: jsonLength (n)
    /// [12..15]: binaryPayloadLength (m)
    /// [16..(15+n)]: json (UTF8-encoded)
    /// [(16+n)..(16+n+m-1)]: binaryPayload (byte[])
    /// </summary>
    /// <param name="bundle">The message bundle to serialize</param>
    /// <returns>A buffer as described above</returns>
    public byte[] Serialize(MessageBundle bundle)
    {
        // No converters are registered here, so messages are written by their runtime type.
        var serializerSettings = new JsonSerializerSettings()
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new CamelCasePropertyNamesContractResolver{NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false, OverrideSpecifiedNames = true }},
        };

        var jsonString = JsonConvert.SerializeObject(bundle.Message, serializerSettings);
        var jsonByteArray = Encoding.UTF8.GetBytes(jsonString);

        int jsonByteLength = jsonByteArray.Length;
        int binaryPayloadByteLength = bundle.BinaryPayload?.Length ?? 0;

        // Example: 100 JSON bytes and a 20-byte payload give 136 bytes.
        var data = new byte[16 + jsonByteLength + binaryPayloadByteLength];

        // Write header
        byte[] headerBytes = Encoding.ASCII.GetBytes("DXUIMESG");
        Array.Copy(headerBytes, 0, data, 0, headerBytes.Length);

        // Write lengths
        byte[] lengthBytes = BitConverter.GetBytes(jsonByteLength);
        Array.Copy(lengthBytes, 0, data, 8, lengthBytes.Length);

        lengthBytes = BitConverter.GetBytes(binaryPayloadByteLength);
        Array.Copy(lengthBytes, 0, data, 12, lengthBytes.Length);

        // Write json payload
        Array.Copy(jsonByteArray, 0, data, 16, jsonByteLength);

        // Write binary payload
        if (bundle.BinaryPayload != null && binaryPayloadByteLength > 0)
        {
            Array.Copy(bundle.BinaryPayload, 0, data, 16 + jsonByteLength, binaryPayloadByteLength);
        }

        return data;
    }
}
