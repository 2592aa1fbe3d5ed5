using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;


namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Surface the client uses to browse and view exchanges. GetExchangesAsync accepts a null
    /// filter; BeforeGetExchanges hands subscribers a settable ExchangeSearchFilter ahead of the
    /// fetch, and AfterGetExchanges reports that filter together with the results. Viewing is
    /// bracketed by BeforeViewExchange and AfterViewExchange, each carrying the ExchangeItem.
    /// SelectElementsAsync and SetExchangeVisibilityAsync take exchange IDs, not names, and report
    /// the outcome as a bool. GetExchangeFilterView returns a WPF UserControl, so both implementers
    /// and callers depend on System.Windows.Controls. ExchangeUpdated uses the same
    /// ExchangeUpdatedEventArgs as IEventsController.ExchangeModified.
    /// </summary>
    public interface IExchange
    {

		/// <summary>
		/// Fetches list of current available exchanges in the selected folder path. The return value would only accessible data, means corrupt/not-supported exchanges would not be returned.
		/// </summary>
		/// <param name="filter">Filter to provide projecturn and folderurn for economic excahange data retrival </param>
		/// <returns>A list of <see cref="Models.DataExchange"/> objects</returns>
		Task<List<Models.DataExchange>> GetExchangesAsync(ExchangeSearchFilter filter = null);

        /// <summary>
        /// To get the cachedExchanges
        /// </summary>
        /// <returns> A List of cachedExchanges</returns>
        List<Models.DataExchange> GetCachedExchanges();

        /// <summary>
        /// Copies the exchange link into the clipboard
        /// </summary>
        /// <param name="exchangeItem">Exchange to be copied</param>        
        Task CopyExchangeLinkAsync(ExchangeItem exchangeItem); 

        /// <summary>
        /// Opens the exchange in the default view experience provided by forge
        /// </summary>
        /// <param name="exchangeItem">Exchange to be viewed</param>
        Task ViewExchangeAsync(ExchangeItem exchangeItem);

        /// <summary>
        /// Returns exchange filter view 
        /// </summary>
        UserControl GetExchangeFilterView();

        /// <summary>
        /// Selects elements associated to given exchange ids
        /// </summary>
        /// <param name="exchangeIds">list of exchange ids</param>
        /// <returns>true for success and false for failure</returns>
        Task<bool> SelectElementsAsync(List<string> exchangeIds);

        /// <summary>
        /// Sets visibility for elements associated to given exchange ids
        /// </summary>
        /// <param name="exchangeIds">list of exchange ids</param>
        /// <param name="visible">visibility of elements</param>
        /// <returns>true for success and false for failure</returns>
        Task<bool> SetExchangeVisibilityAsync(List<string> exchangeIds, bool visible);

        /// <summary>
        /// Client application can subscribe to the event BeforeGetExchanges, this event is  triggered by the connector library just before getting (fetching) the exchanges from server.
        /// <para>Using this event client is able to provide exchange filter parameters (projecturn/ folderurn) to get the Exchange for</para>
        /// </summary> 
        event EventHandler<BeforeGetExchangesEventArgs> BeforeGetExchanges;

        /// <summary>
        /// Client application can subscribe to the event AfterGetExchanges, this event is  triggered by the connector library just after getting (fetching) the exchanges from server.
        /// </summary>
        event EventHandler<AfterGetExchangesEventArgs> AfterGetExchanges;

        /// <summary>
        /// Client application can subscribe to the event BeforeViewExchange, this event is triggered by the connector library just before getting (fetching) the view for the Exchange in the default Forge Viewer.
        /// </summary>
        event EventHandler<BeforeViewExchangeEventArgs> BeforeViewExchange;

        /// <summary>
        /// Client application can subscribe to the event AfterViewExchange, this event is triggered by the connector library just after getting (fetching) the view for the Exchange in the default Forge Viewer.
        /// </summary>
        event EventHandler<AfterViewExchangeEventArgs> AfterViewExchange;

        /// <summary>
        /// Event triggered after any Exchange Update is received from the event service, and can be used to -
        /// 1. Get the latest Exchange changes from the service, or 
        /// 2. Update the status of the exchange in the UI.  
        /// </summary>
        event EventHandler<ExchangeUpdatedEventArgs> ExchangeUpdated;

    }

}
