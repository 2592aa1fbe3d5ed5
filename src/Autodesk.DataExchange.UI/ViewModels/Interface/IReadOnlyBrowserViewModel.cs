/*
 * Describes a read-only browser view model. It supplies an OAuth2 token string, fetches exchange
 * details from an identifier or from a list item, and raises LoadExchangeTrigger with an exchange
 * identifier when an exchange should be loaded.
 */
using Autodesk.DataExchange.Core.Models;
using System;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IReadOnlyBrowserViewModel : IBaseViewModel
    {
        #region methods 

        string GetOAuth2Token();

        void GetExchangeDetails(DataExchangeIdentifier dataExchangeIdentifier);

        void GetLatestExchangeDetails(IExchangeListItemViewModel item);
        #endregion

        #region events
        event Delegates.SyncArgsLoadEventHandler LoadExchangeTrigger;
        #endregion

        #region Properties

        ApplicationRegistry ApplicationRegistry { get; }

        #endregion

    }
}
