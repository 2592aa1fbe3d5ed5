namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Base class of the parameters of a request to be performed on the SDK.
    /// </summary>
    public abstract class RequestParametersBase
    {
    }
}
