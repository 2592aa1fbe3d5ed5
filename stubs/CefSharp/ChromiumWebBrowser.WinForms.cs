// Stand-in for CefSharp.WinForms.ChromiumWebBrowser (CefSharp.WinForms): the Windows Forms browser control. No Chromium
// runtime runs here, so no native browser is ever created: IsBrowserInitialized stays false, GetBrowser() gives null,
// Load only records the address.
using System;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        /// <summary>
        /// None of these events is raised anywhere in this stub; CefSharp's control raises them as
        /// its browser initializes, navigates and loads.
        /// </summary>
        public event EventHandler IsBrowserInitializedChanged;
        public event EventHandler<TitleChangedEventArgs> TitleChanged;
        public event EventHandler<AddressChangedEventArgs> AddressChanged;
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
    }
}
