using System.Collections.Concurrent;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Extensions;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;

namespace Autodesk.DataExchange.BaseModels
{
    /// <summary>
    /// Model that both reads and writes exchanges. Most calls go to an inner reader and writer, and
    /// their events are raised again with this model as the sender.
    /// </summary>
    public abstract class BaseReadWriteExchangeModel : BaseExchangeModel, IExchangeReader, IExchangeWriter
    {
        private IClient _client;

        private IExchangeReader reader;
        private IExchangeWriter writer;

        /// <summary>
        /// Event raised after getting the latest exchange details
        /// </summary>
        public event EventHandler<AfterGetLatestExchangeDetailsEventArgs>? AfterGetLatestExchangeDetails;

        /// <summary>
        /// Event raised before getting latest exchange details
        /// </summary>
        public event EventHandler? BeforeGetLatestExchangeDetails;

        /// <summary>
        /// Event raised before creating exchange
        /// </summary>
        public event EventHandler<Core.Events.BeforeCreateExchangeEventArgs>? BeforeCreateExchange;

        /// <summary>
        /// Event raised after creating exchange
        /// </summary>
        public event EventHandler<Core.Events.AfterCreateExchangeEventArgs>? AfterCreateExchange;

        /// <summary>
        /// Event raised when get latest exchange details is called. The caller with return the embedded exchange data
        /// </summary>
        public event Func<GetLatestExchangeDetailsEventArgs, Task>? GetLatestExchangeDetails;

        /// <summary>
        /// Event raised when viewable generation of exchange is completed
        /// </summary>
        public event EventHandler? ViewableGenerationCompleted;

        /// <summary>
        /// Event raised when viewable generation of exchange is started
        /// </summary>
        public event EventHandler? ViewableGenerationStarted;

        /// <summary>
        /// Event raised whenever any exchange data in the file is modified or committed
        /// </summary>
        public override event EventHandler<ExchangeUpdatedEventArgs>? ExchangeUpdated;

        /// <summary>
        /// Setting the client re-attaches the viewable-generation handlers to the new client.
        /// </summary>
        public override IClient Client {
            get => _client;
            protected internal set
            {
                _client = value;
                // Removing the handler before adding it keeps a single subscription when the same
                // client is assigned more than once. Removing a handler that was never attached
                // has no effect.
                _client.ViewableGenerationStarted -= ACCViewableGenerationStartedEventHandler;
                _client.ViewableGenerationStarted += ACCViewableGenerationStartedEventHandler;

                _client.ViewableGenerationCompleted -= ACCViewableGeneratedEventHandler;
                _client.ViewableGenerationCompleted += ACCViewableGeneratedEventHandler;
            }
        }

