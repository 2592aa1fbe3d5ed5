namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Represents a success reason of a response.
    /// </summary>
    public interface ISuccess : IReason
    {
    }
}
