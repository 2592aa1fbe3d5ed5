namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// A handler of web browser events; it implements one or more of the interfaces below.
    /// </summary>
    public interface IWebBrowserEvents
    {
    }

    /// <summary>
    /// Changes of the browser's title, address and status text.
    /// </summary>
    public interface IWebBrowserTextEvents : IWebBrowserEvents
    {
        /// <summary>
        /// The control calls these on its dispatcher thread. It subscribes to the engine's title,
        /// address and status events only while a text handler is registered.
        /// </summary>
        void OnBrowserTitleChanged(string newTitle);

        void OnBrowserAddressChanged(string newAddress);

        void OnWindowStatusChanged(string newStatus);
    }

    /// <summary>
    /// Loading state and load errors of the browser.
    /// </summary>
    public interface IWebBrowserLoadingEvents : IWebBrowserEvents
    {
        /// <summary>
        /// errorCode is the engine's error enum name followed by its number in parentheses, for
        /// example "Aborted(-3)".
        /// </summary>
        void OnLoadError(IWebBrowser browser, IFrame frame, string errorCode, string errorText, string failedUrl);

        void OnLoadingStateChanged(IWebBrowser browser, bool canGoBack, bool canGoForward, bool isLoading);
    }

    /// <summary>
    /// Start and end of the load of each frame.
    /// </summary>
    public interface IWebBrowserFrameEvents : IWebBrowserEvents
    {
        /// <summary>
        /// The control calls these on its dispatcher thread. httpStatusCode is passed on as the
        /// engine reports it.
        /// </summary>
        void OnFrameLoadStart(IWebBrowser browser, IFrame frame, IFrameLoadTransition transition);

        void OnFrameLoadEnd(IWebBrowser browser, IFrame frame, int httpStatusCode);
    }

    /// <summary>
    /// Requests of the page that the host may answer: popups and authentication.
    /// </summary>
    public interface IWebBrowserRequestEvents : IWebBrowserEvents
    {
        /// <returns>true when the host handled the popup (the browser then opens none).</returns>
        bool OnBeforePopup(string targetUrl, string targetFrameName, bool userGesture, WindowOpenDisposition targetDisposition);

        /// <returns>true when the host will answer <paramref name="callback"/>.</returns>
        bool GetAuthCredentials(IWebBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
    }

    /// <summary>
    /// Commands and queries the page's script sends to the host object.
    /// </summary>
    public interface IWebBrowserJavaScriptCallEvents : IWebBrowserEvents
    {
        /// <summary>
        /// Page script reaches these through the default host object, on the dispatcher thread. The
        /// name always arrives trimmed and never blank.
        /// </summary>
        void OnCommandCall(string name, string jsonParameters);

        /// <summary>
        /// The returned text goes back to script. The async form resolves the script's promise with
        /// it.
        /// </summary>
        string OnQueryCall(string name, string jsonParameters);
    }

    /// <summary>
    /// Messages of the page's JavaScript console.
    /// </summary>
    public interface IWebBrowserJavaScriptConsoleMessageEvents : IWebBrowserEvents
    {
        /// <summary>
        /// Called on the dispatcher thread. level is mapped from the engine's severity, and unknown
        /// values become Disable.
        /// </summary>
        void OnJavaScriptConsoleMessage(LogSeverity level, string message, string source, int line);
    }
}
