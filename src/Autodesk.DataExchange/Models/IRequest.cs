namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Represents a request to be performed on the SDK.
    /// </summary>
    public interface IRequest<out TParameters> where TParameters : RequestParametersBase
    {
        /// <summary>
        /// Parameters for request
        /// </summary>
        TParameters Parameters { get; }
    }
}
