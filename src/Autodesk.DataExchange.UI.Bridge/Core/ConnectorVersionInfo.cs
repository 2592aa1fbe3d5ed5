using Newtonsoft.Json;

namespace Autodesk.DataExchange.UI.Core
{
    /// <summary>
    /// Represents information about a connector version, as returned by the connector endpoint.
    /// </summary>
    public class ConnectorVersionInfo
    {
        /// <summary>
        /// Gets or sets the name of the connector.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version of the connector.
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the download URL for the connector.
        /// </summary>
        [JsonProperty("download_url")]
        public string DownloadUrl { get; set; }

        /// <summary>
        /// Gets or sets the custom notification message.
        /// </summary>
        public string CustomNotificationMessage { get; set; }
    }
}
