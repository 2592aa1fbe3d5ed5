using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Title and status handlers are virtual, but OnBrowserAddressChanged is not. A subclass cannot
    /// override address changes; calls through the interface reach this empty method.
    /// </summary>
    public class NoOpWebBrowserTextHandler : IWebBrowserTextEvents
    {
        /// <summary>
        /// Called when the browser's title has changed
        /// </summary>
        /// <param name="newTitle"> is the Browsers new title (also the header of popup windows)</param>
        /// <seealso cref="T:CefSharp.IWebBrowser" />
        public virtual void OnBrowserTitleChanged(string newTitle)
        {
        }

        /// <summary>
        /// Called when the browser's address changed.
        /// </summary>
        /// <param name="newAddress"> is the new url address</param>
        /// <seealso cref="T:CefSharp.IWebBrowser" />
		public void OnBrowserAddressChanged(string newAddress)
        {
        }

        /// <summary>
        /// Called when the browser's status message has changed.
        ///</summary>
        /// <param name="newStatus"> is the new status message.</param>
        /// <seealso cref="T:CefSharp.IWebBrowser" />
        public virtual void OnWindowStatusChanged(string newStatus)
        {
        }
    }
}
