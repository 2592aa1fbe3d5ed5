/*
 * Wraps a CefSharp frame behind this library's IFrame so callers get fallback values instead of
 * reaching a missing, disposed or invalid frame. Each getter checks the wrapped frame first and
 * returns false, an empty string, -1 or null in those cases, and LoadUrl then does nothing. The
 * owning browser wrapper is carried along so Parent can wrap the parent frame the same way.
 */
using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class Frame : IFrame
    {
        private CefSharp.IFrame CefFrame { get; set; }

        /// <summary>
        /// Leaves both the frame and Browser null, so IsDisposed is true and every accessor returns
        /// its fallback.
        /// </summary>
        internal Frame()
        {
        }

        internal Frame(Autodesk.DataExchange.WebBrowser.IWebBrowser browser, CefSharp.IFrame frame)
        {
            Browser = browser;
            CefFrame = frame;
        }

        public bool IsDisposed
        {
            get { return CefFrame == null || CefFrame.IsDisposed; }
        }

        public bool IsValid
        {
            get { return CefFrame != null && CefFrame.IsValid; }
        }

        public Autodesk.DataExchange.WebBrowser.IWebBrowser Browser { get; private set; }

        public bool IsMain
        {
            get { return !IsDisposed && IsValid && CefFrame != null && CefFrame.IsMain; }
        }

        public string Name
        {
            get
            {
                if (IsDisposed || !IsValid || CefFrame == null)
                    return string.Empty;

                return CefFrame.Name;
            }
        }

        public long Identifier
        {
            get
            {
                if (IsDisposed || !IsValid || CefFrame == null)
                    return -1;

                return CefFrame.Identifier;
            }
        }

        public bool IsFocused
        {
            get { return !IsDisposed && IsValid && CefFrame != null && CefFrame.IsFocused; }
        }

        public IFrame Parent
        {
            get
            {
                if (IsDisposed || !IsValid || CefFrame == null || Browser == null)
                    return null;

                // A new wrapper is built on each read, around CefFrame.Parent.
                return new Frame(Browser, CefFrame.Parent);
            }
        }

        public string Url
        {
            get
            {
                if (IsDisposed || !IsValid || CefFrame == null)
                    return string.Empty;

                return CefFrame.Url;
            }
        }

        public void LoadUrl(string url)
        {
            if (IsDisposed) return;
            if (!IsValid) return;
            CefFrame.LoadUrl(url);
        }
    }
}
