namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Handler of the page load events of a web browser control, with the event data of each.
    /// </summary>
    public interface ILoadHandlerEvents : IWebBrowserEvents
    {
        /// <summary>
        /// RegisterLoadHandler installs this handler through a CEFLoadHandlerProxy. Its calls
        /// receive the control itself rather than the IWebBrowser view, together with the control's
        /// own event data.
        /// </summary>
        void OnFrameLoadEnd(InvWebBrowserUserControl browser, InvFrameLoadEndEventArgs args);

        void OnFrameLoadStart(InvWebBrowserUserControl browser, InvFrameLoadStartEventArgs args);

        void OnLoadError(InvWebBrowserUserControl browser, InvLoadErrorEventArgs args);

        void OnLoadingStateChange(InvWebBrowserUserControl browser, InvLoadingStateChangedEventArgs args);
    }
}