        /// <summary>
        /// This is async void because it is an event handler. Nothing can await it, so every
        /// exception has to be caught and logged here rather than escaping.
        /// </summary>
        private async void ACCViewableGeneratedEventHandler(object? sender, EventArgs e)
        {
            try
            {
                if (ViewableGenerationCompleted != null)
                {
                    // Each subscriber runs on its own thread-pool task. Handlers therefore run
                    // concurrently, in no set order, and not on the thread that raised the event.
                    var subscribers = ViewableGenerationCompleted.GetInvocationList().Cast<EventHandler>();
                    var tasks = subscribers.Select(
                        subscriber => Task.Run(() => subscriber.Invoke(this, e))).ToArray();
                    // When several subscribers throw, the awaited WhenAll surfaces only the first
                    // exception, so only that one is logged.
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Same threading and error handling as the completion handler, applied to the start
        /// notification.
        /// </summary>
        private async void ACCViewableGenerationStartedEventHandler(object? sender, EventArgs e)
        {
            try
            {
                if (ViewableGenerationStarted != null)
                {
                    var subscribers = ViewableGenerationStarted.GetInvocationList().Cast<EventHandler>();
                    var tasks = subscribers.Select(
                        subscriber => Task.Run(() => subscriber.Invoke(this, e))).ToArray();
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception);
            }
        }

        /// <summary>
        /// The writer raises this synchronously. This method yields at its first await, so exchange
        /// creation goes on before subscribers finish. Each subscriber gets its own args object,
        /// but the ExchangeInput inside it is shared.
        /// </summary>
        private async void ExchangeCreationStartedEventHandler(object? sender, BeforeCreateExchangeEventArgs beforeCreateExchangeEventArgs)
        {
            try
            {
                if (BeforeCreateExchange != null)
                {
                    var handlers = BeforeCreateExchange.GetInvocationList()
                        .Cast<EventHandler<BeforeCreateExchangeEventArgs>>();
                    var tasks = handlers.Select(
                        eventHandler => Task.Run(() =>  eventHandler.Invoke(this, new BeforeCreateExchangeEventArgs
                        {
                            ExchangeInput = beforeCreateExchangeEventArgs.ExchangeInput
                        }))).ToArray();
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception);
            }
        }
        /// <summary>
        /// Each subscriber gets its own args object that shares one DataExchange.
        /// CreateExchangeAsync can return before these subscribers have finished.
        /// </summary>
        private async void ExchangeCreatedEventHandler(object? sender, AfterCreateExchangeEventArgs afterCreateExchangeEventArgs)
        {
            try
            {
                if (AfterCreateExchange != null)
                {
                    var handlers = AfterCreateExchange.GetInvocationList().Cast<EventHandler<AfterCreateExchangeEventArgs>>();
                    var tasks = handlers.Select(
                        eventHandler => Task.Run(() => eventHandler.Invoke(this, new AfterCreateExchangeEventArgs
                        {   
                            DataExchange = afterCreateExchangeEventArgs.DataExchange
                        }))).ToArray();
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception);
            }
        }

        /// <summary>
        /// This constructor will be called by the host to create a model instance. This must not be marked as internal or 
        /// private. We need to explicitly define the constructor here for the users of this SDK.
        /// </summary>
        /// <param name="client"></param>
        public BaseReadWriteExchangeModel(IClient client) : base(client)
        {
            // The reader and writer share the client passed in. A writer supplied later through
            // SetWriter gets none of the event subscriptions made below.
            reader = new ExchangeReader(client);
            writer = new ExchangeWriter(client);
            writer.BeforeCreateExchange -= ExchangeCreationStartedEventHandler;
            writer.BeforeCreateExchange += ExchangeCreationStartedEventHandler;
            writer.AfterCreateExchange -= ExchangeCreatedEventHandler;
            writer.AfterCreateExchange += ExchangeCreatedEventHandler;
            
            // Viewable events from both the writer and the client go to the same handlers, so
            // subscribers can be notified from either source.
            writer.ViewableGenerationStarted -= ACCViewableGenerationStartedEventHandler;
            writer.ViewableGenerationStarted += ACCViewableGenerationStartedEventHandler;

            writer.ViewableGenerationCompleted -= ACCViewableGeneratedEventHandler;
            writer.ViewableGenerationCompleted += ACCViewableGeneratedEventHandler;

            // When EventsController is null, this model never raises ExchangeUpdated.
            if (EventsController != null )
                EventsController.ExchangeModified += ExchangeModifiedEventHandler;
        }

        /// <summary>
        /// Raised synchronously on the caller's thread with the same args object, unlike the other
        /// events here.
        /// </summary>
        private void ExchangeModifiedEventHandler(object? sender, ExchangeUpdatedEventArgs exchangeUpdatedEventArgs)
        {
            ExchangeUpdated?.Invoke(this, exchangeUpdatedEventArgs);
        }

        /// <summary>
        /// Create a DataExchange from the given input
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public virtual async Task<Core.Models.DataExchange> CreateExchangeAsync(ExchangeInput exchange, CancellationToken cancellationToken = default)
        {
            return await writer.CreateExchangeAsync(exchange, cancellationToken);
        }

        #region Internal Methods

        /// <summary>
        /// Internal method to set reader
        /// </summary>
        /// <param name="reader"></param>
        internal void SetReader(IExchangeReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// Internal method to set writer
        /// </summary>
        /// <param name="writer"></param>
        internal void SetWriter(IExchangeWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Internal method to set SDK options
        /// </summary>
        /// <param name="sdkOptions"></param>
        internal void SetSDKOptions(SDKOptions sdkOptions)
        {
            _sDKOptions = sdkOptions;
        }

        /// <summary>
        /// Internal method to get exchange request.
        /// This is used by the host and to be used in case the client is setting the exchange request in their own way.
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        internal ExchangeCreateRequestBase GetExchangeRequest(ExchangeInput exchange)
        {
            // Attributes are copied into a new dictionary, so later changes to the input's
            // attributes do not reach the request.
            var  exchangeCreateRequestACC = new ExchangeCreateRequestACC
            {
                Host = _sDKOptions?.HostingProvider,
                Description = exchange.ExchangeDescription,
                Attributes = exchange.Attributes.ToDictionary(n => n.Key, n => n.Value),
                FolderPath = exchange.FolderPath,
                FileName = exchange.ExchangeTitle,
                ACCFolderURN = exchange.FolderID,
                ProjectId = exchange.ProjectID,
            };
            // Without a ProjectType on the input, the request keeps its default value.
            if(exchange.ProjectType.HasValue)
                exchangeCreateRequestACC.ProjectType = exchange.ProjectType.Value;
            
            return exchangeCreateRequestACC;
        }

        #endregion 
        #region Exchange Implementation Validation

        public virtual Task<IEnumerable<string>> ValidateCanUpdateExchangeAsync(Dictionary<string, object> parameters)
        {
            return writer.ValidateCanUpdateExchangeAsync(parameters);
        }

        public virtual Task<IEnumerable<string>> ValidateCanCreateExchangeAsync()
        {
            return writer.ValidateCanCreateExchangeAsync();
        }

        #endregion

        /// <summary>
        /// Update the exchange based on the given input
        /// </summary>
        /// <param name="exchangeItem"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public abstract Task UpdateExchangeAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken = default);

        /// <summary>
        /// Unload the given exchanges
        /// </summary>
        /// <param name="exchanges"></param>
        /// <returns></returns>
        public abstract Task<IEnumerable<string>> UnloadExchangesAsync(List<ExchangeItem> exchanges);

        public virtual Task<bool> DeleteExchangeAsync(ExchangeItem exchangeItem)
        {
            return writer.DeleteExchangeAsync(exchangeItem);
        }
        /// <summary>
        /// Retrieves an exchange from the parameterized input
        /// </summary>
        /// <param name="exchangeIdentifier"></param>
        /// <returns>DataExchange object</returns>
        /// <exception cref="DataExchangeReaderException"></exception>
        public virtual async Task<Core.Models.DataExchange> GetExchangeAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            return await reader.GetExchangeAsync(exchangeIdentifier); 
        }

        public virtual async Task<List<Core.Models.DataExchange>> GetLatestUpdatesForExchangesAsync(List<Core.Models.DataExchange> dataExchanges)
        {
            return await reader.GetLatestUpdatesForExchangesAsync(dataExchanges);
        }

        public virtual Task<bool> ValidateGetLatestExchangeDetailsAsync()
        {
            return reader.ValidateGetLatestExchangeDetailsAsync();
        }

        /// <summary>
        /// Get exchanges based on the search filter.
        /// Note: The hosting application should explicitly populate the search filter object in GetLatestExchangeDetails action
        /// </summary>
        /// <param name="exchangeSearchFilter">The search filter can be null in which case we call the exchange details with the input</param>
        /// <param name="dataExchanges"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public virtual async Task<List<Core.Models.DataExchange>> GetValidExchangesAsync(ExchangeSearchFilter exchangeSearchFilter, List<Core.Models.DataExchange> dataExchanges)
        {
            // The before and after events wrap the reader call. If the reader throws, the after
            // event is not raised.
            await RaiseBeforeGetExchangeEventAsync(exchangeSearchFilter);
            var _dataExchanges = await reader.GetValidExchangesAsync(exchangeSearchFilter, dataExchanges);
            await RaiseAfterGetExchangeEventAsync(exchangeSearchFilter, _dataExchanges);
            return _dataExchanges;
        }

        /// <summary>
        /// This function calls the Exchange.GetLatestExchangeDetails method defined by the end user.
        /// The end user's exchange details implementation is expected to fill in the blanks in Exchange.GetExchangeDetails(), so it can be used to create a new exchange
        /// </summary>
        /// <exception cref="DataExchangeReaderException"></exception>
        /// <remarks>
        /// The exchange object is expected to be populated with the following fields:
        /// 1. Exchange.GetExchangeDetails().ExchangeData - This is expected to have the following fields:
        ///     - ExchangeCombineState - This is the state of the exchange combine
        ///     - localCombineState - This is the local combine state of the exchange in the current document.
        ///         For example, if the exchange had 3 connectors associated with it and 1 of them has been deleted in the document, then it's local combine state would be "Unresolved"
        /// 2. Exchange.GetExchangeDetails().LoadStatus - This is the load status of the exchange.
        /// If the host hasn't populated the LoadStatus, SDK has no way to know if it's loaded or not
        /// </remarks>
        public async Task InvokeOnGetLatestExchangeDetailsAsync(object sender, ExchangeItem exchangeItem, CancellationToken cancellationToken = default)
        {
            try
            {
                // With no handlers attached this returns at once. Each handler returns a Task and
                // is called directly on this thread, with no Task.Run, so any synchronous part of
                // a handler runs before the next handler starts.
                if (GetLatestExchangeDetails != null)
                {
                    // All handlers share this one args instance and see each other's writes to it.
                    var args = new GetLatestExchangeDetailsEventArgs { ExchangeItem = exchangeItem, CancellationToken = cancellationToken };
                    var getLatestUpdateTasks = new List<Task>();
                    foreach (Func<GetLatestExchangeDetailsEventArgs,Task> exchangeDetailsTask in GetLatestExchangeDetails.GetInvocationList())
                    {
                        var task = exchangeDetailsTask(args);
                        getLatestUpdateTasks.Add(task);
                    }

                    // The handlers' tasks run concurrently. A handler that returns a null task
                    // makes WhenAll throw ArgumentException. The first failure is logged and
                    // rethrown to the caller.
                    await Task.WhenAll(getLatestUpdateTasks);
                }
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// This is the default implementation of Exchange.GetExchangeDetails that is executed when Host (Revit, Fusion, Inventor when they're added) calls the SDK via
        /// Exchange.GetExchangeDetails(input)
        /// </summary>
        /// <param name="exchangeItem"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="DataExchangeReaderException"></exception>
        public virtual async Task OnGetLatestExchangeDataAction(ExchangeItem exchangeItem, CancellationToken cancellationToken = default)
        {
            try
            {
                // Order: all before-handlers finish, then cancellation is checked, then the
                // details handlers run, then the after-handlers.
                if (BeforeGetLatestExchangeDetails != null)
                {
                    var handlers = BeforeGetLatestExchangeDetails.GetInvocationList().Cast<EventHandler>();
                    var tasks = handlers.Select(
                        eventHandler => Task.Run(() => eventHandler.Invoke(this, EventArgs.Empty))).ToArray();
                    await Task.WhenAll(tasks);
                }

                // The token is checked here only. After this point, cancellation depends on the
                // details handlers observing the token passed in their args.
                cancellationToken.ThrowIfCancellationRequested();

                await InvokeOnGetLatestExchangeDetailsAsync(this, exchangeItem, cancellationToken);

                if (AfterGetLatestExchangeDetails != null)
                {
                    var handlers = AfterGetLatestExchangeDetails.GetInvocationList()
                        .Cast<EventHandler<AfterGetLatestExchangeDetailsEventArgs>>();
                    
                    var tasks = handlers.Select(
                        eventHandler => Task.Run(() => eventHandler.Invoke(this, new AfterGetLatestExchangeDetailsEventArgs
                        {
                            ExchangeItem = exchangeItem
                        }))).ToArray();
                    
                    await Task.WhenAll(tasks);
                }
            }
            catch (OperationCanceledException exception)
            {
                _sDKOptions.Logger.Error(exception);
                throw;
            }
            catch (Exception ex)
            {
                _sDKOptions.Logger.Error(ex);
                throw;
            }
        }

        public virtual Task<bool> ValidateGetLatestExchangeAsync()
        {
            return reader.ValidateGetLatestExchangeAsync();
        }
    }
}
