// Stand-in for CefSharp.IWebBrowser, IBrowser, IBrowserHost, IFrame and WebBrowserExtensions (CefSharp): the browser
// control, the native browser behind it and its frames. The extensions build the script or URL and hand it to the browser.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace CefSharp
{
    public interface IWebBrowser : IDisposable
    {
        string Address { get; }
        string TooltipText { get; }
        bool IsBrowserInitialized { get; }
        bool CanExecuteJavascriptInMainFrame { get; }
        bool IsDisposed { get; }
        IRequestHandler RequestHandler { get; set; }
        ILifeSpanHandler LifeSpanHandler { get; set; }
        IJavascriptObjectRepository JavascriptObjectRepository { get; }
        event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
        event EventHandler<StatusMessageEventArgs> StatusMessage;
        event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        event EventHandler<LoadErrorEventArgs> LoadError;
        IBrowser GetBrowser();
        void Load(string url);
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
        IFrame FocusedFrame { get; }
        int Identifier { get; }
        bool IsLoading { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        bool IsDisposed { get; }
        IBrowserHost GetHost();
        void CloseBrowser(bool forceClose);
        IFrame GetFrame(long identifier);
        IFrame GetFrame(string name);
        int GetFrameCount();
        List<long> GetFrameIdentifiers();
        List<string> GetFrameNames();
        void GoBack();
        void GoForward();
        void Reload(bool ignoreCache);
        void StopLoad();
    }

    /// <summary>
    /// Only ShowDevTools is declared here; CefSharp's IBrowserHost has many more members.
    /// </summary>
    public interface IBrowserHost
    {
        void ShowDevTools();
    }

    public interface IFrame
    {
        bool IsDisposed { get; }
        bool IsValid { get; }
        bool IsMain { get; }
        string Name { get; }
        long Identifier { get; }
        bool IsFocused { get; }
        IFrame Parent { get; }
        string Url { get; }
        void LoadUrl(string url);
        void ExecuteJavaScriptAsync(string code);
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
            // No CanExecuteJavascriptInMainFrame check is made before the call, unlike CefSharp,
            // which throws when the main frame cannot run script yet.
            browser.GetBrowser().MainFrame.ExecuteJavaScriptAsync(script);
        }

        /// <summary>Calls the script function <paramref name="methodName"/> with the arguments written as JavaScript literals.</summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string methodName, params object[] args)
        {
            browser.ExecuteScriptAsync(methodName + "(" + string.Join(", ", args.Select(ToJavascriptLiteral)) + ");");
        }

        public static void LoadHtml(this IWebBrowser browser, string html)
        {
            browser.Load("data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(html)));
        }

        public static void ShowDevTools(this IWebBrowser browser)
        {
            browser.GetBrowser().GetHost().ShowDevTools();
        }

        private static string ToJavascriptLiteral(object value)
        {
            switch (value)
            {
                case null: return "null";
                case bool b: return b ? "true" : "false";
                case string s: return HttpUtility.JavaScriptStringEncode(s, true);
                case IFormattable f when value.GetType().IsPrimitive || value is decimal: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return HttpUtility.JavaScriptStringEncode(value.ToString(), true);
            }
        }
    }
}
