using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.BaseModels
{
    /// <summary>
    /// Represents a base class for readonly exchange models.
    /// </summary>
    public abstract class BaseReadOnlyExchangeModel : BaseExchangeModel, IExchangeReader
    {
        /// <summary>
        /// The reader
        /// </summary>
        private IExchangeReader reader;

        /// <summary>
        /// Occurs after getting the update for a exchange.
        /// </summary>
        public event EventHandler<AfterGetLatestExchangeDetailsEventArgs> AfterGetLatestExchangeDetails;

        /// <summary>
        /// Occurs before obtaining the update for a exchange.
        /// </summary>
        public event EventHandler BeforeGetLatestExchangeDetails;

        /// <summary>
        /// Occurs when the latest exchange details are fetched.
        /// </summary>
        public event Func<GetLatestExchangeDetailsEventArgs, Task> GetLatestExchangeDetails;

        /// <summary>
        /// Occurs when the exchange is updated.
        /// </summary>
        /// <remarks>
        /// This event is triggered when there is a change in the exchange data.
        /// Subscribers can handle this event to perform any necessary actions or updates.
        /// </remarks>
        public override event EventHandler<ExchangeUpdatedEventArgs>? ExchangeUpdated;

        /// <summary>
        /// Sets the reader for this object.
        /// </summary>
        /// <param name="reader">The reader to set.</param>
        internal void SetReader(IExchangeReader reader)
        {
            // Replaces the reader built in the constructor. Every method that delegates to the
            // reader uses whichever one was set last.
            this.reader = reader;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseReadOnlyExchangeModel" /> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public BaseReadOnlyExchangeModel(IClient client) : base(client)
        {
            // Default reader. All reader-backed methods go through this field until SetReader
            // swaps it.
            this.reader = new ExchangeReader(client);
            // With no events controller, ExchangeUpdated is never raised by exchange
            // modifications.
            if (EventsController != null)
            {
                EventsController.ExchangeModified += this.ExchangeModifiedEventHandler;
            }
        }

        /// <summary>
        /// Triggers an event to notify if exchange is modified.
        /// </summary>
        private void ExchangeModifiedEventHandler(object sender, ExchangeUpdatedEventArgs exchangeUpdatedEventArgs)
        {
            // Forwards the controller's sender unchanged rather than this model.
            ExchangeUpdated?.Invoke(sender, exchangeUpdatedEventArgs);
        }

        /// <summary>
        /// Retrieves an exchange asynchronous.
        /// </summary>
        /// <param name="exchangeIdentifier">The exchange identifier.</param>
        /// <returns>The task</returns>
        public async virtual Task<Core.Models.DataExchange> GetExchangeAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            return await this.reader.GetExchangeAsync(exchangeIdentifier);
        }

        /// <summary>
        /// Gets the latest updates for a list of exchanges asynchronous.
        /// </summary>
        /// <param name="dataExchanges">The data exchanges.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the updated list of data exchanges.</returns>
        public async virtual Task<List<Core.Models.DataExchange>> GetLatestUpdatesForExchangesAsync(List<Core.Models.DataExchange> dataExchanges)
        {
            return await this.reader.GetLatestUpdatesForExchangesAsync(dataExchanges);
        }

        /// <summary>
        /// Invokes the OnGetLatestExchangeDetails method asynchronously.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="exchangeItem">The exchange item.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task InvokeOnGetLatestExchangeDetailsAsync(object sender, ExchangeItem exchangeItem)
        {
            // With no subscribers, nothing runs and the task completes at once.
            if (GetLatestExchangeDetails != null)
            {
                var args = new GetLatestExchangeDetailsEventArgs { ExchangeItem = exchangeItem };
                var tasks = new List<Task>();

                // All handlers are started before any is awaited, so they run concurrently and
                // share the single args instance. A handler that throws before returning its task
                // stops later handlers from being started.
                foreach (var handler in GetLatestExchangeDetails.GetInvocationList())
                {
                    var task = ((Func<GetLatestExchangeDetailsEventArgs, Task>)handler)(args);
                    tasks.Add(task);
                }
                // Faults if any handler task faults. Awaiting rethrows the first exception.
                await Task.WhenAll(tasks);
            }
        }

        /// <summary>
        /// Retrieves the latest exchange data asynchronous.
        /// </summary>
        /// <param name="exchangeItem">The exchange item.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async virtual Task OnGetLatestExchangeDataAction(ExchangeItem exchangeItem, CancellationToken cancellationToken = default)
        {
            try
            {
                if (BeforeGetLatestExchangeDetails != null)
                {
                    // Snapshot of the subscribers. Changes made while the handlers run do not
                    // affect this call.
                    var invocationList = BeforeGetLatestExchangeDetails.GetInvocationList();
                    var handlerTasks = new Task[invocationList.Length];

                    for (var i = 0; i < invocationList.Length; i++)
                    {
                        if (invocationList[i] is EventHandler handler)
                        {
                            // Synchronous handlers are moved to the thread pool, so they run in
                            // parallel and off the caller's context. Handlers that touch UI state
                            // must marshal back themselves.
                            handlerTasks[i] = Task.Run(() =>
                            {
                                handler(this, EventArgs.Empty);
                            });
                        }
                    }

                    // Waits for every before-handler. A fault here skips the main and after
                    // phases.
                    await Task.WhenAll(handlerTasks);
                }

                // check the cancellation is raised
                cancellationToken.ThrowIfCancellationRequested();

                // Cancellation is checked only once, just before this step. The token is never
                // passed to any handler, so a request made after this point does not stop the main
                // or after phases.
                await InvokeOnGetLatestExchangeDetailsAsync(this, exchangeItem);

                if (AfterGetLatestExchangeDetails != null)
                {
                    var invocationList = AfterGetLatestExchangeDetails.GetInvocationList();
                    var handlerTasks = new Task[invocationList.Length];

                    for (var i = 0; i < invocationList.Length; i++)
                    {
                        if (invocationList[i] is EventHandler<AfterGetLatestExchangeDetailsEventArgs> handler)
                        {
                            handlerTasks[i] = Task.Run(() =>
                            {
                                // Each after-handler gets its own args instance, unlike the shared
                                // instance in the main phase.
                                handler(this, new AfterGetLatestExchangeDetailsEventArgs()
                                {
                                    ExchangeItem = exchangeItem
                                });
                            });
                        }
                    }

                    await Task.WhenAll(handlerTasks);
                }
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is logged as an error like any other failure. The bare throw keeps
                // the original stack trace.
                _sDKOptions.Logger.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
                throw;
            }
        }


        /// <summary>
        /// Validates the get latest exchange details asynchronous.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation. The task result contains a boolean value indicating whether the operation is successful.</returns>
        public virtual Task<bool> ValidateGetLatestExchangeDetailsAsync()
        {
            return this.reader.ValidateGetLatestExchangeDetailsAsync();
        }

        /// <summary>
        /// Gets the valid exchanges asynchronous.
        /// </summary>
        /// <param name="exchangeSearchFilter">The exchange search filter.</param>
        /// <param name="dataExchanges">The data exchanges.</param>
        /// <returns>Task&lt;List&lt;DataExchange&gt;&gt;.</returns>
        public async virtual Task<List<Core.Models.DataExchange>> GetValidExchangesAsync(ExchangeSearchFilter exchangeSearchFilter, List<Core.Models.DataExchange> dataExchanges)
        {
            // The before event is raised first. The after event only sees the filtered list and is
            // skipped if filtering throws.
            await RaiseBeforeGetExchangeEventAsync(exchangeSearchFilter);

            var filteredExchanges = await this.reader.GetValidExchangesAsync(exchangeSearchFilter, dataExchanges);

            await RaiseAfterGetExchangeEventAsync(exchangeSearchFilter, filteredExchanges);
            return filteredExchanges;
        }

        /// <summary>
        /// Validates the get latest exchange asynchronous.
        /// </summary>
        /// <returns>The validation result.</returns>
        public virtual Task<bool> ValidateGetLatestExchangeAsync()
        {
            return this.reader.ValidateGetLatestExchangeAsync();
        }

        /// <summary>
        /// Unloads the given exchanges asynchronously.
        /// </summary>
        /// <param name="exchanges">The exchanges to unload.</param>
        /// <returns>A task whose result contains the identifiers of the unloaded exchanges.</returns>
        public abstract Task<IEnumerable<string>> UnloadExchangesAsync(List<ExchangeItem> exchanges);
    }
}
