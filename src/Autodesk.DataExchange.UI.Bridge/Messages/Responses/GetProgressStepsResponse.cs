using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Response containing expected progress step events.
/// </summary>
internal class GetProgressStepsResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the GetProgressStepsResponse class.
    /// </summary>
    /// <param name="originalRequest">Original request associated with this response.</param>
    /// <param name="steps">List of expected progress step events.</param>
    internal GetProgressStepsResponse(IMessage? originalRequest, IEnumerable<IProgressStep> steps) : base(originalRequest)
    {
        // The sequence is stored by reference, not copied, so a lazy query is re-evaluated on
        // every enumeration.
        this.Steps = steps;
        // The value comes from nameof, so renaming this class changes the message type that is
        // sent.
        this.MessageType = nameof(GetProgressStepsResponse);
    }

    /// <summary>
    /// List of expected progress step events.
    /// </summary>
    public IEnumerable<IProgressStep> Steps { get; private set; }
}
