/*
 * Picks the concrete message class for an incoming JSON object by its messageType field and builds
 * it, for use by MessageSerializer.Deserialize. ReadJson loads the object into a JObject and
 * checks messageType. It then removes itself from the serializer, so converting to a class that
 * implements IMessage does not call it again. After that it tries the request table, then the host
 * event table. The first non-null result is returned, and a name found in neither table raises
 * JsonException. Writing through this converter throws.
 */
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages;

/// <summary>
/// A custom JSON converter for IMessage types to handle polymorphic deserialization.
/// This converter reads the messageType field and properly deserializes to the correct concrete type.
/// </summary>
internal class MessageConverter : JsonConverter<IMessage>
{
    /// <summary>
    /// Deserializes an IMessage from JSON by examining the messageType field.
    /// </summary>
    /// <param name="reader">The JSON reader.</param>
    /// <param name="objectType">The expected object type.</param>
    /// <param name="existingValue">The existing value being populated.</param>
    /// <param name="hasExistingValue">Whether there's an existing value.</param>
    /// <param name="serializer">The JSON serializer.</param>
    /// <returns>The deserialized IMessage instance.</returns>
    /// <exception cref="JsonException">Thrown when messageType is missing or unknown.</exception>
    public override IMessage? ReadJson(JsonReader reader, System.Type objectType, IMessage? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // Loading the whole object first lets messageType be found wherever it sits among the
        // properties, and the same JObject tree is later converted to the chosen class without
        // reading the stream again.
        JObject jsonObject = JObject.Load(reader);
        // The lookup uses the exact key messageType; an absent property or a JSON null gives null
        // here rather than an exception.
        string? messageType = jsonObject["messageType"]?.Value<string>();

        // Both null and an empty string are rejected, so the lookups below always receive a
        // non-empty name.
        if (string.IsNullOrEmpty(messageType))
        {
            throw new JsonException("'IMessage.messageType' is missing or empty.");
        }

        // Remove this converter from the serializer to prevent infinite recursion
        serializer.Converters.Remove(this);

        // Deserialize to the appropriate concrete type based on messageType
        IMessage? request = this.TryDeserializeRequest(jsonObject, serializer, messageType);
        if (request != null)
        {
            return request;
        }

        // Requests are tried first; no name in the request table also appears in the host event
        // table, so this order only matters if a name is ever added to both.
        var hostEvent = this.TryDeserializeHostEvent(jsonObject, serializer, messageType);
        if (hostEvent != null)
        {
            return hostEvent;
        }

        // Reached when neither table knows the name, for example messageType "Foo", where both
        // lookups return null; the name is put in the exception text.
        throw new JsonException($"Invalid message type: {messageType}");
    }

    /// <summary>
    /// MessageSerializer.Serialize builds its settings without this converter, so outgoing messages
    /// there are written by the default contract and are not routed through this method.
    /// </summary>
    public override void WriteJson(JsonWriter writer, IMessage? value, JsonSerializer serializer)
    {
        throw new NotSupportedException("Writing IMessage instances is not supported by this converter.");
    }

