using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Core
{
  /// <summary>
  /// Provides factory methods for creating and managing InteropBridge instances.
  /// </summary>
  public static class InteropBridgeFactory
  {
    /// <summary>
    /// Creates a new instance of <see cref="IInteropBridge"/> using the specified options.
    /// </summary>
    /// <param name="options">The options to configure the InteropBridge. Cannot be null.</param>
    /// <returns>An initialized <see cref="IInteropBridge"/> instance.</returns>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="options"/> is null.</exception>
    public static IInteropBridge Create(InteropBridgeOptions options)
    {
      options = options ?? throw new ArgumentNullException(nameof(options));
      // Defaults are written back into the caller's options object, so they land before
      // FromOptions copies it and stay visible to the caller afterwards.
      if (string.IsNullOrEmpty(options.FeedbackUrl))
      {
        options.FeedbackUrl = "https://feedback.example/jfe/form/SURVEY_ID";
      }
      if (string.IsNullOrEmpty(options.Environment))
      {
        options.Environment = Autodesk.DataExchange.Core.Models.Constants.Env;
      }

      // The copy is taken after defaulting but before the dependencies below are built; those are
      // set only on the internal copy, never on the caller's options.
      var opts = InteropBridgeOptionsInternal.FromOptions(options);

      // dependencies
      var transport = new TransportServer();
      // The caller-supplied Invoker is the only option the request handler receives here, together
      // with the transport created just above.
      var serviceRequestHandler = new ServiceRequestHandler(invoker: options.Invoker, transport);
      var processManager = new ProcessManager(uiProcess: null);

      var sessionManager = Autodesk.DataExchange.Insights.SessionManager.SessionManager.GetInstance();

      // apply dependencies
      opts.TransportServer = transport;
      opts.ServiceRequestHandler = serviceRequestHandler;
      opts.ProcessManager = processManager;
      opts.SessionManager = sessionManager;
      opts.ProgressStepsManager = options.ProgressStepsManager;
      opts.ExchangeUpdatesPoller = CreateExchangeUpdatesPollerInstance(options);

      // create
      return new InteropBridge(opts);
    }

    private static IExchangeUpdatesPoller CreateExchangeUpdatesPollerInstance( InteropBridgeOptions options) {

      // Only the two base exchange model types get a poller; any other IExchange, or a null
      // Exchange, leaves ExchangeUpdatesPoller null.
      if (options.Exchange is Autodesk.DataExchange.BaseModels.BaseReadOnlyExchangeModel ||
        options.Exchange is Autodesk.DataExchange.BaseModels.BaseReadWriteExchangeModel)
        return new ExchangeUpdatesPoller( options.Exchange, options.Logger, options.FeatureFlagController);

      return null;
    }

    /// <summary>
    /// Asynchronously disposes of the specified <see cref="IInteropBridge"/> instance.
    /// </summary>
    /// <param name="bridge">The bridge to dispose. Cannot be null.</param>
    /// <returns>A task that represents the asynchronous dispose operation.</returns>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="bridge"/> is null.</exception>
    public static async Task DestroyAsync(IInteropBridge bridge)
    {
      if (bridge == null)
      {
        throw new ArgumentNullException(nameof(bridge));
      }

      await bridge.DestroyAsync();
    }
  }
}
