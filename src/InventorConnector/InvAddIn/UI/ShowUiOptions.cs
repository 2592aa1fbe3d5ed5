/*
 * Carries the settings given to the connector UI manager: ShowUiOptions holds the exchange model,
 * logger and form mode that ShowConnectorUi reads, along with product, path, auth, storage,
 * hosting and configuration values, and UiManagerOptions holds the Inventor application that
 * Initialize stores.
 */
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.UI;
using System.Configuration;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.DataModels.Enums;
using Autodesk.DataExchange.BaseModels;
using Inventor24CADUtility.BaseClass;

namespace InvAddIn.UI
{
    internal class ShowUiOptions
    {
        internal string ProductName { get; set; }
        internal string InstalledVersion { get; set; }
        internal string ConnectorRootPath { get; set; }
        internal ApplicationMode Mode { get; set; }
        internal IAuth? Auth { get; set; }
        internal ILogger? Logger { get; set; }
        internal IStorage? Storage { get; set; }
        internal IHostingProvider? HostingProvider { get; set; }
        internal Configuration? Config { get; set; }
        /// <summary>
        /// Must be set before the first ShowConnectorUi, which reads its Client and hands it to the
        /// bridge as the exchange.
        /// </summary>
        internal BaseExchangeModel InventorExchangeModel { get; set; }
    }

}

namespace InvAddIn.UI
{
    internal class UiManagerOptions
    {
        internal Inventor.Application application { get; set; }
    }
}
