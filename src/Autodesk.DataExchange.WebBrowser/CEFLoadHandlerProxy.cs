using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Handler of the page load events by a web browser control.
    /// This is an internal class that gets passed to the CEFSharp CEF user requests handler object.
    /// This object will persist for the lifetime of the CEF browser itself, hence it would be wise to keep it simple.
    /// </summary>
    internal class CEFLoadHandlerProxy : ILoadHandler
    {
        #region Construction

        /// <summary>
        /// Both references are fixed for the lifetime of the CEF browser; the setters are private.
        /// </summary>
        public CEFLoadHandlerProxy(InvWebBrowserUserControl ctrl, ILoadHandlerEvents handler)
        {
            Control = ctrl;
            Handler = handler;
        }

        #endregion // Construction

        #region ILoadHandler

        /// <summary>
        /// Called when the browser component has finished loading a frame.
        /// </summary>
        /// <param name="chromiumWebBrowser"></param>
        /// <param name="frameLoadEndArgs"></param>
        public void OnFrameLoadEnd(CefSharp.IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            // CefSharp calls these handlers on a CEF thread, not the WPF UI thread, so handlers
            // must marshal before touching UI. Each event is copied into Inv* args whose Browser
            // is the owning control; the chromiumWebBrowser argument is not passed on.
            InvFrameLoadEndEventArgs args = new InvFrameLoadEndEventArgs()
            {
                Url = frameLoadEndArgs.Url,
                HttpStatusCode = frameLoadEndArgs.HttpStatusCode,
                Browser = Control,
            };

            // A null Handler makes every load callback throw.
            Handler.OnFrameLoadEnd(Control, args);
        }

        /// <summary>
        /// Called when the browser component is starting to load a frame.
        /// </summary>
        /// <param name="chromiumWebBrowser"></param>
        /// <param name="frameLoadStartArgs"></param>
        public void OnFrameLoadStart(CefSharp.IWebBrowser chromiumWebBrowser, FrameLoadStartEventArgs frameLoadStartArgs)
        {
            InvFrameLoadStartEventArgs args = new InvFrameLoadStartEventArgs()
                                                  {
                                                      Url = frameLoadStartArgs.Url,
                                                      Browser = Control,
                                                  };

            Handler.OnFrameLoadStart(Control, args);
        }

        /// <summary>
        /// Called to report a load error.
        /// </summary>
        /// <param name="chromiumWebBrowser"></param>
        /// <param name="loadErrorArgs"></param>
        public void OnLoadError(CefSharp.IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs)
        {
            InvLoadErrorEventArgs args = new InvLoadErrorEventArgs()
            {
                ErrorText = loadErrorArgs.ErrorText,
                FailedUrl = loadErrorArgs.FailedUrl,
                ErrorCode = (ErrorCodes)loadErrorArgs.ErrorCode,
                Browser = Control,
            };

            Handler.OnLoadError(Control, args);
        }

        /// <summary>
        /// Called when the loading state has changed.
        /// This callback will be executed twice. 
        /// Once when loading is initiated either programmatically or by user action, 
        /// and once when loading is terminated due to completion, cancellation of failure.
        /// </summary>
        /// <param name="chromiumWebBrowser"></param>
        /// <param name="loadingStateChangedArgs"></param>
        public void OnLoadingStateChange(CefSharp.IWebBrowser chromiumWebBrowser, LoadingStateChangedEventArgs loadingStateChangedArgs)
        {
            // IsLoading is true on the call that starts a load and false on the call that ends it.
            InvLoadingStateChangedEventArgs args = new InvLoadingStateChangedEventArgs()
                                                       {
                                                           CanGoBack = loadingStateChangedArgs.CanGoBack,
                                                           CanGoForward = loadingStateChangedArgs.CanGoForward,
                                                           CanReload = loadingStateChangedArgs.CanReload,
                                                           IsLoading = loadingStateChangedArgs.IsLoading,
                                                           Browser = Control,
                                                       };

            Handler.OnLoadingStateChange(Control, args);
        }

        #endregion // ILoadHandler

        #region Properties

        public ILoadHandlerEvents Handler { get; private set; }
        public InvWebBrowserUserControl Control { get; private set; }

        #endregion // Properties
    }
}
