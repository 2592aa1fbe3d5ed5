using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Message containing the form descriptor of the form associated with the input and value validated.
/// </summary>
internal class ValidateInputResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the ValidateInputRepsonse class.
    /// </summary>
    /// <param name="originalRequest">The original reqeust.</param>
    /// <param name="form">The form descriptor of the form associated with the input and value validated.</param>
    internal ValidateInputResponse(IMessage originalRequest, ICustomForm form) : base(originalRequest)
    {
        // A null form throws NullReferenceException here. Form has a public setter, so the
        // descriptor can be replaced after construction.
        this.Form = form.BuildDescriptor();
    }

    /// <summary>
    /// The form descriptor.
    /// </summary>
    public IFormDescriptor Form { get; set; }
}
