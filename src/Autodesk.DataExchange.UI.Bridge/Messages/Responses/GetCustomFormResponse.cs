using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Message containing a custom form.
/// </summary>
internal class GetCustomFormResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the GetCustomFormResponse class.
    /// </summary>
    /// <param name="originalRequest">The original request that triggered this response.</param>
    /// <param name="form">The custom form.</param>
    internal GetCustomFormResponse(IMessage originalRequest, ICustomForm form) : base(originalRequest)
    {
        // A null form is tolerated and leaves Form null. Otherwise the descriptor is built once at
        // construction, not when the message is read.
        this.Form = form?.BuildDescriptor();
    }

    /// <summary>
    /// The form descriptor.
    /// </summary>
    public IFormDescriptor? Form { get; private set; }
}
