using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Create and update take a CancellationToken defaulting to one that never cancels. Both
    /// validation methods return a list of action strings instead of a bool.
    /// </summary>
    public interface IExchangeWriter
    {
        /// <summary>
        /// Create Exchange from given Source forge type and exchange input object for the represented by the sourceType.
        /// </summary>
        Task<Models.DataExchange> CreateExchangeAsync(ExchangeInput exchange, CancellationToken cancellationToken = new CancellationToken());

        /// <summary>
        /// Validates create exchange scenario
        /// </summary>
        /// <returns>list of actions</returns>
        Task<IEnumerable<string>> ValidateCanCreateExchangeAsync();

        /// <summary>
        /// Deletes an Exchange from cache
        /// </summary>
        /// <returns>Deletion sucess or failure</returns>
        Task<bool> DeleteExchangeAsync(ExchangeItem exchangeItem);

        /// <summary>
        /// Update Exchange from given Exchange Item.
        /// </summary>
        Task UpdateExchangeAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken = new CancellationToken());

        /// <summary>
        /// Validates update exchange scenario
        /// </summary>
        /// <param name="parameters">required params</param>
        /// <returns>list of actions</returns>
        Task<IEnumerable<string>> ValidateCanUpdateExchangeAsync(Dictionary<string, object> parameters);

        #region Events

        /// <summary>
        /// BeforeCreateExchange carries the ExchangeInput, and AfterCreateExchange carries the
        /// resulting DataExchange.
        /// </summary>
        event EventHandler<BeforeCreateExchangeEventArgs> BeforeCreateExchange;
        event EventHandler<AfterCreateExchangeEventArgs> AfterCreateExchange;

        /// <summary>
        /// Triggered when viewable generation is a success
        /// </summary>
        event EventHandler ViewableGenerationCompleted;

        /// <summary>
        /// Triggered when viewable generation starts
        /// </summary>
        event EventHandler ViewableGenerationStarted;

        #endregion
    }
}
