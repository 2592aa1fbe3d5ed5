using Autodesk.DataExchange.UI.Core.Interfaces;

namespace InventorConnector.UI
{
    /// <summary>
    /// Shows, restores and closes the Data Exchange connector UI of the add-in.
    /// </summary>
    internal interface IConnectorUiManager
    {
        /// <summary>
        /// Gets the UI interop bridge for host registration.
        /// </summary>
        IInteropBridge InteropBridge { get; }

        /// <summary>
        /// UiManager constructor
        /// </summary>
        void Initialize(UiManagerOptions options);

        /// <summary>
        /// Show connector UI in Inventor
        /// </summary>
        void ShowConnectorUi(ShowUiOptions options);

        /// <summary>
        /// Restore Connector UI
        /// </summary>
        void RestoreConnectorUi();

        /// <summary>
        /// Destroy when application is closing/ disposing
        /// </summary>
        void Destroy();
    }
}
