using Newtonsoft.Json;
using System;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// Timestamps for when the session started and ended
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    class TimeStamps
    {
        /// <summary>
        /// Time the session started
        /// </summary>
        public DateTime SessionStart { get; set; }

        /// <summary>
        /// Time the session ended
        /// </summary>
        public DateTime SessionEnd { get; set; }
    }
}
