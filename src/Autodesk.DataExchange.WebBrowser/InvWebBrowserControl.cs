/*
 * Hosts a CefSharp browser inside a WPF user control and exposes it through the IWebBrowser and
 * IManagedWebBrowser members. The browser can be built on the WinForms-based or the WPF-based
 * implementation, and the choice must be made before the browser is created. Navigation, frame,
 * script and DevTools calls are forwarded only while a browser exists and the control is not
 * disposed. The nested Environment class keeps process-wide CefSettings in static fields and
 * starts Cef once; the constructor triggers that start, after which the Environment setters are
 * ignored. Initialize or InitializeLegacySingleSite creates the browser on the UI dispatcher,
 * attaches the request and lifespan handlers, replays any stored event handlers and installs the
 * browser in BrowserHolder. Browser events are moved to the UI thread and passed on to the
 * registered handler interfaces, EventsHostObject carries page script calls back to a managed
 * handler, and Dispose tears everything down once.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.DataExchange.WebBrowser.DlgsSupport;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Interaction logic for InvWebBrowserUserControl.xaml
    /// </summary>
    public partial class InvWebBrowserUserControl : UserControl, IWebBrowser, IDisposable, IManagedWebBrowser
    {
        /// <summary>
        /// The read-only state properties below share one pattern. Before Initialize creates the
        /// browser, or after disposal, each returns a neutral value (an empty string, false, -1 or
        /// a parameterless Frame) instead of touching CefSharp.
        /// </summary>
        public string Address
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return string.Empty;
                }
                return Browser.Address;
            }
        }

        /// <summary>
        /// Each read builds a new Frame around the inner browser's main frame, with this control as
        /// owner. Callers therefore should not rely on reference identity between two reads.
        /// </summary>
        public IFrame MainFrame
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return new Frame();
                }
                return new Frame(this, Browser.GetBrowser().MainFrame);
            }
        }

        /// <summary>
        /// -1 is the sentinel for "no live browser". Code that compares identifiers should treat it
        /// as never matching a real browser.
        /// </summary>
        public int Identifier
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return -1;
                }
                return Browser.GetBrowser().Identifier;
            }
        }

        public bool IsLoading
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return false;
                }
                return Browser.GetBrowser().IsLoading;
            }
        }

        public IFrame FocusedFrame
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return new Frame();
                }
                return new Frame(this, Browser.GetBrowser().FocusedFrame);
            }
        }

        public bool CanGoForward
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return false;
                }
                return Browser.GetBrowser().CanGoForward;
            }
        }

        public bool CanGoBack
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return false;
                }
                return Browser.GetBrowser().CanGoBack;
            }
        }

        /// <summary>
        /// Closes the inner browser only when every layer is alive. That means a wrapper exists,
        /// this control is not disposed, the wrapper reports initialization, and GetBrowser returns
        /// a browser that is neither null nor disposed. Cleanup calls this with forceClose true.
        /// </summary>
        public void CloseBrowser(bool forceClose)
        {
            if (null == Browser)
                return;
            if (IsDisposed)
                return;

            // only when the browser had been initialized, could we close it
            if (!Browser.IsBrowserInitialized)
                return;

            var browser = Browser.GetBrowser();
            if (null == browser)
                return;
            if (browser.IsDisposed)
                return;
            browser.CloseBrowser(forceClose);
        }

        /// <summary>
        /// Unlike the frame properties, both GetFrame lookups return null before creation or after
        /// disposal instead of a parameterless Frame, so callers must check for null. A found frame
        /// is wrapped in a new Frame owned by this control.
        /// </summary>
        public IFrame GetFrame(long identifier)
        {
            if (null == Browser)
                return null;
            if (IsDisposed)
                return null;
            return new Frame(this, Browser.GetBrowser().GetFrame(identifier));
        }

        public IFrame GetFrame(string name)
        {
            if (null == Browser)
                return null;
            if (IsDisposed)
                return null;
            return new Frame(this, Browser.GetBrowser().GetFrame(name));
        }

        /// <summary>
        /// The count and the two list methods return 0 or a new empty list in the same states, so
        /// callers can iterate without null checks.
        /// </summary>
        public int GetFrameCount()
        {
            if (null == Browser)
                return 0;
            if (IsDisposed)
                return 0;
            return Browser.GetBrowser().GetFrameCount();
        }

        public List<long> GetFrameIdentifiers()
        {
            if (null == Browser)
                return new List<long>();
            if (IsDisposed)
                return new List<long>();
            return Browser.GetBrowser().GetFrameIdentifiers();
        }

        public List<string> GetFrameNames()
        {
            if (null == Browser)
                return new List<string>();
            if (IsDisposed)
                return new List<string>();
            return Browser.GetBrowser().GetFrameNames();
        }

        /// <summary>
        /// GoBack, GoForward, Reload and StopLoad do nothing before creation or after disposal.
        /// They check only for the wrapper, not IsBrowserInitialized as CloseBrowser and
        /// ShowDevTools do.
        /// </summary>
        public void GoBack()
        {
            if (null == Browser)
                return;
            if (IsDisposed)
                return;
            Browser.GetBrowser().GoBack();
        }

        public void GoForward()
        {
            if (null == Browser)
                return;
            if (IsDisposed)
                return;
            Browser.GetBrowser().GoForward();
        }

        public void Reload(bool ignoreCache = false)
        {
            if (null == Browser)
                return;
            if (IsDisposed)
                return;
            Browser.GetBrowser().Reload(ignoreCache);
        }

        public void StopLoad()
        {
            if (null == Browser)
                return;
            if (IsDisposed)
                return;
            Browser.GetBrowser().StopLoad();
        }

        /// <summary>
        /// WB_CEF is an alias sharing the value 1 with eCefSharpWinForms. Every switch on the value
        /// therefore treats the two names the same.
        /// </summary>
        public enum eWebBrowserImplementation
        {
            eCefSharpWinForms = 1,
            eCefSharpWpf = 2,
            WB_CEF = eCefSharpWinForms
        };

        /// <summary>
        /// The implementation can be chosen only while no browser exists and the control is not
        /// disposed; later assignments are silently dropped. Only the two named values are stored,
        /// so a cast such as (eWebBrowserImplementation)3 leaves the previous choice in place.
        /// </summary>
        public eWebBrowserImplementation WebBrowserImplementation
        {
            get
            {
                return WebBrowserImplementationActual;
            }
            set
            {
                if ((null != Browser) || IsDisposed)
                {
                    return;
                }
                switch (value)
                {
                    case eWebBrowserImplementation.eCefSharpWinForms:
                    {
                        WebBrowserImplementationActual = value;
                    } break;
                    case eWebBrowserImplementation.eCefSharpWpf:
                    {
                        WebBrowserImplementationActual = value;
                    } break;
                }
            }
        }
        /// <summary>
        /// WinForms is the default, and CreateCefSharpBrowser falls back to it.
        /// </summary>
        eWebBrowserImplementation WebBrowserImplementationActual { get; set; } = eWebBrowserImplementation.eCefSharpWinForms;

        /// <summary>
        /// Follows the same rule as WebBrowserImplementation: the value is fixed once the browser
        /// is created, because it is read only by CreateCefSharpBrowser.
        /// </summary>
        public bool EnableContextMenu
        {
            get
            {
                return WebBrowserEnableContextMenuActual;
            }
            set
            {
                if ((null != Browser) || IsDisposed)
                {
                    return;
                }
                WebBrowserEnableContextMenuActual = value;
            }
        }
        bool WebBrowserEnableContextMenuActual { get; set; } = true;

        /// <summary>
        /// Builds a new browser wrapper of the chosen implementation. Each call creates its own
        /// RequestContext, whose cache path is Environment.CachePath, plus its own drag handler.
        /// When EnableContextMenu is true the menu handler stays null, which keeps CefSharp's
        /// default context menu. When it is false, InvShowNoMenuHandler is installed instead.
        /// </summary>
        private ICefSharpBrowser CreateCefSharpBrowser()
        {
            var requestContextSettings = new RequestContextSettings() { CachePath = Environment.CachePath };
            var menuHandler = EnableContextMenu ? null : new InvShowNoMenuHandler();
            var requestContext = new CefSharp.RequestContext(requestContextSettings);
            var dragHandler = new InvDragHandler();

            switch (WebBrowserImplementationActual)
            {
                case eWebBrowserImplementation.eCefSharpWinForms:
                {
                    return new CefSharpWinFormsBrowser() { RequestContext = requestContext, MenuHandler = menuHandler, DragHandler = dragHandler };
                }
                case eWebBrowserImplementation.eCefSharpWpf:
                {
                    return new CefSharpWpfBrowser() { RequestContext = requestContext, MenuHandler = menuHandler, DragHandler = dragHandler };
                }
            }

            // Reached only when the stored value matches neither case. The stored value is reset
            // to WinForms so that the getter reports the implementation actually built.
            WebBrowserImplementationActual = eWebBrowserImplementation.eCefSharpWinForms;
            return new CefSharpWinFormsBrowser() { RequestContext = requestContext, MenuHandler = menuHandler, DragHandler = dragHandler };
        }

        /// <summary>
        /// Stays false until the wrapper reports its underlying browser is ready. Load uses this
        /// same check to decide whether to defer a URL.
        /// </summary>
        public bool IsBrowserInitialized
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return false;
                }
                return Browser.IsBrowserInitialized;
            }
        }

        public string TooltipText
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return string.Empty;
                }
                return Browser.TooltipText;
            }
        }

        public bool CanExecuteJavascriptInMainFrame
        {
            get
            {
                if ((null == Browser) || IsDisposed)
                {
                    return false;
                }
                return Browser.CanExecuteJavascriptInMainFrame;
            }
        }

        /// <summary>
        /// Returns false when there is no wrapper, the wrapper reports itself disposed, or the main
        /// frame cannot run script yet. True only means ExecuteScriptAsync queued a call of
        /// methodName with args; it does not mean the script ran or succeeded.
        /// </summary>
        public bool ExecuteJavaScriptAsync(string methodName, params object[] args)
        {
            if ((null == Browser) || Browser.IsDisposed)
            {
                return false;
            }
            if (!CanExecuteJavascriptInMainFrame)
            {
                return false;
            }
            Browser.ExecuteScriptAsync(methodName, args);
            return true;
        }

        /// <summary>
        /// Follows the same checks and meaning of the result as the method-name overload, but
        /// queues a raw script string.
        /// </summary>
        public bool ExecuteJavaScriptAsync(string script)
        {
            if ((null == Browser) || Browser.IsDisposed)
            {
                return false;
            }
            if (!CanExecuteJavascriptInMainFrame)
            {
                return false;
            }
            Browser.ExecuteScriptAsync(script);
            return true;
        }

        /// <summary>
        /// Drops any pending deferred URL and its IsInitializedChanged subscription first, so the
        /// handler is never attached twice and the last call wins. A blank URL only cancels the
        /// pending load. Before initialization the URL is parked and loaded later by
        /// OnIsInitializedChanged. Example: Load("a") then Load("b") before initialization leaves
        /// only "b" pending.
        /// </summary>
        public void Load(string url)
        {
            if (null == Browser)
            {
                return;
            }
            Browser.IsInitializedChanged -= OnIsInitializedChanged;
            WhenBrowserIsInitializedUrl = string.Empty;
            if (string.IsNullOrWhiteSpace(url))
            {
                // invalid name, doesn't do anything
                return;
            }
            if (!Browser.IsBrowserInitialized)
            {
                WhenBrowserIsInitializedUrl = url;
                Browser.IsInitializedChanged += OnIsInitializedChanged;
                return;
            }
            Browser.Load(url);
        }

        /// <summary>
        /// Has no deferral path, unlike Load: a call made before or during initialization goes
        /// straight to the wrapper. Blank HTML is ignored.
        /// </summary>
        public void LoadHtml(string html)
        {
            if ((null == Browser) || string.IsNullOrWhiteSpace(html))
            {
                return;
            }
            Browser.LoadHtml(html);
        }

        /// <summary>
        /// Scheme name registered with Cef in Environment.Initialize and used to build dialog-page
        /// URLs. Registration happens once, when Cef starts.
        /// </summary>
        internal static string DlgsInvScheme = "invdlgspages";

        public void LoadFromDlgs(string dlgsName, string file)
        {
            Load($"{DlgsInvScheme}://{dlgsName}/{file}");
        }

        public void ReleaseDlgs(string dlgsName)
        {
            Autodesk.DataExchange.WebBrowser.DlgsSupport.DlgsCache.ReleaseCache(dlgsName);
        }

        /// <summary>
        /// Needs an initialized browser, like CloseBrowser. Earlier calls are silently ignored
        /// rather than queued.
        /// </summary>
        public void ShowDevTools()
        {
            if (null == Browser)
                return;
            if (IsDisposed)
                return;

            // only when the browser had been initialized, could we show DevTools window
            if (!Browser.IsBrowserInitialized)
                return;

            Browser.ShowDevTools();
        }

        /// <summary>
        /// Only records the binding; nothing is registered with CefSharp here. The ResolveObject
        /// handler installed by Initialize registers the stored object when page script asks for
        /// that name. A null object falls back to DefaultHostObject, and assigning a name again
        /// replaces its entry. InitializeLegacySingleSite installs no ResolveObject handler, so
        /// entries added here are not served there.
        /// </summary>
        public void RegisterDynamicHostObject(string jsBindingName = "hostObject", object eventHostObject = null)
        {
            if (null == eventHostObject)
            {
                eventHostObject = DefaultHostObject;
            }
            if (RegisteredHostBindings.ContainsKey(jsBindingName) && (RegisteredHostBindings[jsBindingName] == eventHostObject))
            {
                return;
            }
            RegisteredHostBindings[jsBindingName] = eventHostObject;
        }
        /// <summary>
        /// Maps JavaScript binding names to host objects. It is created in the constructor, so
        /// registration works before Initialize.
        /// </summary>
        Dictionary<string, object> RegisteredHostBindings { get; set; }

        /// <summary>
        /// Removes the name from the map, so later resolve requests for it go unanswered. It also
        /// unregisters the name from the object repository when a browser exists; the
        /// null-conditional calls make this safe to call before Initialize.
        /// </summary>
        public void UnregisterDynamicHostObject(string jsBindingName = "hostObject")
        {
            if (!RegisteredHostBindings.ContainsKey(jsBindingName))
            {
                return;
            }
            RegisteredHostBindings.Remove(jsBindingName);
            Browser?.JavascriptObjectRepository?.UnRegister(jsBindingName);
        }

        /// <summary>
        /// Creates the browser once: any later call, including one after
        /// InitializeLegacySingleSite, returns immediately. Dispatcher.Invoke runs the creation
        /// synchronously on the control's UI thread, so callers on other threads block until it
        /// finishes. Handlers, stored events and the resolve hook are all attached before
        /// InstallWithin puts the browser into BrowserHolder.
        /// </summary>
        public void Initialize()
        {
            if (null != Browser)
            {
                return;
            }
            Dispatcher.Invoke(()=>
            {
                Browser = CreateCefSharpBrowser();
                Browser.RequestHandler = RequestHandler;
                Browser.LifeSpanHandler = LifeSpanHandler;
                // Replays the handlers registered before the browser existed, since until now they
                // were only stored in fields.
                RegisterBrowserEventHandlers();
                // Registration is lazy and asynchronous. A name is bound only when the page
                // requests it and it is present in RegisteredHostBindings; unknown names are left
                // unresolved.
                Browser.JavascriptObjectRepository.ResolveObject += (sender, e) =>
                {
                    if (RegisteredHostBindings.ContainsKey(e.ObjectName))
                    {
                        e.ObjectRepository.Register(e.ObjectName, RegisteredHostBindings[e.ObjectName], isAsync: true, options: null);
                    }
                };
                Browser.InstallWithin(BrowserHolder);
            });
        }

        /// <summary>
        /// Acts on the last child of BrowserHolder. Hidden keeps that child's layout space while
        /// letting BrowserHolder's background, set by the SetXxxVeil methods, show through. With no
        /// children the getter reports false and the setter does nothing.
        /// </summary>
        public bool Veiled
        {
            get
            {
                if ((null == BrowserHolder) || (BrowserHolder.Children.Count < 1))
                {
                    return false;
                }
                return BrowserHolder.Children[BrowserHolder.Children.Count - 1].Visibility == Visibility.Hidden;
            }
            set
            {
                if ((null == BrowserHolder) || (BrowserHolder.Children.Count < 1))
                {
                    return;
                }
                BrowserHolder.Children[BrowserHolder.Children.Count - 1].Visibility = value ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// Paints BrowserHolder's background with a solid color, which shows while the browser
        /// child is veiled.
        /// </summary>
        public void SetSolidVeil(Color background)
        {
            BrowserHolder.Background = new SolidColorBrush(background);
        }

        public void SetGradientVeil(Color top, Color bottom)
        {
            // In relative coordinates, (0.5,0) to (0.5,1) runs the gradient straight down: the top
            // color sits at offset 0 and blends into the bottom color at offset 1.
            var brush = new LinearGradientBrush() { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };
            brush.GradientStops.Add(new GradientStop(top, 0));
            brush.GradientStops.Add(new GradientStop(bottom, 1));
            BrowserHolder.Background = brush;
        }

        /// <summary>
        /// Returns false for a blank path, a file that does not exist, or any exception while
        /// building the brush; the current background is then kept. Because the Uri must be
        /// absolute, a relative path such as "veil.png" can pass File.Exists against the current
        /// directory, then throw in the Uri constructor and yield false.
        /// </summary>
        public bool SetImageVeil(string imagePath)
        {
            if (string.IsNullOrWhiteSpace(imagePath) || !File.Exists(imagePath))
            {
                return false;
            }
            try
            {
                BrowserHolder.Background = new ImageBrush() { ImageSource = new BitmapImage(new Uri(imagePath, UriKind.Absolute)) };
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Alternative to Initialize that binds exactly one object up front with legacy binding
        /// enabled. The object is thus registered before the page loads instead of on request. A
        /// blank name becomes "hostObject" and a null object becomes DefaultHostObject. No
        /// ResolveObject handler is installed.
        /// </summary>
        public void InitializeLegacySingleSite(string jsBindingName, object eventHostObject, bool isAsync = false)
        {
            if (null != Browser)
            {
                return;
            }
            Dispatcher.Invoke(()=>
            {
                if (string.IsNullOrWhiteSpace(jsBindingName))
                {
                    jsBindingName = "hostObject";
                }
                if (null == eventHostObject)
                {
                    eventHostObject = DefaultHostObject;
                }
                Browser = CreateCefSharpBrowser();
                Browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
                // isAsync decides whether the page sees promise-returning methods or synchronous
                // ones. It must suit the EventsHostObject methods the page will call.
                Browser.JavascriptObjectRepository.Register(jsBindingName, eventHostObject, isAsync: isAsync, options: null);
                Browser.RequestHandler = RequestHandler;
                Browser.LifeSpanHandler = LifeSpanHandler;
                RegisterBrowserEventHandlers();
                Browser.InstallWithin(BrowserHolder);
            });
        }

        /// <summary>
        /// OnIsInitializedChanged raises this after loading a deferred URL. Load attaches that
        /// handler only when it defers a URL.
        /// </summary>
        public event EventHandler IsInitializedChanged;

        /// <summary>
        /// Holds the URL parked by Load until the browser is initialized. Load, Cleanup and
        /// OnIsInitializedChanged clear it.
        /// </summary>
        string WhenBrowserIsInitializedUrl { get; set; }

        /// <summary>
        /// If the control no longer has a browser, the sender is unsubscribed and the pending URL
        /// dropped. Notifications that arrive while the browser is still uninitialized are ignored.
        /// Once it is initialized, the pending URL is loaded on the UI thread. Load itself clears
        /// the URL and removes this handler, so it acts on one transition only.
        /// </summary>
        private void OnIsInitializedChanged(object sender, EventArgs e)
        {
            if (null == Browser)
            {
                var browser = sender as ICefSharpBrowser;
                if (null != browser)
                {
                    WhenBrowserIsInitializedUrl = string.Empty;
                    browser.IsInitializedChanged -= OnIsInitializedChanged;
                }
                return;
            }
            if (!Browser.IsBrowserInitialized)
            {
                return;
            }
            // Copied into a local because the Load call below empties the property before the
            // closure could read it.
            var whenBrowserIsInitializedUrl = WhenBrowserIsInitializedUrl;
            if (!string.IsNullOrWhiteSpace(whenBrowserIsInitializedUrl))
            {
                Dispatcher.Invoke(()=>
                {
                    Load(whenBrowserIsInitializedUrl);
                });
            }
            if (null != IsInitializedChanged)
            {
                IsInitializedChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Object handed to page script under a binding name; its lower-case methods are the names
        /// script calls. The async pair answers through resolve and reject callbacks, while the
        /// sync pair returns values directly. Each call into CallEventsHandler runs inside
        /// Dispatcher.Invoke on the dispatcher captured at construction.
        /// </summary>
        protected class EventsHostObject
        {
            public EventsHostObject(System.Windows.Threading.Dispatcher dispatcher)
            {
                Dispatcher = dispatcher;
            }

            /// <summary>
            /// Validates the script-supplied arguments and answers the page itself on failure, then
            /// returns null so callers just stop. A missing resolve leads to a reject with a
            /// message. A missing reject leads to a resolve with an error string, so the promise
            /// still settles. A blank name, or args that fail to initialize, are rejected.
            /// </summary>
            private WebBrowserCallbackArgs CreateArgsAsync(IJavascriptCallback resolve, IJavascriptCallback reject, string name, string jsonParameters)
            {
                if (null == resolve)
                {
                    if (null != reject)
                    {
                        reject.ExecuteAsync("Error: null resolve");
                    }
                    return null;
                }
                if (null == reject)
                {
                    resolve.ExecuteAsync("Error: null reject");
                    return null;
                }

                if (string.IsNullOrWhiteSpace(name))
                {
                    // invalid name, doesn't do anything
                    reject.ExecuteAsync("Error: invalid name");
                    return null;
                }

                var args = new WebBrowserCallbackArgs(resolve, reject, name, jsonParameters);
                if (!args.IsInitialized)
                {
                    // failed to initialize event args, doesn't do anything
                    reject.ExecuteAsync("Error: failed to initialize event args");
                    return null;
                }
                return args;
            }
            /// <summary>
            /// Has no callbacks to report through, so an invalid name is signalled only by the null
            /// return.
            /// </summary>
            private WebBrowserCallbackArgs CreateArgsSync(string name, string jsonParameters)
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    // invalid input, doesn't do anything
                    return null;
                }

                var args = new WebBrowserCallbackArgs(name, jsonParameters);
                if (!args.IsInitialized)
                {
                    // failed to initialize event args, doesn't do anything
                    return null;
                }
                return args;
            }

            /// <summary>
            /// Validation and the handler call run inside Dispatcher.Invoke, which blocks the
            /// calling thread until the UI thread finishes. The promise resolves with no value
            /// after OnCommandCall returns, and is rejected when no handler is set. Without a
            /// Dispatcher nothing answers, so the page's promise stays pending.
            /// </summary>
            public void executeCommandAsync(IJavascriptCallback resolve, IJavascriptCallback reject, string name, string jsonParameters)
            {
                if (null == Dispatcher)
                {
                    // no dispatcher, no event source, just ignore
                    return;
                }
                Dispatcher.Invoke(() =>
                {
                    var args = CreateArgsAsync(resolve, reject, name, jsonParameters);
                    if (null == args)
                    {
                        // invalid input, doesn't do anything
                        return;
                    }
                    if (null != CallEventsHandler)
                    {
                        CallEventsHandler.OnCommandCall(args.Name, args.JsonParameters);
                        args.RespondCommandSuccess();
                    }
                    else
                    {
                        args.RespondFailed();
                    }
                });
            }

            /// <summary>
            /// Resolves with whatever string OnQueryCall returns. With no handler it also resolves,
            /// with "no managed handler" rather than rejecting, so the page must inspect the value.
            /// </summary>
            public void executeQueryAsync(IJavascriptCallback resolve, IJavascriptCallback reject, string name, string jsonParameters)
            {
                if (null == Dispatcher)
                {
                    // no dispatcher, no event source, just ignore
                    return;
                }
                Dispatcher.Invoke(() =>
                {
                    var args = CreateArgsAsync(resolve, reject, name, jsonParameters);
                    if (null == args)
                    {
                        // invalid input, doesn't do anything
                        return;
                    }
                    if (null != CallEventsHandler)
                    {
                        args.RespondQuery(CallEventsHandler.OnQueryCall(args.Name, args.JsonParameters));
                    }
                    else
                    {
                        args.RespondQuery("no managed handler");
                    }
                });
            }

            /// <summary>
            /// Returns false when there is no handler, the name is invalid or there is no
            /// Dispatcher, checked in that order. True means OnCommandCall has already returned on
            /// the UI thread.
            /// </summary>
            public bool executeCommand(string name, string jsonParameters)
            {
                if (null == CallEventsHandler)
                {
                    // no event handler, nowhere to send the command
                    return false;
                }
                var args = CreateArgsSync( name, jsonParameters);
                if (null == args)
                {
                    // invalid input, doesn't do anything
                    return false;
                }
                if (null == Dispatcher)
                {
                    // no dispatcher, no event source, just ignore
                    return false;
                }
                Dispatcher.Invoke(()=>
                {
                    CallEventsHandler.OnCommandCall(args.Name, args.JsonParameters);
                });
                return true;
            }

            /// <summary>
            /// Failures come back as plain strings, of the same type as real answers: "no managed
            /// handler", "CreateArgsSync failed" or "no Dispatcher". On success, the result is set
            /// inside the synchronous Invoke before it is returned.
            /// </summary>
            public string executeQuery(string name, string jsonParameters)
            {
                if (null == CallEventsHandler)
                {
                    // no event handler, nowhere to send the command
                    return "no managed handler";
                }
                var args = CreateArgsSync(name, jsonParameters);
                if (null == args)
                {
                    // invalid input, doesn't do anything
                    return "CreateArgsSync failed";
                }
                if (null == Dispatcher)
                {
                    // no dispatcher, no event source, just ignore
                    return "no Dispatcher";
                }
                string ret = string.Empty;
                Dispatcher.Invoke(()=>
                {
                    // The assignment to ret carries the answer out. The lambda's own return value
                    // goes to Dispatcher.Invoke and is discarded.
                    return ret = CallEventsHandler.OnQueryCall(args.Name, args.JsonParameters);
                });
                return ret;
            }

            System.Windows.Threading.Dispatcher Dispatcher { get; set; }

            /// <summary>
            /// Has a private getter and a public setter; RegisterCallHandler sets it on
            /// DefaultHostObject. A null value makes every call answer with its "no handler"
            /// result.
            /// </summary>
            public IWebBrowserJavaScriptCallEvents CallEventsHandler { private get; set; }

            /// <summary>
            /// Carries one call's trimmed name and its raw JSON text; the JSON is never parsed
            /// here. IsInitialized is false when constructor validation fails, and each Respond
            /// method then returns false without touching the callbacks.
            /// </summary>
            private class WebBrowserCallbackArgs
            {
                public WebBrowserCallbackArgs(IJavascriptCallback resolve, IJavascriptCallback reject, string name, string jsonParameters)
                {
                    IsInitialized = false;
                    if ((null == resolve) || (null == reject) || string.IsNullOrWhiteSpace(name))
                    {
                        // invalid input, doesn't do anything
                        return;
                    }
                    Resolve = resolve;
                    Reject = reject;
                    // Example: a name of "  save " reaches the handler as "save". JsonParameters
                    // passes through unchanged and may be null.
                    Name = name.Trim();
                    JsonParameters = jsonParameters;
                    IsInitialized = true;
                }
                public WebBrowserCallbackArgs(string name, string jsonParameters)
                {
                    IsInitialized = false;
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        // invalid input, doesn't do anything
                        return;
                    }
                    Resolve = null;
                    Reject = null;
                    Name = name.Trim();
                    JsonParameters = jsonParameters;
                    IsInitialized = true;
                }

                private IJavascriptCallback Resolve { get; set; }
                private IJavascriptCallback Reject { get; set; }
                public string Name { get; private set; }
                public string JsonParameters { get; private set; }
                public bool IsInitialized { get; private set; }
                /// <summary>
                /// Rejects with no arguments; RespondCommandSuccess likewise resolves with none.
                /// Only RespondQuery passes a value, the response string, to resolve.
                /// </summary>
                public bool RespondFailed()
                {
                    if (!IsInitialized)
                    {
                        // invalid input, doesn't do anything
                        return false;
                    }
                    Reject.ExecuteAsync();
                    return true;
                }
                public bool RespondCommandSuccess()
                {
                    if (!IsInitialized)
                    {
                        // invalid input, doesn't do anything
                        return false;
                    }
                    Resolve.ExecuteAsync();
                    return true;
                }
                public bool RespondQuery(string response)
                {
                    if (!IsInitialized)
                    {
                        // invalid input, doesn't do anything
                        return false;
                    }
                    Resolve.ExecuteAsync(response);
                    return true;
                }
            };
        }
        /// <summary>
        /// Created in the constructor with the control's dispatcher. It is the fallback object for
        /// bindings and the only host object RegisterCallHandler configures.
        /// </summary>
        EventsHostObject DefaultHostObject { get; set; }

        /// <summary>
        /// Created in the constructor with a back reference to this control and its dispatcher, and
        /// assigned to each browser at creation. Cleanup clears its references and nulls it, as it
        /// does LifeSpanHandler.
        /// </summary>
        InvRequestHandler RequestHandler { get; set; }

        InvLifeSpanHandler LifeSpanHandler { get; set; }

        /// <summary>
        /// Null until Initialize or InitializeLegacySingleSite runs, and reset to null by Dispose
        /// unless shutting down. Nearly every member checks it first.
        /// </summary>
        ICefSharpBrowser Browser { get; set; }

        /// <summary>
        /// Process-wide Cef configuration. Each setter writes both a mirror field and the shared
        /// CefSettings object, and does nothing once Cef is initialized. Because every control
        /// constructor calls Initialize, values must be assigned before the first control is
        /// constructed.
        /// </summary>
        public class Environment
        {
            /// <summary>
            /// Reads Cef.IsInitialized directly, so it turns true as soon as any caller has started
            /// Cef successfully.
            /// </summary>
            public static bool IsInitialized
            {
                get
                {
                    return Cef.IsInitialized;
                }
            }
            public static LogSeverity LogSeverity
            {
                get
                {
                    return ToLogSeverity(m_logSeverity);
                }
                // The CefSharp severity is stored, and the getter converts it back. Both
                // conversions map the six levels one to one.
                set
                {
                    if (IsInitialized)
                        return;
                    m_logSeverity = ToCefSharpLogSeverity(value);
                    m_environmentSettings.LogSeverity = ToCefSharpLogSeverity(value);
                }
            }

            /// <summary>
            /// CreateCefSharpBrowser reads this for every new RequestContext, so each browser's
            /// cache path is the value held when Cef started.
            /// </summary>
            public static string CachePath
            {
                get
                {
                    return m_cachePath;
                }
                set
                {
                    if (IsInitialized)
                        return;
                    m_cachePath = value;
                    m_environmentSettings.CachePath = value;
                }
            }

            public static string Locale
            {
                get
                {
                    return m_locale;
                }
                set
                {
                    if (IsInitialized)
                        return;
                    m_locale = value;
                    m_environmentSettings.Locale = value;
                }
            }

            /// <summary>
            /// When the value is set to non-zero, remote debugging is enabled.
            /// </summary>
            public static int RemoteDebuggingPort
            {
                get
                {
                    return m_remoteDebuggingPort;
                }
                set
                {
                    if (IsInitialized)
                        return;
                    m_remoteDebuggingPort = value;
                    m_environmentSettings.RemoteDebuggingPort = value;
                }
            }

            /// <summary>
            /// https://bitbucket.org/chromiumembedded/cef/wiki/GeneralUsage.md
            /// </summary>
            public static string CommandLineArguments
            {
                get
                {
                    return m_commandLineArguments;
                }
                // Splits the text on spaces and replaces all earlier CefCommandLineArgs entries.
                // Each token has its dashes trimmed and is split on '='; a value loses its
                // surrounding double quotes. Tokens with two or more '=' are dropped, and so are
                // empty ones. Example: "-disable-gpu --lang=\"de\"" adds disable-gpu with an empty
                // value and lang with de. The getter then returns "--disable-gpu --lang=\"de\"".
                set
                {
                    if (IsInitialized)
                        return;
                    m_commandLineArguments = string.IsNullOrWhiteSpace(value) ? string.Empty : value;

                    m_environmentSettings.CefCommandLineArgs.Clear();
                    var cefCommandArgs = m_commandLineArguments.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    var charNeedTrim = "-".ToCharArray();
                    var charEqual = "=".ToCharArray();
                    var charQuote = "\"".ToCharArray();
                    var cefCommandArgsPretty = new List<string>();
                    foreach (var arg in cefCommandArgs)
                    {
                        var argTrimmed = arg.Trim(charNeedTrim);
                        var argSplit = argTrimmed.Trim(charNeedTrim).Split(charEqual, StringSplitOptions.RemoveEmptyEntries);
                        if (1 <= argSplit.Length && argSplit.Length <= 2)
                        {
                            cefCommandArgsPretty.Add("--" + argTrimmed);
                            var key = argSplit[0];
                            var argValue = argSplit.Length > 1 ? argSplit[1].Trim(charQuote) : string.Empty;
                            m_environmentSettings.CefCommandLineArgs.Add(key, argValue);
                        }
                    }
                    m_commandLineArguments = string.Join(" ", cefCommandArgsPretty);
                }
            }

            /// <summary>
            /// Starts Cef once per process; later calls from other constructors see IsInitialized
            /// and return. Before starting, it registers the dialog-page scheme as a standard,
            /// non-CORS scheme served by DlgsProtocolSchemeHandlerFactory. It also adds
            /// disable-gpu-compositing unless CommandLineArguments already supplied it. Exceptions
            /// and the result of Cef.Initialize are not reported, so callers must check
            /// IsInitialized.
            /// </summary>
            public static void Initialize()
            {
                if (!IsInitialized)
                {
                    try
                    {
                        m_environmentSettings.RegisterScheme(new CefCustomScheme()
                        {
                            SchemeName = DlgsInvScheme,
                            IsStandard = true,
                            IsCorsEnabled = false,
                            SchemeHandlerFactory = new DlgsProtocolSchemeHandlerFactory()
                        });
                        if (!m_environmentSettings.CefCommandLineArgs.ContainsKey("disable-gpu-compositing"))
                        {
                            m_environmentSettings.CefCommandLineArgs.Add("disable-gpu-compositing");
                        }
                        Cef.Initialize(m_environmentSettings);
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Static initializers run in textual order, so the settings object exists before the
            /// mirror fields copy its defaults. Until a setter runs, the getters report CefSharp's
            /// defaults, except CommandLineArguments, which starts empty.
            /// </summary>
            static CefSharp.Wpf.CefSettings m_environmentSettings = new CefSharp.Wpf.CefSettings();
            static CefSharp.LogSeverity m_logSeverity = m_environmentSettings.LogSeverity;
            static string m_cachePath = m_environmentSettings.CachePath;
            static string m_locale = m_environmentSettings.Locale;
            static int m_remoteDebuggingPort = m_environmentSettings.RemoteDebuggingPort;
            static string m_commandLineArguments = string.Empty;

            /// <summary>
            /// Shutdown only ever sets this to true. While it is set, HwndSource assignments are
            /// skipped, Cleanup skips the HwndSource detach and CloseBrowser, and Dispose stops
            /// after Cleanup without disposing the HwndSource or the browser.
            /// </summary>
            public static bool IsShuttingDown { get; private set; }

            public static void Shutdown()
            {
                IsShuttingDown = true;
            }
        }

        /// <summary>
        /// Shared pattern of the Register*Handler methods. The handler is stored even with no
        /// browser, so RegisterBrowserEventHandlers can attach it at creation. With a browser, the
        /// events are first unsubscribed and resubscribed only for a non-null handler, so repeated
        /// calls never double-subscribe. After disposal the handler is forced to null, which
        /// detaches it.
        /// </summary>
        public void RegisterConsoleHandler(IWebBrowserJavaScriptConsoleMessageEvents handler)
        {
            if (IsDisposed)
            {
                handler = null;
            }
            m_consoleMessageHandler = handler;
            if (null == Browser)
            {
                return;
            }
            Browser.ConsoleMessage -= OnConsoleMessage;
            if (null != handler)
            {
                Browser.ConsoleMessage += OnConsoleMessage;
            }
        }
        IWebBrowserJavaScriptConsoleMessageEvents m_consoleMessageHandler;

        /// <summary>
        /// A single IWebBrowserTextEvents handler receives three events: the title change, the
        /// address change and the status message.
        /// </summary>
        public void RegisterTextEventsHandler(IWebBrowserTextEvents handler)
        {
            if (IsDisposed)
            {
                handler = null;
            }
            m_browserTextHandler = handler;
            if (null == Browser)
            {
                return;
            }
            Browser.BrowserTitleChanged -= OnBrowserTitleChanged;
            Browser.BrowserAddressChanged -= OnBrowserAddressChanged;
            Browser.StatusMessage -= OnBrowserStatusMessage;
            if (null != handler)
            {
                Browser.BrowserTitleChanged += OnBrowserTitleChanged;
                Browser.BrowserAddressChanged += OnBrowserAddressChanged;
                Browser.StatusMessage += OnBrowserStatusMessage;
            }
        }
        IWebBrowserTextEvents m_browserTextHandler;

        /// <summary>
        /// Covers both frame load start and frame load end, subscribed and unsubscribed together.
        /// </summary>
        public void RegisterFrameEventsHandler(IWebBrowserFrameEvents handler)
        {
            if (IsDisposed)
            {
                handler = null;
            }
            m_frameEventsHandler = handler;
            if (null == Browser)
            {
                return;
            }
            Browser.FrameLoadStart -= OnFrameLoadStart;
            Browser.FrameLoadEnd -= OnFrameLoadEnd;
            if (null != handler)
            {
                Browser.FrameLoadStart += OnFrameLoadStart;
                Browser.FrameLoadEnd += OnFrameLoadEnd;
            }
        }
        IWebBrowserFrameEvents m_frameEventsHandler;
 
        /// <summary>
        /// Covers loading state changes and load errors, subscribed and unsubscribed together.
        /// </summary>
        public void RegisterLoadingEventsHandler(IWebBrowserLoadingEvents handler)
        {
            if (IsDisposed)
            {
                handler = null;
            }
            m_loadingEventsHandler = handler;
            if (null == Browser)
            {
                return;
            }
            Browser.LoadingStateChanged -= OnBrowserLoadingStateChanged;
            Browser.LoadError -= OnBrowserLoadError;
            if (null != handler)
            {
                Browser.LoadingStateChanged += OnBrowserLoadingStateChanged;
                Browser.LoadError += OnBrowserLoadError;
            }
        }
        IWebBrowserLoadingEvents m_loadingEventsHandler;

        /// <summary>
        /// Unlike the others, this touches no browser events. It pushes the handler into the
        /// request and lifespan handler objects, which the browser already holds, so
        /// RegisterBrowserEventHandlers need not replay it.
        /// </summary>
        public void RegisterRequestEventsHandler(IWebBrowserRequestEvents handler)
        {
            if (IsDisposed)
            {
                handler = null;
            }
            m_requestEventsHandler = handler;
            RequestHandler.RequestEvents = m_requestEventsHandler;
            LifeSpanHandler.RequestEvents = m_requestEventsHandler;
        }
        IWebBrowserRequestEvents m_requestEventsHandler;

        /// <summary>
        /// Configures only DefaultHostObject. Objects passed explicitly to
        /// RegisterDynamicHostObject or InitializeLegacySingleSite do not receive this handler.
        /// </summary>
        public void RegisterCallHandler(IWebBrowserJavaScriptCallEvents handler)
        {
            if (IsDisposed)
            {
                handler = null;
            }
            if (null == DefaultHostObject)
            {
                return;
            }
            DefaultHostObject.CallEventsHandler = handler;
        }

        /// <summary>
        /// Each call wraps the handler in a new CEFLoadHandlerProxy; passing null removes the
        /// browser's load handler. RegisterBrowserEventHandlers replays this only when a handler is
        /// stored.
        /// </summary>
        public void RegisterLoadHandler(ILoadHandlerEvents handler)
        {
            m_loadHandler = handler;
            if (null != Browser)
            {
                if (null != handler)
                {
                    Browser.LoadEventsHandler = new CEFLoadHandlerProxy(this, handler);
                }
                else
                {
                    Browser.LoadEventsHandler = null;
                }
            }
        }

        ILoadHandlerEvents m_loadHandler;

        /// <summary>
        /// One object may implement several handler interfaces, and each one it implements goes to
        /// its own Register method. Interfaces it lacks leave current registrations untouched,
        /// because null is never passed. A null argument registers nothing.
        /// </summary>
        public void RegisterAllEventHandlers(IWebBrowserEvents handlers)
        {
            {
                var consoleHandler = handlers as IWebBrowserJavaScriptConsoleMessageEvents;
                if (null != consoleHandler)
                {
                    RegisterConsoleHandler(consoleHandler);
                }
            }
            {
                var textHandler = handlers as IWebBrowserTextEvents;
                if (null != textHandler)
                {
                    RegisterTextEventsHandler(textHandler);
                }
            }
            {
                var frameHandler = handlers as IWebBrowserFrameEvents;
                if (null != frameHandler)
                {
                    RegisterFrameEventsHandler(frameHandler);
                }
            }
            {
                var loadingHandler = handlers as IWebBrowserLoadingEvents;
                if (null != loadingHandler)
                {
                    RegisterLoadingEventsHandler(loadingHandler);
                }
            }
            {
                var requestHandler = handlers as IWebBrowserRequestEvents;
                if (null != requestHandler)
                {
                    RegisterRequestEventsHandler(requestHandler);
                }
            }
            {
                var callHandler = handlers as IWebBrowserJavaScriptCallEvents;
                if (null != callHandler)
                {
                    RegisterCallHandler(callHandler);
                }
            }
            {
                var loadHandler = handlers as ILoadHandlerEvents;
                if (null != loadHandler)
                {
                    RegisterLoadHandler(loadHandler);
                }
            }
        }

        /// <summary>
        /// Runs once, at browser creation, to attach handlers that were stored before the browser
        /// existed. Request and call handlers live on objects outside the browser, so they are not
        /// replayed.
        /// </summary>
        private void RegisterBrowserEventHandlers()
        {
            RegisterConsoleHandler(m_consoleMessageHandler);
            RegisterTextEventsHandler(m_browserTextHandler);
            RegisterFrameEventsHandler(m_frameEventsHandler);
            RegisterLoadingEventsHandler(m_loadingEventsHandler);
            if (null != m_loadHandler)
            {
                RegisterLoadHandler(m_loadHandler);
            }
        }

        /// <summary>
        /// Passing null also clears the stored fields, so these handlers are gone for good rather
        /// than waiting to be replayed. The load handler is not cleared here.
        /// </summary>
        private void UnregisterBrowserEventHandlers()
        {
            RegisterConsoleHandler(null);
            RegisterTextEventsHandler(null);
            RegisterFrameEventsHandler(null);
            RegisterLoadingEventsHandler(null);
            RegisterRequestEventsHandler(null);
            RegisterCallHandler(null);
        }

        /// <summary>
        /// Browser events may arrive on a non-UI thread, so each relay moves to the UI thread with
        /// Dispatcher.Invoke before calling the handler. If the handler was cleared in the
        /// meantime, the relay unsubscribes itself instead.
        /// </summary>
        private void OnConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_consoleMessageHandler)
                {
                    if (null != Browser)
                    {
                        Browser.ConsoleMessage -= OnConsoleMessage;
                    }
                    return;
                }
                m_consoleMessageHandler.OnJavaScriptConsoleMessage(ToLogSeverity(e.Level), e.Message, e.Source, e.Line);
            });
        }

        private void OnBrowserTitleChanged(object sender, TitleChangedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_browserTextHandler)
                {
                    if (null != Browser)
                    {
                        Browser.BrowserTitleChanged -= OnBrowserTitleChanged;
                    }
                    return;
                }
                m_browserTextHandler.OnBrowserTitleChanged(e.Title);
            });
        }

        private void OnBrowserAddressChanged(object sender, AddressChangedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_browserTextHandler)
                {
                    if (null != Browser)
                    {
                        Browser.BrowserAddressChanged -= OnBrowserAddressChanged;
                    }
                    return;
                }
                m_browserTextHandler.OnBrowserAddressChanged(e.Address);
            });
        }

        private void OnBrowserStatusMessage(object sender, StatusMessageEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_browserTextHandler)
                {
                    if (null != Browser)
                    {
                        Browser.StatusMessage -= OnBrowserStatusMessage;
                    }
                    return;
                }
                // The status text is passed on as the window status, through
                // OnWindowStatusChanged.
                m_browserTextHandler.OnWindowStatusChanged(e.Value);
            });
        }

        private void OnFrameLoadStart(object sender, FrameLoadStartEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_frameEventsHandler)
                {
                    if (null != Browser)
                    {
                        Browser.FrameLoadStart -= OnFrameLoadStart;
                    }
                    return;
                }
                // Each event gets a new Frame owned by this control. The raw transition type is
                // wrapped in a FrameLoadTransition.
                m_frameEventsHandler.OnFrameLoadStart(this, new Frame(this, e.Frame), new FrameLoadTransition(e.TransitionType));
            });
        }

        private void OnFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_frameEventsHandler)
                {
                    if (null != Browser)
                    {
                        Browser.FrameLoadEnd -= OnFrameLoadEnd;
                    }
                    return;
                }
                // Passes the HTTP status code through unchanged.
                m_frameEventsHandler.OnFrameLoadEnd(this, new Frame(this, e.Frame), e.HttpStatusCode);
            });
        }

        private void OnBrowserLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_loadingEventsHandler)
                {
                    if (null != Browser)
                    {
                        Browser.LoadingStateChanged -= OnBrowserLoadingStateChanged;
                    }
                    return;
                }
                m_loadingEventsHandler.OnLoadingStateChanged(this, e.CanGoBack, e.CanGoForward, e.IsLoading);
            });
        }

        private void OnBrowserLoadError(object sender, LoadErrorEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                if (null == m_loadingEventsHandler)
                {
                    if (null != Browser)
                    {
                        Browser.LoadError -= OnBrowserLoadError;
                    }
                    return;
                }
                // The error code reaches the handler as text built by ToLoadErrorCode, together
                // with the error text and the failed URL.
                m_loadingEventsHandler.OnLoadError(this, new Frame(this, e.Frame), ToLoadErrorCode(e.ErrorCode), e.ErrorText, e.FailedUrl);
            });
        }

        /// <summary>
        /// Maps one to one between the two severity enums; any value outside the six cases becomes
        /// Disable. ToCefSharpLogSeverity mirrors it in the other direction.
        /// </summary>
        private static LogSeverity ToLogSeverity(CefSharp.LogSeverity severity)
        {
            switch (severity)
            {
                case CefSharp.LogSeverity.Default: return LogSeverity.Default;
                case CefSharp.LogSeverity.Verbose: return LogSeverity.Verbose;
                case CefSharp.LogSeverity.Info: return LogSeverity.Info;
                case CefSharp.LogSeverity.Warning: return LogSeverity.Warning;
                case CefSharp.LogSeverity.Error: return LogSeverity.Error;
                case CefSharp.LogSeverity.Disable: return LogSeverity.Disable;
            }
            return LogSeverity.Disable;
        }

        private static CefSharp.LogSeverity ToCefSharpLogSeverity(LogSeverity severity)
        {
            switch (severity)
            {
                case LogSeverity.Default: return CefSharp.LogSeverity.Default;
                case LogSeverity.Verbose: return CefSharp.LogSeverity.Verbose;
                case LogSeverity.Info: return CefSharp.LogSeverity.Info;
                case LogSeverity.Warning: return CefSharp.LogSeverity.Warning;
                case LogSeverity.Error: return CefSharp.LogSeverity.Error;
                case LogSeverity.Disable: return CefSharp.LogSeverity.Disable;
            }
            return CefSharp.LogSeverity.Disable;
        }

        /// <summary>
        /// Formats the enum name followed by its numeric value. Example: Aborted (-3) becomes
        /// "Aborted(-3)". A value with no enum name prints its number twice, such as "-999(-999)".
        /// </summary>
        private static string ToLoadErrorCode(CefSharp.CefErrorCode cefErrorCode)
        {
            return string.Format("{0}({1})", cefErrorCode, (int)cefErrorCode);
        }

        /// <summary>
        /// Makes this control the root visual of a Win32 HwndSource sized to its content, and ties
        /// their lifetimes so that disposing the source disposes this control. Assignment unhooks
        /// the incoming and previous sources, detaches the previous root visual, then attaches the
        /// new source, or stores null once disposed. Each step swallows its own exceptions, and
        /// during shutdown the setter does nothing.
        /// </summary>
        public HwndSource HwndSource
        {
            set
            {
                if (Environment.IsShuttingDown)
                {
                    // skip when shutting down
                    return;
                }
                try
                {
                    if (null != value)
                    {
                        // Unsubscribing the incoming source first keeps a reassignment of the same
                        // source from adding a second Disposed subscription.
                        value.Disposed -= OnHwndSourceDisposed;
                    }
                }
                catch { }

                try
                {
                    if (null != m_hwndSource)
                    {
                        m_hwndSource.RootVisual = null;
                        m_hwndSource.Disposed -= OnHwndSourceDisposed;
                    }
                }
                catch { }

                try
                {
                    m_hwndSource = (IsDisposed) ? null : value;

                }
                catch { }

                try
                {
                    if (null != m_hwndSource)
                    {
                        m_hwndSource.RootVisual = this;
                        m_hwndSource.SizeToContent = SizeToContent.WidthAndHeight;
                        m_hwndSource.Disposed += OnHwndSourceDisposed; ;
                    }
                }
                catch { }
            }
            get
            {
                return m_hwndSource;
            }
        }
        private HwndSource m_hwndSource;

        /// <summary>
        /// Disposes this control when its host source goes away. Exceptions are swallowed because
        /// this runs inside the source's own teardown.
        /// </summary>
        private void OnHwndSourceDisposed(object sender, EventArgs e)
        {
            try
            {
                if (!IsDisposed)
                {
                    Dispose();
                }
            }
            catch { }
        }

        public void PushString(string _id, string _value)
        {
        }

        /// <summary>
        /// Every constructor calls Environment.Initialize, but only the first actually starts Cef.
        /// The binding map, default host object and request and lifespan handlers are built here so
        /// that Register* calls work before Initialize.
        /// </summary>
        public InvWebBrowserUserControl()
        {
            InitializeComponent();
            Environment.Initialize();
            RegisteredHostBindings = new Dictionary<string, object>();
            DefaultHostObject = new EventsHostObject(Dispatcher);
            RequestHandler = new InvRequestHandler() {WebBrowser = this, Dispatcher = this.Dispatcher};
            LifeSpanHandler = new InvLifeSpanHandler() {WebBrowser = this, Dispatcher = this.Dispatcher};
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// IsDisposed is set before any teardown, so a second call does nothing. Cleanup runs
        /// first. Then, unless shutting down, the HwndSource and the browser are each disposed and
        /// their references cleared, each in its own try block. The disposing flag is not read, so
        /// the finalizer does the same work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                IsDisposed = true;
                Cleanup();
                if (Environment.IsShuttingDown)
                {
                    // skip when shutting down
                    return;
                }
                try
                {
                    if (null != HwndSource)
                    {
                        // Cleanup has already removed OnHwndSourceDisposed from this source, so
                        // disposing it does not call back into Dispose. Assigning null afterwards
                        // goes through the setter, which stores null.
                        HwndSource.Dispose();
                        HwndSource = null;
                    }
                }
                catch { }
                try
                {
                    if (null != Browser)
                    {
                        Browser.Dispose();
                        Browser = null;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Performs three independent steps, each swallowing its own exceptions so a failure does
        /// not stop the rest. First it detaches from the HwndSource. Then it detaches the browser's
        /// events and handlers and breaks the request and lifespan handlers' references to this
        /// control. Finally it force-closes the browser unless shutting down. It is public, so it
        /// can run without Dispose.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                if (!Environment.IsShuttingDown)
                {
                    var hwndSource = HwndSource;
                    if (null != hwndSource)
                    {
                        hwndSource.Disposed -= OnHwndSourceDisposed;
                        hwndSource.RootVisual = null;
                    }
                }
            }
            catch { }
            try
            {
                if (null != Browser)
                {
                    Browser.Cleanup();
                    // Must run while RequestHandler and LifeSpanHandler still exist, because
                    // RegisterRequestEventsHandler(null) writes into both. They are nulled only
                    // afterwards.
                    UnregisterBrowserEventHandlers();
                    if (null != RequestHandler)
                    {
                        RequestHandler.Dispatcher = null;
                        RequestHandler.WebBrowser = null;
                        RequestHandler.RequestEvents = null;
                        RequestHandler = null;
                    }
                    if (null != LifeSpanHandler)
                    {
                        LifeSpanHandler.Dispatcher = null;
                        LifeSpanHandler.WebBrowser = null;
                        LifeSpanHandler.RequestEvents = null;
                        LifeSpanHandler = null;
                    }
                    Browser.RequestHandler = null;
                    Browser.LifeSpanHandler = null;
                    WhenBrowserIsInitializedUrl = string.Empty;
                    Browser.IsInitializedChanged -= OnIsInitializedChanged;
                }
            }
            catch { }
            try
            {
                if (!Environment.IsShuttingDown)
                {
                    CloseBrowser(true);
                }
            }
            catch { }
        }

        ~InvWebBrowserUserControl()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Once disposal has run explicitly, the finalizer is not needed and is suppressed.
            GC.SuppressFinalize(this);
        }


#region IManagedWebBrowser
        /// <summary>
        /// Maps the interface's Unloaded event onto the control's own routed Unloaded event.
        /// Handlers added through the interface therefore fire when WPF unloads the control.
        /// </summary>
        event RoutedEventHandler IManagedWebBrowser.Unloaded
        {
            add
            {
                Unloaded += value;
            }
            remove
            {
                Unloaded -= value;
            }
        }
#endregion IManagedWebBrowser

    }
}
