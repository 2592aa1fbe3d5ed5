using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Extensions;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Exchange = Autodesk.DataExchange.Core.Models.DataExchange;

namespace Autodesk.DataExchange.BaseModels
{
    public abstract class BaseWriteOnlyExchangeModel : BaseExchangeModel, IExchangeWriter
    {

        private IClient _client;
        private IExchangeWriter writer;

        /// <summary>
        /// Event raised before exchange is created
        /// </summary>
        public event EventHandler<BeforeCreateExchangeEventArgs>? BeforeCreateExchange;

        /// <summary>
        /// Event raised after exchange is created
        /// </summary>
        public event EventHandler<AfterCreateExchangeEventArgs>? AfterCreateExchange;

        /// <summary>
        /// Event raised when viewable generation of exchange is completed
        /// </summary>
        public event EventHandler? ViewableGenerationCompleted;

        /// <summary>
        /// Event raised when viewable generation of exchange is started
        /// </summary>
        public event EventHandler? ViewableGenerationStarted;

        /// <summary>
        /// Runs as async void because it is hooked to a plain event. The catch must stay, since an
        /// exception escaping an async void method is not observed by the raiser and can end the
        /// process. The raiser resumes at the first await, so it never waits for subscribers to
        /// finish.
        /// </summary>
        private async void ACCViewableGenerated (object? sender, EventArgs e)
        {
            try
            {
                if (ViewableGenerationCompleted != null)
                {
                    // GetInvocationList takes a snapshot, so handlers added or removed during
                    // dispatch only affect later raises. Each subscriber runs concurrently on the
                    // thread pool, so no order between them is kept.
                    var subscribers =ViewableGenerationCompleted.GetInvocationList().Cast<EventHandler>();
                    var tasks = subscribers.Select(
                    subscriber => Task.Run(() => subscriber.Invoke(this, e))).ToArray();
                    // If several subscribers throw, the await rethrows only the first, and only
                    // that one is logged. The rest still run to completion.
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception); 
            }
        }
        private async void ACCViewableGenerationStarted(object? sender, EventArgs e)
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
        /// Forwards the writer's event with this model as sender, in the same concurrent,
        /// fire-and-forget way as the viewable handlers.
        /// </summary>
        private async void ExchangeCreationStarted(object? sender, BeforeCreateExchangeEventArgs beforeCreateExchangeEventArgs)
        {
            try
            {
                if (BeforeCreateExchange != null)
                {
                    var handlers = BeforeCreateExchange.GetInvocationList().Cast<EventHandler<BeforeCreateExchangeEventArgs>>();
                    var tasks = handlers.Select(
                        action => Task.Run(() => action.Invoke(this, beforeCreateExchangeEventArgs))).ToArray();
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception); 
            }
        }
        private async void AfterExchangeCreatedEventHandler(object? sender, AfterCreateExchangeEventArgs afterCreateExchangeEventArgs)
        {
            try
            {
                if (AfterCreateExchange != null)
                {
                    var handlers = AfterCreateExchange.GetInvocationList().Cast<EventHandler<AfterCreateExchangeEventArgs>>();
                    var tasks = handlers.Select(
                        action => Task.Run(() => action.Invoke(this, afterCreateExchangeEventArgs))).ToArray();
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions.Logger.Error(exception); 
            }
        }
        
        public override IClient Client
        {
            get => _client;
            // The value must not be null, as the unsubscribe below would throw.
            protected internal set
            {
                _client = value;
                // Removing before adding keeps exactly one subscription when the same client is
                // assigned more than once.
                _client.ViewableGenerationStarted -= ACCViewableGenerationStarted;
                _client.ViewableGenerationStarted += ACCViewableGenerationStarted;

                _client.ViewableGenerationCompleted -= ACCViewableGenerated;
                _client.ViewableGenerationCompleted += ACCViewableGenerated;
            }
        }

        /// <summary>
        /// This constructor will be called by the host to create a model instance. This must not be marked as internal or private.
        /// We need to explicitly define the constructor here for the users of this SDK.
        /// </summary>
        /// <param name="client"></param>
        public BaseWriteOnlyExchangeModel(IClient client) : base(client) 
        {
            // The model relays the writer's four events under its own name. Removing before adding
            // leaves one subscription per event.
            writer = new ExchangeWriter(client);
            writer.BeforeCreateExchange -= ExchangeCreationStarted;
            writer.BeforeCreateExchange += ExchangeCreationStarted;
            writer.AfterCreateExchange -= AfterExchangeCreatedEventHandler;
            writer.AfterCreateExchange += AfterExchangeCreatedEventHandler;
            
            writer.ViewableGenerationStarted -= ACCViewableGenerationStarted;
            writer.ViewableGenerationStarted += ACCViewableGenerationStarted;

            writer.ViewableGenerationCompleted -= ACCViewableGenerated;
            writer.ViewableGenerationCompleted += ACCViewableGenerated;
        }

        /// <summary>
        /// Create a DataExchange from the given input
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public virtual async Task<Exchange> CreateExchangeAsync(ExchangeInput exchange, CancellationToken cancellationToken = default)
        {
            // BeforeCreateExchange and AfterCreateExchange reach this model's subscribers through
            // the handlers hooked in the constructor.
            return await writer.CreateExchangeAsync(exchange, cancellationToken);
        }

        #region Internal Methods
        /// <summary>
        /// Internal method to set writer
        /// </summary>
        /// <param name="writer"></param>
        internal void SetWriter(IExchangeWriter writer)
        {
            // Only the field is swapped here. Event hookups made in the constructor stay on the
            // previous writer.
            this.writer = writer;
        }
        /// <summary>
        /// Internal method to SDK options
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
            // Host is null when SDK options were never set. ExchangeTitle becomes the file name,
            // and FolderID becomes the folder URN.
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

        public  virtual Task<bool> DeleteExchangeAsync(ExchangeItem exchangeItem)
        {
            return writer.DeleteExchangeAsync(exchangeItem);
        }
    }
}
