/*
 * Forwards the IManagedWebBrowser API to the InvWebBrowserUserControl the caller assigns to
 * Browser. Public members check for a null Browser first: calls then do nothing, queries return 0,
 * false or null, and event subscriptions are dropped. Width keeps its own state: setting it
 * applies a slightly different width first and the requested one shortly after, through a one-shot
 * timer and the control's Dispatcher, while m_width remembers the requested value for the getter.
 */
using CefSharp;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Timers;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// WebBrowser Proxy. Delegates to the InvWebBrowser.
    /// </summary>
    public class ManagedWebBrowser : IManagedWebBrowser
    {
        /// <summary>
        /// A handler added while Browser is null is dropped, and one added to an earlier Browser
        /// stays on that control.
        /// </summary>
        public virtual event RoutedEventHandler Unloaded
        {
            add
            {
                if (Browser != null)
                    Browser.Unloaded += value;
            }
            remove
            {
                if (Browser != null)
                    Browser.Unloaded -= value;
            }
        }
        public InvWebBrowserUserControl Browser { get; set; }
        public virtual double Width
        {
            // Once a width has been set through this proxy, m_width is reported even while the
            // intermediate width is showing; before that, the control's own Width, or 0 with no
            // control.
            get => m_width >= 0 ? m_width : Browser == null ? 0 : Browser.Width;
            set
            {
                if (Browser != null)
                {
                    // Make WPF resize by first setting a different width, then setting
                    // the desired width in a timer callback once the intermediate value
                    // has been applied.
                    Jiggle(value);
                }
            }
        }

        private void Jiggle(double width)
        {
            m_width = width;
            // The intermediate width differs by one unit and stays positive: 300 becomes 299,
            // while 1 becomes 2 and 0.5 becomes 1.5.
            double bogus = width > 1 ? width - 1 : width + 1;
            Browser.Width = bogus;
            m_timer.Elapsed += OnSetWidth;
            m_timer.Enabled = true;
        }

        private void OnSetWidth(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so the final width goes through the control's
            // Dispatcher, reading m_width at that moment so the latest requested width is applied.
            Browser.Dispatcher.Invoke(() => Browser.Width = m_width);
            // Unsubscribing and disabling return the timer to its idle state for the next Jiggle.
            m_timer.Elapsed -= OnSetWidth;
            m_timer.Enabled = false;
        }

        public virtual double Height
        {
            get => Browser == null ? 0 : Browser.Height;
            set
            {
                if (Browser != null)
                    Browser.Height = value;
            }
        }

        public virtual void RegisterConsoleHandler(IWebBrowserJavaScriptConsoleMessageEvents handler)
        {
            Browser?.RegisterConsoleHandler(handler);
        }

        public virtual void RegisterTextEventsHandler(IWebBrowserTextEvents handler)
        {
            Browser?.RegisterTextEventsHandler(handler);
        }
        public virtual void RegisterFrameEventsHandler(IWebBrowserFrameEvents handler)
        {
            Browser?.RegisterFrameEventsHandler(handler);
        }
        public virtual void RegisterLoadingEventsHandler(IWebBrowserLoadingEvents handler)
        {
            Browser?.RegisterLoadingEventsHandler(handler);
        }
        public virtual void RegisterRequestEventsHandler(IWebBrowserRequestEvents handler)
        {
            Browser?.RegisterRequestEventsHandler(handler);
        }
        public virtual void RegisterCallHandler(IWebBrowserJavaScriptCallEvents handler)
        {
            Browser?.RegisterCallHandler(handler);
        }

        /// <summary>
        /// The type tests are independent, so an object implementing several interfaces is
        /// registered for each, and every registration goes through the virtual Register methods so
        /// subclasses can intercept it.
        /// </summary>
        public void RegisterAllEventHandlers(IWebBrowserEvents handlers)
        {
            if (handlers is IWebBrowserJavaScriptConsoleMessageEvents jev)
                RegisterConsoleHandler(jev);
            if (handlers is IWebBrowserTextEvents tev)
                RegisterTextEventsHandler(tev);
            if (handlers is IWebBrowserFrameEvents fev)
                RegisterFrameEventsHandler(fev);
            if (handlers is IWebBrowserLoadingEvents lev)
                RegisterLoadingEventsHandler(lev);
            if (handlers is IWebBrowserRequestEvents rev)
                RegisterRequestEventsHandler(rev);
            if (handlers is IWebBrowserJavaScriptCallEvents cev)
                RegisterCallHandler(cev);
        }

        public virtual void Initialize()
        {
            Browser?.Initialize();
        }

        public virtual void GoBack()
        {
            Browser?.GoBack();
        }

        public virtual void GoForward()
        {
            Browser?.GoForward();
        }

        public virtual void Reload(bool ignoreCache = false)
        {
            Browser?.Reload(ignoreCache);
        }

        public virtual void StopLoad()
        {
            Browser?.StopLoad();
        }

        public virtual HwndSource HwndSource
        {
            get => Browser?.HwndSource;
            set
            {
                if (Browser != null)
                    Browser.HwndSource = value;
            }
        }

        public virtual void Cleanup()
        {
            Browser?.Cleanup();
        }

        public virtual bool ExecuteJavaScriptAsync(string methodName, params object[] args)
        {
            return Browser != null && Browser.ExecuteJavaScriptAsync(methodName, args);
        }

        public virtual bool ExecuteJavaScriptAsync(string script)
        {
            return Browser != null && Browser.ExecuteJavaScriptAsync(script);
        }

        public virtual void PushString(string id, string value)
        {
            Browser?.PushString(id, value);
        }

        public virtual void Load(string url)
        {
            Browser?.Load(url);
        }

        public virtual void ShowDevTools()
        {
            Browser?.ShowDevTools();
        }

        public virtual bool Veiled
        {
            get => Browser != null && Browser.Veiled;
            set
            {
                if(Browser != null)
                    Browser.Veiled = value;
            }
        }
        public virtual void SetSolidVeil(Color background)
        {
            Browser?.SetSolidVeil(background);
        }
        public virtual void SetGradientVeil(Color top, Color bottom)
        {
            Browser?.SetGradientVeil(top,bottom);
        }

        public virtual bool SetImageVeil(string imagePath)
        {
            return Browser != null && Browser.SetImageVeil(imagePath);
        }

        public virtual void Dispose()
        {
            Browser?.Dispose();
        }

        /// <summary>
        /// One-shot timer with a 1 ms interval, used only by the Width jiggle and left disabled
        /// between jiggles.
        /// </summary>
        private System.Timers.Timer m_timer = new System.Timers.Timer() { Interval = 1.0, AutoReset = false, Enabled = false };
        /// <summary>
        /// -1 means no width has been set through this proxy, so the getter falls back to the
        /// control.
        /// </summary>
        private double m_width = -1.0;
    }
}
