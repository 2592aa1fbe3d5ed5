using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to validate the value provided for an InputDescriptor in a CustomForm.
/// This message is sent every time the value of an InputDescriptor changes to allow the app to set custom validation according
/// to custom rules.
/// </summary>
internal class ValidateInputRequest : BaseRequest
{
    /// <summary>
    /// The Id for the form.
    /// </summary>
    public string FormId { get; set; } = string.Empty;

    /// <summary>
    /// The descriptor whose value to validate.
    /// </summary>
    public IInputDescriptor Descriptor { get; set; }
}
