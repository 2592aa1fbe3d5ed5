using System;
using System.Windows.Controls;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// The CefSharp browser behind InvWebBrowserUserControl, WinForms or WPF hosted alike.
    /// </summary>
    internal interface ICefSharpBrowser : CefSharp.IWebBrowser
    {
        /// <summary>
        /// Places the browser in the given panel.
        /// </summary>
        void InstallWithin(Panel holder);

        /// <summary>
        /// Detaches the browser's own event handlers.
        /// </summary>
        void Cleanup();

        /// <summary>
        /// The proxy that relays CEF load events to the control's handler.
        /// </summary>
        CEFLoadHandlerProxy LoadEventsHandler { get; set; }

        /// <summary>
        /// Raised when the browser's IsInitialized value changes.
        /// </summary>
        event EventHandler IsInitializedChanged;

        /// <summary>
        /// Raised when the browser's address changes; the CefSharp args are passed on unchanged.
        /// </summary>
        event EventHandler<CefSharp.AddressChangedEventArgs> BrowserAddressChanged;

        event EventHandler<CefSharp.TitleChangedEventArgs> BrowserTitleChanged;
    }
}
