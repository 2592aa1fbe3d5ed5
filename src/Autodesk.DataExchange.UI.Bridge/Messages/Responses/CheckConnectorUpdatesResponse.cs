using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response from the InspectionWindow UIBridge with the result of the connector version check
    /// </summary>
    internal class CheckConnectorUpdatesResponse : BaseResponse
    {
        /// <summary>
        /// Upon creation, link the request
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="currentVersion"></param>
        /// <param name="latestVersion"></param>
        /// <param name="isUpdateAvailable"></param>
        internal CheckConnectorUpdatesResponse(IMessage originalRequest, string currentVersion, ConnectorVersionInfo latestVersion, bool isUpdateAvailable) : base(originalRequest)
        {
            this.CurrentVersion = currentVersion;
            this.LatestVersion = latestVersion;
            this.IsUpdateAvailable = isUpdateAvailable;
        }

        /// <summary>
        /// The null! initializer only silences the nullable warning. The constructor always assigns
        /// this, so a null argument leaves it null.
        /// </summary>
        public ConnectorVersionInfo LatestVersion { get; private set; } = null!;

        public string CurrentVersion { get; private set; } = null!;

        /// <summary>
        /// The false default never survives construction, because the constructor always overwrites
        /// it with the value passed in.
        /// </summary>
        public bool IsUpdateAvailable { get; private set; } = false;
    }
}
