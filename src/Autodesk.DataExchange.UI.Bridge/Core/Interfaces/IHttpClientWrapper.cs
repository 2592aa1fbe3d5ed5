using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    /// <summary>
    /// Interface wrapper for temporary method to fetch latest exchange name data while Connector UI process is being initialized
    /// </summary>
    internal interface IHttpClientWrapper
    {
        /// <summary>
        /// Returns the response body of the given URL as a string.
        /// </summary>
        Task<string> GetAsStringAsync(string url);
    }
}