    /// <summary>
    /// Maps exact, case-sensitive names to request classes through ToObject with the caller's
    /// serializer, whose remaining converters and camelCase resolver still apply to nested values;
    /// null means no match, so ReadJson can try the host events next.
    /// </summary>
    private IMessage? TryDeserializeRequest(JObject jsonObject, JsonSerializer serializer, string messageType)
    {
        switch (messageType)
        {
            // ToObject runs the class's parameterless constructor, which sets the background
            // execution context before the JSON properties are populated.
            case "CancelOperationRequest":
                return jsonObject.ToObject<CancelOperationRequest>(serializer);

            // The label matches CheckConnectorUpdatesRequest.CheckConnectorUpdatesRequestStr,
            // which is nameof the class.
            case "CheckConnectorUpdatesRequest":
                return jsonObject.ToObject<CheckConnectorUpdatesRequest>(serializer);

            case "CreateExchangeRequest":
                return jsonObject.ToObject<CreateExchangeRequest>(serializer);

            case "DeleteExchangesRequest":
                return jsonObject.ToObject<DeleteExchangesRequest>(serializer);

            case "DestroyCustomFormRequest":
                return jsonObject.ToObject<DestroyCustomFormRequest>(serializer);

            case "GetAccessTokenRequest":
                return jsonObject.ToObject<GetAccessTokenRequest>(serializer);

            case "GetCustomFormRequest":
                return jsonObject.ToObject<GetCustomFormRequest>(serializer);

            case "GetCustomInputContentRequest":
                return jsonObject.ToObject<GetCustomInputContentRequest>(serializer);

            case "GetExchangeCategoriesRequest":
                return jsonObject.ToObject<GetExchangeCategoriesRequest>(serializer);

            case "GetExchangeLinkRequest":
                return jsonObject.ToObject<GetExchangeLinkRequest>(serializer);

            case "GetExchangeNameRequest":
                return jsonObject.ToObject<GetExchangeNameRequest>(serializer);

            case "GetExchangesRequest":
                return jsonObject.ToObject<GetExchangesRequest>(serializer);

            case "GetExchangeThumbnailUrlRequest":
                return jsonObject.ToObject<GetExchangeThumbnailUrlRequest>(serializer);

            case "GetLatestExchangeRequest":
                return jsonObject.ToObject<GetLatestExchangeRequest>(serializer);

            case "GetProgressStepsRequest":
                return jsonObject.ToObject<GetProgressStepsRequest>(serializer);

            case "HandleFormSubmissionRequest":
                return jsonObject.ToObject<HandleFormSubmissionRequest>(serializer);

            case "InvalidateFormRequest":
                return jsonObject.ToObject<InvalidateFormRequest>(serializer);

            case "LoadExchangeRequest":
                return jsonObject.ToObject<LoadExchangeRequest>(serializer);

            case "SelectElementsRequest":
                return jsonObject.ToObject<SelectElementsRequest>(serializer);

            case "SetExchangeVisibilityRequest":
                return jsonObject.ToObject<SetExchangeVisibilityRequest>(serializer);

            case "ShowLogFileRequest":
                return jsonObject.ToObject<ShowLogFileRequest>(serializer);

            case "SetUiWindowHandleRequest":
                return jsonObject.ToObject<SetUiWindowHandleRequest>(serializer);

            case "UnloadExchangesRequest":
                return jsonObject.ToObject<UnloadExchangesRequest>(serializer);

            case "UpdateExchangeRequest":
                return jsonObject.ToObject<UpdateExchangeRequest>(serializer);

            case "ValidateInputRequest":
                return jsonObject.ToObject<ValidateInputRequest>(serializer);

            case "ViewExchangeOnWebRequest":
                return jsonObject.ToObject<ViewExchangeOnWebRequest>(serializer);

            default:
                return null;
        }
    }

    /// <summary>
    /// Host event names carry no Request suffix and resolve to classes in the HostEvents namespace;
    /// null again signals an unknown name, which leads ReadJson to throw.
    /// </summary>
    private IMessage? TryDeserializeHostEvent(JObject jsonObject, JsonSerializer serializer, string messageType)
    {
        switch (messageType)
        {
            case "InvalidateCustomForm":
                return jsonObject.ToObject<HostEvents.InvalidateCustomForm>(serializer);

            case "MarkExchangesAsUpdated":
                return jsonObject.ToObject<HostEvents.MarkExchangesAsUpdated>(serializer);

            case "RefreshExchangeList":
                return jsonObject.ToObject<HostEvents.RefreshExchangeList>(serializer);

            case "SetDocumentName":
                return jsonObject.ToObject<HostEvents.SetDocumentName>(serializer);

            case "SetExchangeName":
                return jsonObject.ToObject<HostEvents.SetExchangeName>(serializer);

            case "SendNotification":
                return jsonObject.ToObject<HostEvents.SendNotification>(serializer);

            case "SetWindowState":
                return jsonObject.ToObject<HostEvents.SetWindowState>(serializer);

            case "UpdateProgressStep":
                return jsonObject.ToObject<HostEvents.UpdateProgressStep>(serializer);

            default:
                return null;
        }
    }

}
