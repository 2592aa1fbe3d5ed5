using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// GetExchangeAsync and GetLatestUpdatesForExchangesAsync throw on failure rather than return
    /// null.
    /// </summary>
    public interface IExchangeReader
    {
        /// <summary>
        /// Provides Exchange using Exchange Identifier.
        /// </summary>
        /// <param name="exchangeIdentifier"> Exchange Identifier of Exchange.</param>
        /// <returns> Returns Exchange on success and throws an exception otherwise.</returns>
        Task<Models.DataExchange> GetExchangeAsync(DataExchangeIdentifier exchangeIdentifier);

        /// <summary>
        /// Provides latest updates of Exchanges.
        /// </summary>
        /// <param name="dataExchanges"> Exchanges to update.</param>
        /// <returns> Returns Exchange on success and throws an exception otherwise.</returns>
        Task<List<Models.DataExchange>> GetLatestUpdatesForExchangesAsync(List<Models.DataExchange> dataExchanges);

        /// <summary>
        /// Returns a bool that callers must check; the method itself does not report a reason.
        /// </summary>
        Task<bool> ValidateGetLatestExchangeAsync();

        /// <summary>
        /// Action is to execute  "Get Latest Exchange "
        /// </summary>
        Task OnGetLatestExchangeDataAction(ExchangeItem exchangeItem, CancellationToken cancellationToken = default);

        /// <summary>
        /// Fetches list of valid available exchanges in the selected folder path.
        /// </summary>
        /// <param name="exchangeSearchFilter">the filter object containg project urn and folder urn</param>
        /// <returns>list of data exchanges</returns>
        Task<List<Models.DataExchange>> GetValidExchangesAsync(ExchangeSearchFilter exchangeSearchFilter, List<Models.DataExchange> dataExchanges);

        /// <summary>
        /// To check if the get latest details is in progress
        /// </summary>
        /// <returns> Boolean value</returns>
        Task<bool> ValidateGetLatestExchangeDetailsAsync();

        /// <summary>
        /// Unload exchanges
        /// </summary>
        /// <returns>Returns unloaded exchange ids</returns>
        Task<IEnumerable<string>> UnloadExchangesAsync(List<ExchangeItem> exchanges);

        #region Events

        /// <summary>
        /// Carries the exchange item once the latest details are available.
        /// </summary>
        event EventHandler<AfterGetLatestExchangeDetailsEventArgs> AfterGetLatestExchangeDetails;

        /// <summary>
        /// Plain EventHandler carrying no exchange, unlike the After event.
        /// </summary>
        event EventHandler BeforeGetLatestExchangeDetails;

        /// <summary>
        /// A Func returning Task rather than an EventHandler, so the raiser can await handlers.
        /// With several subscribers, invoking the delegate directly yields only the last handler's
        /// Task.
        /// </summary>
        event Func<GetLatestExchangeDetailsEventArgs, Task> GetLatestExchangeDetails;

        #endregion
    }
}
