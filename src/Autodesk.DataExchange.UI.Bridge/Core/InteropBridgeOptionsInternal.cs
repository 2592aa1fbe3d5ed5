/*
 * Extends the public bridge options with the internal services the bridge runs on: transport
 * server, request handler, process manager, updates poller and session manager. The factory fills
 * the caller-set values through FromOptions, then assigns these service properties on the new
 * copy, so the caller's own options object never holds them.
 */
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Core
{
  internal class InteropBridgeOptionsInternal : InteropBridgeOptions
  {
    /// <summary>
    /// These are not copied by FromOptions, since the public options type has no such members; the
    /// factory sets them afterwards.
    /// </summary>
    internal ITransportServer TransportServer { get; set; }
    internal IServiceRequestHandler ServiceRequestHandler { get; set; }
    internal IProcessManager ProcessManager { get; set; }
    internal IExchangeUpdatesPoller ExchangeUpdatesPoller { get; set; }
    internal Insights.SessionManager.ISessionManager SessionManager { get; set; }

    /// <summary>
    /// Creates instance from options.
    /// </summary>
    internal static InteropBridgeOptionsInternal FromOptions(InteropBridgeOptions options)
    {
      // A shallow copy: references such as Auth, Logger and Exchange point to the same instances
      // as in the source, and any defaults written into FeedbackUrl or Environment before this
      // call are carried over.
      return new InteropBridgeOptionsInternal
      {
        HostApplicationName = options.HostApplicationName,
        HostApplicationVersion = options.HostApplicationVersion,
        ConnectorName = options.ConnectorName,
        ConnectorVersion = options.ConnectorVersion,
        ConnectorRootPath = options.ConnectorRootPath,
        FeedbackUrl = options.FeedbackUrl,
        Auth = options.Auth,
        Logger = options.Logger,
        HostingProvider = options.HostingProvider,
        EventsController = options.EventsController,
        FeatureFlagController = options.FeatureFlagController,
        Exchange = options.Exchange,
        Invoker = options.Invoker,
        CustomFormFactory = options.CustomFormFactory,
        HostWindowHandle = options.HostWindowHandle,
        HostDataProvider = options.HostDataProvider,
        Environment = options.Environment,
        EnableTaskCancellation = options.EnableTaskCancellation,
        EnableHideUnhideExchange = options.EnableHideUnhideExchange,
        UpdateCheckFrequency = options.UpdateCheckFrequency,
        ProgressStepsManager = options.ProgressStepsManager
      };
    }
  }
}
