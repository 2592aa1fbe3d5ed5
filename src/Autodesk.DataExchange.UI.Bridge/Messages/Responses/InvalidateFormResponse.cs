using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Message containing a form descriptor that should be invalidated.
/// </summary>
internal class InvalidateFormResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the InvalidateFormResponse class.
    /// </summary>
    /// <param name="originalRequest">The original request that triggered this response.</param>
    /// <param name="form">The form descriptor that needs to be invalidated.</param>
    internal InvalidateFormResponse(IMessage originalRequest, ICustomForm form) : base(originalRequest)
    {
        // A null form throws NullReferenceException here, unlike GetCustomFormResponse. Form has a
        // public setter, so it can be replaced after construction.
        this.Form = form.BuildDescriptor();
    }

    /// <summary>
    /// The form descriptor.
    /// </summary>
    public IFormDescriptor Form { get; set; }
}
