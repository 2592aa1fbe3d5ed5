using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Windows;

namespace Autodesk.DataExchange.UI.Helper
{
    /// <summary>
    /// The ExchangeUrl class provides methods to generate URLs for exchanges.
    /// </summary>
    public static class ExchangeUrl
    {
        /// <summary>
        /// Retrieves the exchange URL for a given exchange item.
        /// </summary>
        /// <param name="exchangeItem">The exchange item.</param>
        /// <returns>The exchange URL.</returns>
        public static string GetExchangeUrl(ExchangeItem exchangeItem)
        {
            // The host depends on both project type and hub region, so the same item in another
            // region yields a different base address.
            var webHost = Constants.ResolveWebHost(exchangeItem.ProjectType, exchangeItem.HubRegion);
            var uri = string.Empty;

            // Replace removes every "b." in the URN, not only a leading one: "b.x1" gives "x1". A
            // null ProjectURN throws here.
            var projectUrn = exchangeItem.ProjectURN.Replace("b.", string.Empty);
            var folderUrn = exchangeItem.FolderURN;
            var fileUrn = exchangeItem.FileURN;

            // A project type other than ACC or BIM360 leaves uri empty, and the result is the bare
            // web host.
            if (exchangeItem.ProjectType == ProjectType.ACC)
            {
                uri = $"/docs/files/projects/{projectUrn}?folderUrn={folderUrn}&entityId={fileUrn}";
            }
            else if (exchangeItem.ProjectType == ProjectType.BIM360)
            {
                uri = $"/projects/{projectUrn}/folders/{folderUrn}/detail/viewer/items/{fileUrn}";
            }

            return webHost + uri;
        }
    }
}
