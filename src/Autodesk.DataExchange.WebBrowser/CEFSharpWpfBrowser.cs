/*
 * Puts CefSharp's WPF ChromiumWebBrowser behind the ICefSharpBrowser interface so it can be added
 * straight into a WPF Panel. The constructor subscribes to the title and address
 * dependency-property changes. Those handlers re-raise each change as a CefSharp event args object
 * built from GetBrowser() and the new value. Cleanup detaches both handlers. Setting
 * LoadEventsHandler also makes the proxy the LoadHandler that CefSharp calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using CefSharp.Wpf;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class CefSharpWpfBrowser : ChromiumWebBrowser, ICefSharpBrowser
    {
        #region Construction

        public CefSharpWpfBrowser()
        {
            TitleChanged += OnBrowserTitleChanged;
            AddressChanged += OnBrowserAddressChanged;
        }

        #endregion // Construction

        #region ICefSharpBrowser

        public void InstallWithin(Panel holder)
        {
            holder.Children.Add(this);
        }

        public void Cleanup()
        {
            // Detaches only the two handlers added in the constructor, and leaves the control in
            // its holder.
            TitleChanged -= OnBrowserTitleChanged;
            AddressChanged -= OnBrowserAddressChanged;
        }

        public CEFLoadHandlerProxy LoadEventsHandler
        {
            get { return _LoadHandlerProxy; }
            set
            {
                _LoadHandlerProxy = value;
                // Keeps the stored proxy and CefSharp's LoadHandler as the same object; assigning
                // null clears both.
                LoadHandler = _LoadHandlerProxy;
            }
        }

        private CEFLoadHandlerProxy _LoadHandlerProxy;

        #endregion // ICefSharpBrowser

        #region Overrides

        protected override void OnIsBrowserInitializedChanged(bool oldValue, bool newValue)
        {
            // The event fires with empty args before the base handling runs.
            if (IsInitializedChanged != null)
                IsInitializedChanged(this, EventArgs.Empty);

            base.OnIsBrowserInitializedChanged(oldValue, newValue);
        }

        #endregion // Overrides

        #region Event Handlers

        private void OnBrowserTitleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A new title that is null or not a string is passed on as an empty string.
            if (BrowserTitleChanged != null)
                BrowserTitleChanged(this, new TitleChangedEventArgs(GetBrowser(), e.NewValue as string ?? string.Empty));
        }

        private void OnBrowserAddressChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (BrowserAddressChanged != null)
                BrowserAddressChanged(this, new AddressChangedEventArgs(GetBrowser(), e.NewValue as string ?? string.Empty));
        }

        #endregion //Event Handlers

        #region Events

        public event EventHandler IsInitializedChanged;
        public event EventHandler<CefSharp.AddressChangedEventArgs> BrowserAddressChanged;
        public event EventHandler<CefSharp.TitleChangedEventArgs> BrowserTitleChanged;

        #endregion // Events
    }
}
