using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Request to cancel the current operation being executed. For example, if progress steps
/// were enabled using the EnableProgressStepEvents option, an operation such as creating a
/// new exchange may have occurred. This requests cancels the current operation and progress
/// steps are disabled.
/// </summary>
internal class CancelOperationRequest : BaseRequest
{
    // Constructor for CancelOperationRequest.
    public CancelOperationRequest() : base()
    {
        // Always execute immediately in the background.
        Context = ExecutionContext.Background;
    }
}
