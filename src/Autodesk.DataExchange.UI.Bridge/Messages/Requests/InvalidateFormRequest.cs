using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to return a descriptor for the form that needs to be invalidated.
/// The host responds with an InvalidateFormResponse.
/// </summary>
internal class InvalidateFormRequest : BaseRequest
{
    internal static string GetMessageType() => nameof(InvalidateFormRequest);
    /// <summary>
    /// Empty by default, so it is never null unless a caller assigns null.
    /// </summary>
    public string FormId { get; set; } = string.Empty;
}
