/*
 * CefSharp life-span handler whose only active decision is about popups: OnBeforePopup runs the
 * registered IWebBrowserRequestEvents on the WPF Dispatcher's thread and passes it CefSharp's
 * window disposition translated into the library's own enum. The owner must set Dispatcher,
 * WebBrowser and RequestEvents before popups are handled; until then popups follow CefSharp's
 * default behaviour. The close and creation callbacks do nothing.
 */
using CefSharp;
using System.Windows.Threading;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class InvLifeSpanHandler : ILifeSpanHandler
    {
        /// <inheritdoc />
        public bool DoClose(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser)
        {
            // False lets CefSharp carry on with its normal close.
            return false;
        }

        /// <inheritdoc />
        public void OnAfterCreated(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser)
        {
        }

        /// <inheritdoc />
        public void OnBeforeClose(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser)
        {
        }

        /// <inheritdoc />
        public bool OnBeforePopup(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, string targetUrl,
            string targetFrameName, CefSharp.WindowOpenDisposition targetDisposition, bool userGesture,
            IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings,
            ref bool noJavascriptAccess, out CefSharp.IWebBrowser newBrowser)
        {
            // No replacement browser is ever supplied, so an allowed popup is created by CefSharp
            // itself.
            newBrowser = null;
            // Without all collaborators, or once the browser is disposed, false is returned and
            // CefSharp opens the popup by its default rules.
            if (RequestEvents == null || WebBrowser == null || WebBrowser.IsDisposed || Dispatcher == null)
                return false;

            // Invoke blocks this CEF thread until the handler has run on the Dispatcher's thread,
            // and its result becomes the answer: true cancels the popup.
            return Dispatcher.Invoke(() =>
            {
                return RequestEvents.OnBeforePopup(targetUrl, targetFrameName, userGesture,
                    ToWindowOpenDisposition(targetDisposition));
            });
        }

        private static WindowOpenDisposition ToWindowOpenDisposition(CefSharp.WindowOpenDisposition disposition)
        {
            switch (disposition)
            {
                case CefSharp.WindowOpenDisposition.Unknown: return WindowOpenDisposition.Unknown;
                case CefSharp.WindowOpenDisposition.CurrentTab: return WindowOpenDisposition.CurrentTab;
                case CefSharp.WindowOpenDisposition.SingletonTab: return WindowOpenDisposition.SingletonTab;
                case CefSharp.WindowOpenDisposition.NewForegroundTab: return WindowOpenDisposition.NewForegroundTab;
                case CefSharp.WindowOpenDisposition.NewBackgroundTab: return WindowOpenDisposition.NewBackgroundTab;
                case CefSharp.WindowOpenDisposition.NewPopup: return WindowOpenDisposition.NewPopup;
                case CefSharp.WindowOpenDisposition.NewWindow: return WindowOpenDisposition.NewWindow;
                case CefSharp.WindowOpenDisposition.SaveToDisk: return WindowOpenDisposition.SaveToDisk;
                case CefSharp.WindowOpenDisposition.OffTheRecord: return WindowOpenDisposition.OffTheRecord;
                case CefSharp.WindowOpenDisposition.IgnoreAction: return WindowOpenDisposition.IgnoreAction;
                // Any value not listed maps to Unknown.
                default:
                    return WindowOpenDisposition.Unknown;
            }
        }

        public Dispatcher Dispatcher { get; set; }

        public IWebBrowser WebBrowser { get; set; }

        public IWebBrowserRequestEvents RequestEvents { get; set; }
    }
}
