using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Core
{
  /// <summary>
  /// Configuration options for the InteropBridge.
  /// </summary>
  public class InteropBridgeOptions
  {
    /// <summary>
    /// Gets or sets the Host Application Name.
    /// </summary>
    public string HostApplicationName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the Host Application Version.
    /// </summary>
    public string HostApplicationVersion { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the connector name.
    /// </summary>
    public string ConnectorName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the connector version.
    /// </summary>
    public string ConnectorVersion { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the connector root path.
    /// </summary>
    public string ConnectorRootPath { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the url where the user can provide feedback about the connector.
    /// </summary>
    public string FeedbackUrl { get; set; } = string.Empty;

    /// <summary>
    /// The deployment environment
    /// </summary>
    public string Environment { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the exchange update check frequency (in minutes).
    /// </summary>
    public double UpdateCheckFrequency { get; set; }

    /// <summary>
    /// Handle for the host's main window.
    /// </summary>
    public nint HostWindowHandle { get; set; } = IntPtr.Zero;

    // These are plugged in by the plugin

    public IAuth Auth { get; set; }
    public ILogger Logger { get; set; }
    public IHostingProvider HostingProvider { get; set; }
    public IEventsController EventsController { get; set; }
    public IFeatureFlagController FeatureFlagController { get; set; }

    /// <summary>
    /// Exchange decides whether Create builds an update poller: only the base read-only and
    /// read-write exchange models get one.
    /// </summary>
    public Autodesk.DataExchange.Core.Interface.IExchange Exchange { get; set; }
    /// <summary>
    /// Create hands Invoker to the ServiceRequestHandler it builds.
    /// </summary>
    public IMainThreadInvoker Invoker { get; set; }
    public Autodesk.DataExchange.UI.CustomForm.Interfaces.ICustomFormFactory CustomFormFactory { get; set; }
    public IHostDataProvider HostDataProvider { get; set; }
    /// <summary>
    /// Both flags default to false here, while ProcessManagerOptions defaults
    /// EnableHideUnhideExchange to true.
    /// </summary>
    public bool EnableTaskCancellation { get; set; } = false;
    public bool EnableHideUnhideExchange { get; set; } = false;

    //
    // These members are plugged in (when available) from the IClient
    //
    internal ADPAnalytics.IAdpAnalytics AdpAnalytics { get; set; }
    /// <summary>
    /// Create passes this straight through to the bridge options; being internal, it can only be
    /// set from inside this assembly, for example by FromClient.
    /// </summary>
    internal ProgressManager.Interfaces.IProgressStepsManager ProgressStepsManager { get; set; }

    /// <summary>
    /// Create an InteropBridgeOptions instance from the client
    /// </summary>
    public static InteropBridgeOptions FromClient(Interface.IClient client)
    {
      // client is expected to be a Client; the initializer reads clientImpl.SDKOptions with no
      // null check, so any other IClient implementation fails here.
      var clientImpl = client as Client;
      // FeedbackUrl, Environment, Exchange, Invoker, CustomFormFactory and HostDataProvider are
      // not taken from the client; Create fills the first two with defaults, and the rest stay
      // unset unless the caller assigns them.
      return new InteropBridgeOptions
      {
        HostApplicationName = clientImpl.SDKOptions.HostApplicationName,
        HostApplicationVersion = clientImpl.SDKOptions.HostApplicationVersion,
        ConnectorName = clientImpl.SDKOptions.ConnectorName,
        ConnectorVersion = clientImpl.SDKOptions.ConnectorVersion,
        ConnectorRootPath = clientImpl.SDKOptions.ConnectorRootPath,
        Auth = clientImpl.SDKOptions.AuthProvider,
        Logger = clientImpl.SDKOptions.Logger,
        HostingProvider = clientImpl.SDKOptions.HostingProvider,
        EventsController = clientImpl.EventsController,
        FeatureFlagController = clientImpl.FeatureFlagController,
        UpdateCheckFrequency = clientImpl.SDKOptions.UpdateCheckFrequency,
        AdpAnalytics = clientImpl.SDKOptions.AdpAnalytics,
        ProgressStepsManager = clientImpl.ProgressStepsManager
      };
    }
  }
}
