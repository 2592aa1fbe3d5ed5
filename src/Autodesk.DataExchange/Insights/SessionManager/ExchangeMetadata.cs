using System.Collections.Generic;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// Model to hold all details about an Exchange
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    internal class ExchangeMetadata
    {
        /// <summary>
        /// Exchange Id
        /// </summary>
        public string? ExchangeId;
        
        /// <summary>
        /// All properties related to an Exchange
        /// </summary>
        public ExchangeInfo? ExchangeInfo;
        
        /// <summary>
        /// A dictionary to hold number of elements parsed by the workflow
        /// </summary>
        public Dictionary<string,int>? ElementCounts;

        /// <summary>
        /// A dictionary of any other workflown related key-value attributes which needs to be reported to the insights database.
        /// </summary>
        public Dictionary<string, string> WorkflowAttributes = new();
    }
}
