/*
 * Loading-event handler whose two methods do nothing; both are virtual so a subclass can override
 * only the one it needs.
 */
using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    public class NoOpWebBrowserLoadingHandler : IWebBrowserLoadingEvents
    {
        public virtual void OnLoadError(IWebBrowser browser, IFrame frame, string errorCode, string errorText, string failedUrl)
        {

        }

        public virtual void OnLoadingStateChanged(IWebBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        {

        }
    }
}
