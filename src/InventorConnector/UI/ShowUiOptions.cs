using System.Configuration;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace InventorConnector.UI
{
    /// <summary>
    /// Plain bag of settings with no defaults, checks or constructor logic. Any reference property
    /// left unset stays null, so whoever fills this in must set every member the receiving code
    /// relies on. Config is a System.Configuration Configuration object, not a file path.
    /// </summary>
    internal class ShowUiOptions
    {
        /// <summary>
        /// Name of the parent product to start the Connector with
        /// </summary>
        internal string ProductName { get; set; }

        /// <summary>
        /// Installed product version
        /// </summary>
        internal string InstalledVersion { get; set; }

        /// <summary>
        /// Connector's installation root path
        /// </summary>
        internal string ConnectorRootPath { get; set; }

        /// <summary>
        /// Mode - command or interactive
        /// </summary>
        internal ApplicationMode Mode { get; set; }

        /// <summary>
        /// Auth provider for the eTransmit UI
        /// </summary>
        internal IAuth Auth { get; set; }

        /// <summary>
        /// Logger to record messages to
        /// </summary>
        internal ILogger Logger { get; set; }

        /// <summary>
        /// Storage used to save App data.
        /// Sets the environmental variables used by the eTransmit UI
        /// </summary>
        internal IStorage Storage { get; set; }

        /// <summary>
        /// The MyAppsHostingProvider is used to initialize the nessesary elements
        /// to display the Autodesk Sign-In window only.
        /// </summary>
        internal IHostingProvider HostingProvider { get; set; }

        /// <summary>
        /// Config Settings.
        /// </summary>
        internal Configuration Config { get; set; }

        /// <summary>
        /// Inventor exchange model instance.
        /// </summary>
        internal BaseExchangeModel InventorExchangeModel { get; set; }
    }
}
