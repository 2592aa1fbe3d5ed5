using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// Model to hold information about the connector operation being performed.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    internal class ConnectorInfo
    {
        /// <summary>
        /// Name of the connector. E.g. revit, speckle, revvit etc.
        /// </summary>
        public string? Name;

        /// <summary>
        /// Connector version
        /// </summary>
        public string? Version;

        /// <summary>
        /// Name of the software where the connector is acting as a plugin. 
        /// E.g. revit, autocad, plant3d etc.
        /// </summary>
        public string? HostAppName;
        
        /// <summary>
        /// Version of hte host app.
        /// E.g. 2024, 2028
        /// </summary>
        public string? HostAppVersion;

        /// <summary>
        /// Hostapp id i.e. tha document where the connector is instantiated.
        /// </summary>
        public string? HostAppId;
    }
}
