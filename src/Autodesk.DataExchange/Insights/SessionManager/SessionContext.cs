/*
 * Groups connector details, runtime and SDK versions, per-exchange metadata and session-wide
 * workflow attributes for JSON output, omitting null members.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    internal class SessionContext
    {
        public ConnectorInfo? Connector;
        public string? DotNetRuntime;
        public string? SdkVersion;

        public List<ExchangeMetadata> Exchanges = new();

        public Dictionary<string, string> WorkflowAttributes = new();
    }
}
