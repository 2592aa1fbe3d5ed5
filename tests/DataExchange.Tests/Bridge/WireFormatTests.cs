/*
 * Checks the MessageSerializer frame: the ASCII header DXUIMESG, two 32-bit lengths for the JSON
 * and the binary payload, then camel-case JSON followed by the payload bytes. Deserialising picks
 * the concrete message class from messageType and rejects frames whose header or message type it
 * does not know.
 */
using System;
using System.Linq;
using System.Text;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages;
using Autodesk.DataExchange.UI.Messages.Requests;
using Newtonsoft.Json;
using Xunit;

namespace DataExchange.Tests.Bridge
{
    public class WireFormatTests
    {
        [Fact]
        public void RequestCrossesTheDxuimesgFrameAsCamelCaseJsonAndComesBackAsItsMessageType()
        {
            var request = new LoadExchangeRequest
            {
                MessageId = "m-1",
                MessageType = nameof(LoadExchangeRequest),
                Identifier = new DataExchangeIdentifier { ExchangeId = "ex-1", CollectionId = "col-1", HubId = "hub-1" }
            };
            var serializer = new MessageSerializer();

            var data = serializer.Serialize(new MessageBundle(request, new byte[] { 7, 8, 9 }));

            Assert.Equal("DXUIMESG", Encoding.ASCII.GetString(data, 0, 8));
            // Bytes 8 to 11 hold the JSON length and bytes 12 to 15 the payload length, both read
            // by BitConverter in machine byte order.
            var jsonLength = (int)BitConverter.ToUInt32(data, 8);
            Assert.Equal(3u, BitConverter.ToUInt32(data, 12));
            // Example: with a 3-byte payload the frame is 16 header bytes, then the JSON, then 3
            // bytes.
            Assert.Equal(16 + jsonLength + 3, data.Length);
            var json = Encoding.UTF8.GetString(data, 16, jsonLength);
            Assert.Contains("\"messageType\": \"LoadExchangeRequest\"", json);
            Assert.Contains("\"exchangeId\": \"ex-1\"", json);
            // No "null" appears, so properties that are null are left out of the JSON.
            Assert.DoesNotContain("null", json);

            var bundle = serializer.Deserialize(data);
            // The messageType string decides which class comes back.
            var back = Assert.IsType<LoadExchangeRequest>(bundle.Message);
            Assert.Equal("m-1", back.MessageId);
            Assert.Equal("col-1", back.Identifier.CollectionId);
            Assert.Equal(new byte[] { 7, 8, 9 }, bundle.BinaryPayload);
        }

        [Fact]
        public void FramesWithAnotherHeaderOrAnUnknownMessageTypeAreRejected()
        {
            var serializer = new MessageSerializer();
            // MessageType is set to a name with no matching class, even though the object is a
            // GetExchangeNameRequest.
            var data = serializer.Serialize(new MessageBundle(new GetExchangeNameRequest { MessageType = "NoSuchRequest" }));

            // An unknown message type fails while the JSON is read, with a JsonException.
            Assert.ThrowsAny<JsonException>(() => serializer.Deserialize(data));
            data[0] = (byte)'X';
            // Changing the first header byte makes the frame fail with ArgumentException instead.
            Assert.Throws<ArgumentException>(() => serializer.Deserialize(data));
        }
    }
}
