namespace Autodesk.DataExchange.UI.Messages
{
    /// <summary>
    /// Represents the base class for requests.
    /// </summary>
    internal abstract class BaseRequest : BaseMessage
    {
        /// <summary>
        /// Null unless assigned. It is internal, so code outside the assembly cannot set it.
        /// </summary>
        internal ExecutionContext? Context { get; set; }
    }
}
