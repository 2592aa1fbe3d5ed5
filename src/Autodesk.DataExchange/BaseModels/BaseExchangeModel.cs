using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.UI.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Autodesk.DataExchange.BaseModels
{
    /// <summary>
    /// Represents a base class for exchange models.
    /// </summary>
    /// <seealso cref="IExchange" />
    public abstract class BaseExchangeModel : IExchange
    {
        /// <summary>
        /// Gets or sets the client.
        /// </summary>
        /// <value>
        /// The client is an instance of an object that implements the <see cref="IClient" /> interface.
        /// </value>
        public virtual IClient Client { get; protected internal set; }

        /// <summary>
        /// The sdk options
        /// </summary>
        protected SDKOptions _sDKOptions;

        /// <summary>
        /// Occurs before an exchange is obtained.
        /// </summary>
        public event EventHandler<BeforeGetExchangesEventArgs>? BeforeGetExchanges;

        /// <summary>
        /// Occurs after the get exchanges process is completed.
        /// </summary>
        /// <remarks>
        /// Subscribers to this event will be notified when the get exchanges process is finished.
        /// </remarks>
        public event EventHandler<AfterGetExchangesEventArgs>? AfterGetExchanges;

        /// <summary>
        /// Occurs when the exchange is updated.
        /// </summary>
        /// <remarks>
        /// This event is triggered when there is a change in the exchange data.
        /// Subscribers can handle this event to perform any necessary actions or updates.
        /// </remarks>
        public virtual event EventHandler<ExchangeUpdatedEventArgs>? ExchangeUpdated;

        /// <summary>
        /// The events controller
        /// </summary>
        protected IEventsController? EventsController;

        /// <summary>
        /// Occurs before the exchange is viewed.
        /// </summary>
        public event EventHandler<BeforeViewExchangeEventArgs>? BeforeViewExchange;

        /// <summary>
        /// Occurs after viewing an exchange.
        /// </summary>
        /// <remarks>
        /// This event is raised after the exchange has been viewed by the user.
        /// </remarks>
        public event EventHandler<AfterViewExchangeEventArgs>? AfterViewExchange;

        /// <summary>
        /// The cancellation token source
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseExchangeModel"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <exception cref="ArgumentNullException">client</exception>
        public BaseExchangeModel(IClient client)
        {
            // Only a concrete Client supplies options and the events controller; with any other
            // IClient both fields stay null. The catch blocks below log through _sDKOptions.
            Client = client ?? throw new ArgumentNullException(nameof(client));
            _sDKOptions = (Client as Client)?.SDKOptions;
            EventsController = (Client as Client)?.EventsController;
        }

        /// <summary>
        /// Gets the exchanges asynchronous.
        /// </summary>
        /// <param name="exchangeSearchFilter">The exchange search filter.</param>
        /// <returns>Task&lt;List&lt;DataExchange&gt;&gt;.</returns>
        public abstract Task<List<Core.Models.DataExchange>> GetExchangesAsync(ExchangeSearchFilter exchangeSearchFilter);

        /// <summary>
        /// Retrieves a list of cached exchanges.
        /// </summary>
        /// <returns>A list of cached exchanges.</returns>
        public abstract List<Core.Models.DataExchange> GetCachedExchanges();

        #region Events

        /// <summary>
        /// Raises the before get exchange event asynchronously.
        /// </summary>
        /// <param name="exchangeSearchFilter">The exchange search filter.</param>
        /// <returns>Task.</returns>
        internal async Task RaiseBeforeGetExchangeEventAsync(ExchangeSearchFilter exchangeSearchFilter)
        {
            try
            {
                if (BeforeGetExchanges != null)
                {
                    // Snapshot of the subscribers at this moment; handlers added or removed while
                    // this pass runs are not affected.
                    var invocationList = BeforeGetExchanges.GetInvocationList();
                    // Every slot gets a task, because an event's invocation list only holds
                    // delegates of its own type. A null slot would make Task.WhenAll throw
                    // ArgumentException.
                    var handlerTasks = new Task[invocationList.Length];

                    for (var i = 0; i < invocationList.Length; i++)
                    {
                        if (invocationList[i] is EventHandler<BeforeGetExchangesEventArgs> handler)
                        {
                            // Each handler runs on the thread pool, concurrently with the others,
                            // not on the caller's thread. Handlers that touch WPF objects must
                            // marshal to the Dispatcher themselves. Each one gets its own args
                            // instance.
                            handlerTasks[i] = Task.Run(() =>
                            {
                                handler(this, new BeforeGetExchangesEventArgs
                                {
                                    ExchangeSearchFilter = exchangeSearchFilter
                                });
                            });
                        }
                    }

                    // Waits for every handler, even when one fails. The first handler exception is
                    // rethrown here and only logged, so handler failures never reach the caller.
                    await Task.WhenAll(handlerTasks);
                }
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Raises the after get exchange event asynchronously.
        /// </summary>
        /// <param name="exchangeSearchFilter">The exchange search filter.</param>
        /// <param name="dataExchanges">The data exchanges.</param>
        /// <returns>Task.</returns>
        internal async Task RaiseAfterGetExchangeEventAsync(ExchangeSearchFilter exchangeSearchFilter, List<Core.Models.DataExchange> dataExchanges)
        {
            try
            {
                if (AfterGetExchanges != null)
                {
                    var invocationList = AfterGetExchanges.GetInvocationList();
                    var handlerTasks = new Task[invocationList.Length];

                    for (var i = 0; i < invocationList.Length; i++)
                    {
                        if (invocationList[i] is EventHandler<AfterGetExchangesEventArgs> handler)
                        {
                            handlerTasks[i] = Task.Run(() =>
                            {
                                // Exchanges is the caller's list instance, not a copy, and
                                // handlers run concurrently. Any change a handler makes is seen by
                                // the others and by the caller.
                                handler(this, new AfterGetExchangesEventArgs()
                                {
                                    Filter = exchangeSearchFilter,
                                    Exchanges = dataExchanges
                                });
                            });
                        }
                    }

                    await Task.WhenAll(handlerTasks);
                }
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Raises the before view exchange event asynchronous.
        /// </summary>
        /// <param name="exchangeItem">The exchange item.</param>
        /// <returns>Task.</returns>
        internal async Task RaiseBeforeViewExchangeEventAsync(ExchangeItem exchangeItem)
        {
            // Same pattern as RaiseBeforeGetExchangeEventAsync: snapshot, parallel handlers,
            // failures logged and swallowed.
            try
            {
                if (BeforeViewExchange != null)
                {
                    var invocationList = BeforeViewExchange.GetInvocationList();
                    var handlerTasks = new Task[invocationList.Length];

                    for (var i = 0; i < invocationList.Length; i++)
                    {
                        if (invocationList[i] is EventHandler<BeforeViewExchangeEventArgs> handler)
                        {
                            handlerTasks[i] = Task.Run(() =>
                            {
                                handler(this, new BeforeViewExchangeEventArgs()
                                {
                                    ExchangeItem = exchangeItem
                                });
                            });
                        }
                    }

                    await Task.WhenAll(handlerTasks);
                }
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Raises the after view exchange event asynchronous.
        /// </summary>
        /// <param name="exchangeItem">The exchange item.</param>
        internal async Task RaiseAfterViewExchangeEventAsync(ExchangeItem exchangeItem)
        {
            // Same pattern as RaiseBeforeGetExchangeEventAsync: snapshot, parallel handlers,
            // failures logged and swallowed.
            try
            {
                if (AfterViewExchange != null)
                {
                    var invocationList = AfterViewExchange.GetInvocationList();
                    var handlerTasks = new Task[invocationList.Length];

                    for (var i = 0; i < invocationList.Length; i++)
                    {
                        if (invocationList[i] is EventHandler<AfterViewExchangeEventArgs> handler)
                        {
                            handlerTasks[i] = Task.Run(() =>
                            {
                                handler(this, new AfterViewExchangeEventArgs()
                                {
                                    ExchangeItem = exchangeItem
                                });
                            });
                        }
                    }

                    await Task.WhenAll(handlerTasks);
                }
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
            }
        }
        #endregion events

        #region Exchange Item related functions

        /// <summary>
        /// Views the exchange asynchronous.
        /// </summary>
        /// <param name="exchangeItem">The exchange item.</param>
        /// <returns>Task.</returns>
        public async Task ViewExchangeAsync(ExchangeItem exchangeItem)
        {
            // Every before-handler has finished before the URL is opened. If building the URL or
            // starting the process throws, the exception reaches the caller and the after event is
            // not raised.
            await RaiseBeforeViewExchangeEventAsync(exchangeItem);
            var exchangeUrl = ExchangeUrl.GetExchangeUrl(exchangeItem);
            // UseShellExecute must be true so the URL opens with its registered handler. Without
            // it, Process.Start tries to run the URL as an executable file.
            Process.Start(new ProcessStartInfo { FileName = exchangeUrl, UseShellExecute = true });
            await RaiseAfterViewExchangeEventAsync(exchangeItem);
        }

        /// <summary>
        /// Copies the exchange link asynchronous.
        /// </summary>
        /// <param name="exchangeItem">The exchange item.</param>
        /// <returns>Task.</returns>
        public virtual Task CopyExchangeLinkAsync(ExchangeItem exchangeItem)
        {
            var exchangeUrl = ExchangeUrl.GetExchangeUrl(exchangeItem);
            // WPF Clipboard requires an STA thread, so call this from the UI thread. It throws on
            // null text.
            Clipboard.SetText(exchangeUrl);
            // The work is synchronous; the completed task lets overrides be asynchronous.
            return Task.CompletedTask;
        }

        #endregion exchange item related functions

        /// <summary>
        /// Selects the specified elements in the exchange asynchronously.
        /// </summary>
        /// <param name="exchangeIds">The exchange ids.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public abstract Task<bool> SelectElementsAsync(List<string> exchangeIds);

        /// <summary>
        /// Sets the visibility of the elements of the specified exchanges asynchronously.
        /// </summary>
        /// <param name="exchangeIds">The exchange ids.</param>
        /// <param name="visible">Visibility of the elements.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public abstract Task<bool> SetExchangeVisibilityAsync(List<string> exchangeIds, bool visible);

        /// <summary>
        /// Gets the exchange filter view.
        /// </summary>
        /// <returns>Returns a UserControl representing the exchange filter view.</returns>
        public virtual UserControl GetExchangeFilterView()
        {
            // Null means no filter view is offered, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Gets the cancellation token for the operation.
        /// </summary>
        /// <returns>The cancellation token.</returns>
        internal CancellationToken GetCancellationToken()
        {
            // Each call replaces the previous source. CancelOperation only reaches the token from
            // the latest call.
            _cancellationTokenSource = new CancellationTokenSource();
            return _cancellationTokenSource.Token;
        }

        /// <summary>
        /// Cancels the ongoing operation.
        /// </summary>
        /// <remarks>
        /// This method internally calls the <see cref="CancellationTokenSource.Cancel"/> method
        /// of the <see cref="_cancellationTokenSource"/> object.
        /// </remarks>
        internal void CancelOperation()
        {
            // Does nothing when no token has been issued, or after ReleaseCancellationToken.
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// This method releases the cancellation token source.
        /// </summary>
        /// <remarks>
        /// This method disposes the cancellation token source and sets it to null.
        /// </remarks>
        internal void ReleaseCancellationToken()
        {
            _cancellationTokenSource?.Dispose();
            // Nulling the field keeps CancelOperation from calling Cancel on a disposed source,
            // which would throw ObjectDisposedException.
            _cancellationTokenSource = null;
        }
    }
}
