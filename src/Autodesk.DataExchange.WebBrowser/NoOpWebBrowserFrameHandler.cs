using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Does nothing for either frame event. Only OnFrameLoadEnd is virtual, so a subclass can
    /// override load end but can only hide OnFrameLoadStart, and calls made through the interface
    /// still reach this empty one.
    /// </summary>
    public class NoOpWebBrowserFrameHandler : IWebBrowserFrameEvents
    {
        /// <summary>
        /// Called when a frame starts loading its content.<see cref="T:CefSharp.IWebBrowser" />
        /// Once for each request. Also notifies about subframe requests.
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="frame"> is the frame that will load its content.</param>
        /// <param name="transition"></param>
        /// <seealso cref="T:CefSharp.IWebBrowser" />
        public void OnFrameLoadStart(IWebBrowser browser, IFrame frame, IFrameLoadTransition transition)
        {
        }

        /// <summary>
        /// Called when a frame finished loading its content.<see cref="T:CefSharp.IWebBrowser" />
        /// Once for each request. Also notifies about subframe requests.
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="frame"> is the frame that just loaded its content.</param>
        /// <param name="httpStatusCode"> http response code. 0 for non-http requests.</param>
        /// <remarks> even if response/content is a 404 - this is still considered ok.</remarks>
        /// <seealso cref="T:CefSharp.IWebBrowser" />
        public virtual void OnFrameLoadEnd(IWebBrowser browser, IFrame frame, int httpStatusCode)
        {
        }
    }
}
