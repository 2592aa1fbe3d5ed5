using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// Warning encountered during session, if any
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    class Warning
    {
        /// <summary>
        /// Message describing warning
        /// </summary>
        public string Message = "Undefined";
    }
}
