/*
 * Connects a host application to a separate connector UI process over a transport server. The
 * constructor takes its collaborators from the options and fills in defaults. InitializeAsync then
 * starts the server, builds an ApplicationRegistry of shared services, registers message handlers
 * that match the exchange's read and write abilities and initializes the process manager. After
 * that, LaunchConnectorUiAsync starts the UI and the optional updates poller. Server, client and
 * message events are re-raised on the main thread through the invoker, and exchange updates from
 * the poller or the events controller are passed to the request handler as exchanges to mark as
 * updated.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Handlers;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.BaseModels;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.UI.Core.EventArgs;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Resources.Properties;

namespace Autodesk.DataExchange.UI.Core
{
    internal class InteropBridge : IInteropBridge
    {
        #region Events
        /// <summary>
        /// Triggered when a message is received or processed.
        /// </summary>
        public event EventHandler<MessageStateChangedEventArgs> MessageStateChanged;

        /// <summary>
        /// Triggered when server state is changed.
        /// </summary>
        public event EventHandler<ServerStateChangedEventArgs> ServerStateChanged;

        /// <summary>
        /// Triggered when client state is changed.
        /// </summary>
        public event EventHandler<ClientStateChangedEventArgs> ClientStateChanged;
        #endregion

        #region CTOR
        internal InteropBridge(InteropBridgeOptionsInternal options)
        {
            // These four collaborators are mandatory; a missing one fails construction with an
            // ArgumentException whose message is the option name.
            this.options = options ?? throw new ArgumentNullException(nameof(options));
            this.server = options.TransportServer ?? throw new ArgumentException(nameof(this.options.TransportServer));
            this.handler = options.ServiceRequestHandler ?? throw new ArgumentException(nameof(this.options.ServiceRequestHandler));
            this.processManager = options.ProcessManager ?? throw new ArgumentException(nameof(this.options.ProcessManager));
            this.invoker = options.Invoker ?? throw new ArgumentException(nameof(this.options.Invoker));
            
            // Defaults are written back into the options object, so later reads of
            // CustomFormFactory and HostDataProvider, including the registrations in
            // BuildServiceProvider, never see null.
            if (this.options.CustomFormFactory == null)
            {
                this.options.CustomFormFactory = new CustomForm.DefaultCustomFormFactory();
            }

            if(this.options.HostDataProvider == null)
            {
                this.options.HostDataProvider = new BaseHostDataProvider();
            }

            
            // The poller is optional; when given, its updates are routed to
            // HandleExchangeModifiedViaPoller, and it is started later in LaunchConnectorUiAsync.
            if(options.ExchangeUpdatesPoller!=null)
            {
                this.exchangeUpdatesPoller = options.ExchangeUpdatesPoller;
                this.exchangeUpdatesPoller.ExchangesModified += HandleExchangeModifiedViaPoller;
            }

            // Progress updates are only listened for when the exchange is a BaseExchangeModel with
            // a client and a progress steps manager; other exchanges get no listener.
            var exchange = this.options.Exchange as BaseExchangeModel;
            if (exchange != null && exchange.Client != null && exchange.Client.ProgressStepsManager != null) {
                var progressUpdateListener = new EventArgs.ProgressUpdateListener(this);
                exchange.Client.ProgressStepsManager.RegisterProgressUpdateListener(progressUpdateListener);
            }
        }
        #endregion CTOR

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the exchange process is already initialized or not.
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the client is already connected to the server.
        /// </summary>
        public bool ClientConnected => server.Connected;

        /// <summary>
        /// Gets the exchange invoker.
        /// </summary>
        public IMainThreadInvoker Invoker => invoker;

        /// <summary>
        /// Read from the process manager on each access rather than stored here.
        /// </summary>
        public IntPtr UiWindowHandle => processManager.UiWindowHandle;
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Initializes the exchange process.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public async Task InitializeAsync()
        {
            // Initialization runs once; a second call throws, and Initialized only becomes true at
            // the very end, after the process manager has succeeded.
            if (Initialized)
            {
                throw new InvalidOperationException("InteropBridge already initialized");
            }

            LogConnectorDetails();

            // Client handlers are attached before the server starts so a connection made right
            // after StartAsync is not missed.
            server.ClientConnected += HandleClientConnected;
            server.ClientDisconnected += HandleClientDisconnected;

            await server.StartAsync();

            // The server-state notification is posted to the main thread and not awaited, so
            // initialization continues without waiting for subscribers.
            this.invoker.InvokeAsync(() =>
            {
                var connectionString = this.server.ConnectionString;
                var eventArgs = new ServerStateChangedEventArgs(true, connectionString);
                this.ServerStateChanged?.Invoke(this, eventArgs);
                return Task.FromResult(true);
            });

            handler.MessageReceived += HandleMessageReceived;
            handler.MessageProcessed += HandleMessageProcessed;
            // The registry must be built before handlers are registered, since
            // RegisterMessageHandlers throws without it and the handlers take it; building it also
            // sets applicationMode, which is used just below.
            BuildServiceProvider();
            RegisterMessageHandlers();

            // ApplicationMode is sent as the lower-cased enum name; for example
            // ApplicationMode.ReadOnly becomes "readonly".
            var processManagerOptions = new ProcessManagerOptions()
            {
                ConnectorName = this.options.ConnectorName,
                ConnectorVersion = this.options.ConnectorVersion,
                HostApplicationName = this.options.HostApplicationName,
                HostApplicationVersion = this.options.HostApplicationVersion,
                FeedbackUrl = this.options.FeedbackUrl,
                ConnectionString = server.ConnectionString,
                ConnectorRootPath = this.options.ConnectorRootPath,
                ApplicationMode = applicationMode.ToString().ToLower(),
                Environment = this.options.Environment,
                HostWindowHandle = this.options.HostWindowHandle,
                EnableTaskCancellation = this.options.EnableTaskCancellation,
                EnableHideUnhideExchange = this.options.EnableHideUnhideExchange
            };

            try
            {
                await processManager.InitializeAsync(processManagerOptions);
                this.options.Logger?.Information("Config file path: " + processManager.ConfigFilePath, nameof(InitializeAsync));
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown, leaving Initialized false.
                this.options.Logger?.Error("Failed to initialize process manager", nameof(InitializeAsync));
                this.options.Logger?.Error(ex);
                throw;
            }
            var eventController = this.options.EventsController;
            // The events controller is optional; its exchange updates go to
            // HandleExchangeModifiedViaL3.
            if (eventController != null)
            {
                eventController.ExchangeModified += HandleExchangeModifiedViaL3;
            }

            Initialized = true;
        }

        /// <summary>
        /// Launch the exchange process.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public async Task LaunchConnectorUiAsync()
        {
            // Launching requires a completed InitializeAsync; the error is logged before it is
            // thrown.
            if (!Initialized)
            {
                options.Logger?.Error("InteropBridge not initialized", nameof(LaunchConnectorUiAsync));
                throw new InvalidOperationException("InteropBridge not initialized");
            }

            try
            {
                await processManager.LaunchAsync();
                // Polling starts only after the UI process launches; the poller rejects a
                // frequency of 60 seconds or less, so such a value leaves polling off without an
                // error here.
                exchangeUpdatesPoller?.StartPolling(options.UpdateCheckFrequency);
                options.Logger?.Information($"Connector UI process ID: {processManager.ProcessId}", nameof(LaunchConnectorUiAsync));
            }
            catch (Exception ex)
            {
                options.Logger?.Error("Failed to launch Connector UI process", nameof(LaunchConnectorUiAsync));
                options.Logger?.Error(ex);
                throw;
            }
        }

        public async Task DestroyAsync()
        {
            // The close request is sent before the server stops, while the transport is still
            // running.
            this.handler.SetWindowState(Enums.WindowState.Close);
            await server.StopAsync();
        }

        #region User action helpers

        /// <summary>
        /// These helpers forward directly to the request handler, with no Initialized check.
        /// </summary>
        public void SetWindowState(Enums.WindowState windowState)
        {
            this.handler.SetWindowState(windowState);
        }

        public void RefreshExchangeList()
        {
            this.handler.RefreshExchangeList();
        }

        public void SetDocumentName(string documentName)
        {
            this.handler.SetDocumentName(documentName);
        }

        public void SetExchangeName(string exchangeName)
        {
            this.handler.SetExchangeName(exchangeName);
        }

        public void SendNotification(string message, Enums.Severity severity, int timeoutMs = 5000, string link = null, string linkText = null)
        {
            this.handler.SendNotification(message, severity, timeoutMs, link, linkText);
        }

        public void InvalidateCustomForm(string formId)
        {
            this.handler.InvalidateCustomForm(formId);
        }

        public void UpdateProgressStep(string stepId, double percentage)
        {
            this.handler.UpdateProgressStep(stepId, percentage);
        }

        #endregion User action helpers

        #endregion Public Methods
        /// <summary>
        /// Returns null until InitializeAsync has built the registry.
        /// </summary>
        internal IApplicationRegistry GetApplicationRegistry()
        {
            return this.registry;
        }

        private void HandleClientDisconnected(object sender, ClientDisconnectedEventArgs e)
        {
            // Client and message notifications are re-raised through the invoker so subscribers
            // run on the main thread; the invoker's task is not awaited.
            this.invoker.InvokeAsync(() =>
            {
                ClientStateChanged?.Invoke(this, new ClientStateChangedEventArgs(false));
                return Task.FromResult(true);
            });
        }

        private void HandleClientConnected(object sender, ClientConnectedEventArgs e)
        {
            this.invoker.InvokeAsync(() =>
            {
                ClientStateChanged?.Invoke(this, new ClientStateChangedEventArgs(true));
                return Task.FromResult(true);
            });
        }

        private void HandleMessageReceived(object sender, MessageEventArgs e)
        {
            this.invoker.InvokeAsync(() =>
            {
                // Message text comes from ToString on the message and is null when the args or the
                // message is null.
                MessageStateChangedEventArgs args = new MessageStateChangedEventArgs(e?.Message?.ToString(), MessageState.Received);
                MessageStateChanged?.Invoke(this, args);
                return Task.FromResult(true);
            });
        }

        private void HandleMessageProcessed(object sender, MessageEventArgs e)
        {
            this.invoker.InvokeAsync(() =>
            {
                MessageStateChangedEventArgs args = new MessageStateChangedEventArgs(e?.Message?.ToString(), MessageState.Processed);
                MessageStateChanged?.Invoke(this, args);
                return Task.FromResult(true);
            });
        }


        private void HandleExchangeModifiedViaL3(object sender, ExchangeUpdatedEventArgs eventData) {
            // A single exchange ID is wrapped in a one-item list; a null eventData yields a list
            // holding one null.
            List<string> exchangesStatus = new List<string>() { eventData?.ExchangeID };
            this.handler.MarkExchangesAsUpdated(exchangesStatus);
        }

        private void HandleExchangeModifiedViaPoller(object sender, ExchangesModifiedEventArgs eventData)
        {
            // Exchanges are marked before the notification text is built.
            handler.MarkExchangesAsUpdated(eventData.ExchangeIds);

            string notificationMessage;
            var exchangesUpdatedCount = eventData.ExchangeNames.Count();
            var firstExchangeNameUpdated = eventData.ExchangeNames.FirstOrDefault();
            // One name uses the single-exchange text; two or more use the multiple-exchange text
            // with the first name and the count of the others, so names A, B and C give A and 2.
            // An empty list also takes the single branch, with a null name.
            if (exchangesUpdatedCount < 2)
            {
                notificationMessage = string.Format(Resources.Properties.Resources.SingleExchangeUpdatedInBackground, firstExchangeNameUpdated);
            }
            else
            {
                notificationMessage = string.Format(Resources.Properties.Resources.MultipleExchangesUpdatedInBackground, firstExchangeNameUpdated, exchangesUpdatedCount - 1);
            }
            
            // Uses the default 5000 ms timeout and no link.
            SendNotification(notificationMessage,Enums.Severity.Info);
        }

        private void RegisterMessageHandlers()
        {
            // Requires BuildServiceProvider to have run first.
            if (this.registry == null)
            {
                throw new InvalidOperationException("ServiceProvider is not built");
            }

            this.handler.RegisterMessageHandler(new GetAccessTokenHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetExchangeNameHandler(this.registry));
            this.handler.RegisterMessageHandler(new ShowLogFileHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetExchangeLinkHandler(this.registry));
            this.handler.RegisterMessageHandler(new ViewExchangeOnWebHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetExchangeThumbnailUrlHandler(this.registry));
            this.handler.RegisterMessageHandler(new CancelOperationHandler(this.registry));
            this.handler.RegisterMessageHandler(new SetUiWindowHandleHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetExchangesHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetProgressStepsHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetExchangeCategoriesHandler(this.registry));
            // This first group is registered for every exchange; only this handler also receives
            // the connector name and version.
            this.handler.RegisterMessageHandler(new CheckConnectorUpdatesHandler(this.registry, this.options.ConnectorName, this.options.ConnectorVersion));
            
            IExchange exchange = this.registry.GetService<IExchange>();
            // Load, unload, latest, select and visibility handlers need an exchange plus a
            // registered reader.
            if ((exchange != null) && (this.registry.HasService<IExchangeReader>()))
            {
                this.handler.RegisterMessageHandler(new LoadExchangeHandler(this.registry));
                this.handler.RegisterMessageHandler(new UnloadExchangesHandler(this.registry));
                this.handler.RegisterMessageHandler(new GetLatestExchangeHandler(this.registry));
                this.handler.RegisterMessageHandler(new SelectElementsHandler(this.registry));
                this.handler.RegisterMessageHandler(new SetExchangeVisibilityHandler(this.registry));
            }

            // Create, update and delete handlers need an exchange plus a registered writer; a
            // hybrid exchange gets both groups.
            if ((exchange != null) && (this.registry.HasService<IExchangeWriter>()))
            {
                this.handler.RegisterMessageHandler(new CreateExchangeHandler(this.registry));
                this.handler.RegisterMessageHandler(new UpdateExchangeHandler(this.registry));
                this.handler.RegisterMessageHandler(new DeleteExchangesHandler(this.registry));
            }

            // Custom form handlers are registered regardless of the exchange's abilities.
            this.handler.RegisterMessageHandler(new GetCustomFormHandler(this.registry));
            this.handler.RegisterMessageHandler(new InvalidateFormHandler(this.registry));
            this.handler.RegisterMessageHandler(new ValidateInputHandler(this.registry));
            this.handler.RegisterMessageHandler(new DestroyCustomFormHandler(this.registry));
            this.handler.RegisterMessageHandler(new GetCustomInputContentHandler(this.registry));
            this.handler.RegisterMessageHandler(new HandleFormSubmissionHandler(this.registry));

        }

        private void BuildServiceProvider()
        {
            // Built at most once; later calls keep the existing registry and applicationMode.
            if (this.registry == null)
            {
                this.registry = new ApplicationRegistry();
                // The bridge registers itself, so handlers resolving IInteropBridge get this
                // instance.
                this.registry.AddSingleton<IInteropBridge>(this);
                this.registry.AddSingleton<IAuth>(this.options.Auth);
                this.registry.AddSingleton<ITransportServer>(this.server);
                this.registry.AddSingleton<IServiceRequestHandler>(this.handler);
                this.registry.AddSingleton<IProcessManager>(this.processManager);
                this.registry.AddSingleton<IHostingProvider>(this.options.HostingProvider);
                this.registry.AddSingleton<ILogger>(this.options.Logger);
                this.registry.AddSingleton<CustomForm.Interfaces.ICustomFormFactory>(this.options.CustomFormFactory);
                this.registry.AddSingleton<IHostDataProvider>(this.options.HostDataProvider);
                this.registry.AddSingleton<IHttpClientWrapper>(new HttpClientWrapper());
                // Without an explicit type argument, these register under the declared types of
                // the option properties.
                this.registry.AddSingleton(this.options.SessionManager);
                this.registry.AddSingleton(this.options.ProgressStepsManager);
                if (this.options.EventsController != null)
                {
                    this.registry.AddSingleton(this.options.EventsController);
                }

                IExchange exchange = this.options.Exchange;
                IExchangeReader exchangeReader = exchange as IExchangeReader;
                IExchangeWriter exchangeWriter = exchange as IExchangeWriter;

                this.registry.AddSingleton(this.options.Exchange);

                // Mode follows the exchange's interfaces: a reader alone gives ReadOnly, a writer
                // alone gives ReadWrite and both give Hybrid; with neither, the field keeps its
                // Hybrid default.
                if (exchangeReader != null)
                {
                    this.applicationMode = ApplicationMode.ReadOnly;
                    this.registry.AddSingleton<IExchangeReader>(exchangeReader);
                }

                if (exchangeWriter != null)
                {
                    this.applicationMode = ApplicationMode.ReadWrite;
                    this.registry.AddSingleton<IExchangeWriter>(exchangeWriter);
                }

                if( exchangeReader !=null && exchangeWriter != null)
                {
                    this.applicationMode = ApplicationMode.Hybrid;
                }

                // The provider is built from the registrations made so far, so this call comes
                // last.
                this.registry.BuildServiceProvider();
            }
        }

        private void LogConnectorDetails()
        {
            string singleEqualSignsLine = "********************************************************************************";
            // The logger is used without a null check here, so InitializeAsync, which calls this
            // first, needs a logger in the options.
            this.options.Logger.Information(singleEqualSignsLine, nameof(LogConnectorDetails));
            this.options.Logger.Information($"Connector Name: {this.options.ConnectorName}, Connector Version: {this.options.ConnectorVersion}", nameof(LogConnectorDetails));
            this.options.Logger.Information(singleEqualSignsLine, nameof(LogConnectorDetails));
        }

        #region Fields
        private readonly InteropBridgeOptionsInternal options;

        /// <summary>
        /// Null until BuildServiceProvider runs during InitializeAsync.
        /// </summary>
        private ApplicationRegistry registry;

        /// <summary>
        /// Stays Hybrid when the exchange implements neither reader nor writer.
        /// </summary>
        private ApplicationMode applicationMode = ApplicationMode.Hybrid;

        private ITransportServer server;

        private IServiceRequestHandler handler;

        private IProcessManager processManager;
        
        private IMainThreadInvoker invoker;

        /// <summary>
        /// Null when no poller was supplied; calls on it use the null-conditional operator.
        /// </summary>
        private IExchangeUpdatesPoller exchangeUpdatesPoller;
        #endregion Fields
    }
}
