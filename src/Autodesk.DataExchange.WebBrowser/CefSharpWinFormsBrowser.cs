/*
 * Puts CefSharp's WinForms ChromiumWebBrowser behind ICefSharpBrowser so it can be shown inside a
 * WPF Panel. InstallWithin places it there through a WindowsFormsHost. The constructor subscribes
 * to the initialization, title and address events. Those handlers forward the original event args
 * with this browser as the sender. Cleanup detaches the same three handlers. Setting
 * LoadEventsHandler also installs the proxy as CefSharp's LoadHandler.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using CefSharp;
using CefSharp.WinForms;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class CefSharpWinFormsBrowser : ChromiumWebBrowser, ICefSharpBrowser
    {
        #region Construction

        /// <summary>
        /// Passing an empty string starts the browser with no address loaded.
        /// </summary>
        public CefSharpWinFormsBrowser() : base(string.Empty)
        {
            IsBrowserInitializedChanged += OnIsBrowserInitializedChanged;
            TitleChanged += OnBrowserTitleChanged;
            AddressChanged += OnBrowserAddressChanged;
        }

        #endregion // Construction

        #region ICefSharpBrowser

        public void InstallWithin(Panel holder)
        {
            // A WinForms control cannot be a child of a WPF panel, so each call wraps it in a new
            // WindowsFormsHost.
            WindowsFormsHost newHost = new WindowsFormsHost();

            holder.Children.Add(newHost);
            newHost.Child = this;
        }

        public void Cleanup()
        {
            IsBrowserInitializedChanged -= OnIsBrowserInitializedChanged;
            TitleChanged -= OnBrowserTitleChanged;
            AddressChanged -= OnBrowserAddressChanged;
        }

        public CEFLoadHandlerProxy LoadEventsHandler
        {
            get { return _LoadHandlerProxy; }
            set
            {
                _LoadHandlerProxy = value;
                // Keeps the stored proxy and the LoadHandler CefSharp calls as the same object.
                LoadHandler = _LoadHandlerProxy;
            }
        }

        private CEFLoadHandlerProxy _LoadHandlerProxy;

        #endregion // ICefSharpBrowser

        #region Events 

        void OnIsBrowserInitializedChanged(object sender, EventArgs e)
        {
            // The original args are passed on unchanged.
            if (IsInitializedChanged != null)
                IsInitializedChanged(this, e);
        }

        void OnBrowserTitleChanged(object sender, CefSharp.TitleChangedEventArgs e)
        {
            if (BrowserTitleChanged != null)
                BrowserTitleChanged(this, e);
        }

        void OnBrowserAddressChanged(object sender, CefSharp.AddressChangedEventArgs e)
        {
            if (BrowserAddressChanged != null)
                BrowserAddressChanged(this, e);
        }        

        public event EventHandler IsInitializedChanged;
        public event EventHandler<CefSharp.AddressChangedEventArgs> BrowserAddressChanged;
        public event EventHandler<CefSharp.TitleChangedEventArgs> BrowserTitleChanged;

        #endregion // Events
    }
}
