using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Represents a message handler responsible for checking connector updates.
    /// </summary>
    internal class CheckConnectorUpdatesHandler : BaseMessageHandler
    {
        private  readonly string connectorName;
        
        private readonly string connectorVersion;
        
        private readonly ILogger logger;
        
        private readonly IHttpClientWrapper httpClientWrapper;
        
        private readonly IHostDataProvider hostDataProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckConnectorUpdatesHandler"/> class.
        /// </summary>
        /// <param name="registry">The application registry containing services.</param>
        /// <param name="connectorName">The name of the connector.</param>
        /// <param name="connectorVersion">The version of the connector.</param>
        internal CheckConnectorUpdatesHandler(
            IApplicationRegistry registry,
            string connectorName,
            string connectorVersion)
            : base(CheckConnectorUpdatesRequest.CheckConnectorUpdatesRequestStr, registry)
        {
            // Null arguments are rejected here. Empty strings are accepted but later fail Version
            // parsing.
            this.connectorName = connectorName ?? throw new ArgumentNullException(nameof(connectorName));
            this.connectorVersion = connectorVersion ?? throw new ArgumentNullException(nameof(connectorVersion));
            // Services are resolved once, at construction.
            logger = registry.GetRequiredService<ILogger>();
            httpClientWrapper = registry.GetRequiredService<IHttpClientWrapper>();
            hostDataProvider = registry.GetRequiredService<IHostDataProvider>();
        }

        /// <summary>
        /// Handles the asynchronous processing of the message bundle.
        /// </summary>
        /// <param name="bundle">The message bundle containing the message to handle.</param>
        /// <returns>A task representing the asynchronous operation, with a result of type <see cref="MessageBundle"/>.</returns>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            // With no info available, the running version is reported as latest. The comparison
            // then yields false, not outdated.
            var connectorVersionInfo = await GetLatestConnectorVersionInfo();
            if (connectorVersionInfo == null)
            {
                connectorVersionInfo = new ConnectorVersionInfo
                {
                    Name = connectorName,
                    Version = connectorVersion,
                    DownloadUrl = string.Empty,
                    CustomNotificationMessage = string.Empty
                };
            }
            else
            {
                // Only fetched info is validated. An InvalidOperationException from it propagates
                // out of this method.
                ValidateConnectorVersionInfo(connectorVersionInfo);
            }

            // The comparison is numeric per component: "1.9.0" versus "1.10.0" compares 9 < 10 and
            // reports outdated.
            var isOutDated = CheckIfVersionIsOutdated(connectorVersion, connectorVersionInfo.Version);
            return new MessageBundle(
                new CheckConnectorUpdatesResponse(
                    bundle.Message,
                    connectorVersion,
                    connectorVersionInfo,
                    isOutDated));
        }

        /// <summary>
        /// Checks if the current version is outdated compared to the latest version.
        /// </summary>
        /// <param name="current">The current version.</param>
        /// <param name="latest">The latest version.</param>
        /// <returns>True if the current version is outdated, otherwise false.</returns>
        internal static bool CheckIfVersionIsOutdated(string current, string latest)
        {
            // Any suffix after the first '-' is dropped, so "2.1.0-beta" compares as "2.1.0".
            // Version needs two to four numeric parts; "2", an empty string or a null input
            // throws.
            var currentVersion = current?.Split('-').FirstOrDefault() ?? string.Empty;
            var latestVersion = latest?.Split('-').FirstOrDefault() ?? string.Empty;
            var currentVersionObj = new Version(currentVersion);
            var latestVersionObj = new Version(latestVersion);
            return currentVersionObj.CompareTo(latestVersionObj) < 0;
        }

        /// <summary>
        /// Retrieves the latest connector version information.
        /// </summary>
        /// <returns>A <see cref="Task{ConnectorVersionInfo}"/> representing the asynchronous operation.</returns>
        private async Task<ConnectorVersionInfo> GetLatestConnectorVersionInfo()
        {
            // A failed fetch yields an empty list, which routes the lookup to the host data
            // provider.
            var registeredVersions = await FetchRegisteredVersions();
            // Names match case-insensitively, and the first matching entry wins.
            if (!registeredVersions.Exists(IsMatchingVersionInfo))
            {
                return await hostDataProvider.GetLatestConnectorVersionAsync();
            }

            return registeredVersions.Find(IsMatchingVersionInfo);
        }

        /// <summary>
        /// Fetches the registered connector versions.
        /// </summary>
        /// <returns>A task representing the asynchronous operation, with the list of registered connector versions.</returns>
        private async Task<List<ConnectorVersionInfo>> FetchRegisteredVersions()
        {
            try
            {
                var endpoint = Constants.ConnectorVersionsUrl;
                var jsonResponse = await httpClientWrapper.GetAsStringAsync(endpoint);
                // A JSON "null" body deserializes to null and becomes an empty list.
                return JsonConvert.DeserializeObject<List<ConnectorVersionInfo>>(jsonResponse)
                       ?? new List<ConnectorVersionInfo>();
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a network failure never stops the update
                // check.
                logger.Error("Failed to fetch registered versions", nameof(FetchRegisteredVersions));
                logger.Error(e);
                return new List<ConnectorVersionInfo>();
            }
        }

        /// <summary>
        /// Determines whether the specified connector version info matches the current connector name.
        /// </summary>
        /// <param name="versionInfo">The connector version info to check.</param>
        /// <returns>True if the version info matches the connector name, otherwise false.</returns>
        private bool IsMatchingVersionInfo(ConnectorVersionInfo versionInfo) => (versionInfo?.Name ?? string.Empty)
            .Equals(connectorName, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Validates the connector version information.
        /// </summary>
        /// <param name="versionInfo">The connector version info to validate.</param>
        private static void ValidateConnectorVersionInfo(ConnectorVersionInfo versionInfo)
        {
            if (string.IsNullOrWhiteSpace(versionInfo.Name))
            {
                throw new InvalidOperationException("ConnectorVersionInfo.Name cannot be null or empty.");
            }

            if (string.IsNullOrWhiteSpace(versionInfo.Version))
            {
                throw new InvalidOperationException("ConnectorVersionInfo.Version cannot be null or empty.");
            }

            if (string.IsNullOrWhiteSpace(versionInfo.DownloadUrl))
            {
                throw new InvalidOperationException("ConnectorVersionInfo.DownloadUrl cannot be null or empty.");
            }

            // A null notification message is normalized to empty on the same object that is
            // returned to the UI.
            versionInfo.CustomNotificationMessage = versionInfo.CustomNotificationMessage ?? string.Empty;
        }
    }
}
