// Stand-in for CefSharp.Wpf.ChromiumWebBrowser (CefSharp.Wpf): the WPF browser control. No Chromium runtime runs here, so
// no native browser is ever created: IsBrowserInitialized stays false, GetBrowser() gives null, Load only records the address.
using System;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        /// <summary>
        /// These events are never raised in this stub, unlike CefSharp's control.
        /// </summary>
        public event DependencyPropertyChangedEventHandler TitleChanged;
        public event DependencyPropertyChangedEventHandler AddressChanged;
        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
        public event EventHandler<StatusMessageEventArgs> StatusMessage;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public string Address { get; private set; }
        public string TooltipText { get; private set; }
        public bool IsBrowserInitialized { get; private set; }
        public bool CanExecuteJavascriptInMainFrame { get; private set; }
        public bool IsDisposed { get; private set; }
        public ILoadHandler LoadHandler { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IDragHandler DragHandler { get; set; }
        public RequestContext RequestContext { get; set; }
        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public IBrowser GetBrowser()
        {
            return null;
        }

        public void Load(string url)
        {
            Address = url;
        }

        protected virtual void OnIsBrowserInitializedChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Dispose only sets IsDisposed; CefSharp's control also closes and releases its native
        /// browser.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
