/*
 * Routes authentication challenges from CefSharp to the registered IWebBrowserRequestEvents on the
 * WPF Dispatcher's thread, handing it a wrapper around the CEF auth callback. The wrapper ignores
 * every call once the underlying callback is null or disposed, so a handler that answers late does
 * nothing rather than reach a released object.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using CefSharp;
using CefSharp.Handler;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class InvRequestHandler : RequestHandler
    {
        public Dispatcher Dispatcher { get; set; }
        public IWebBrowser WebBrowser { get; set; }
        public IWebBrowserRequestEvents RequestEvents { get; set; }

        protected override bool GetAuthCredentials(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, CefSharp.IAuthCallback callback)
        {
            // Until the owner has set all three properties, and once the browser is disposed, the
            // base RequestHandler decides.
            if (RequestEvents == null || WebBrowser == null || WebBrowser.IsDisposed || Dispatcher == null)
                return base.GetAuthCredentials(browserControl, browser, originUrl, isProxy, host, port, realm, scheme, callback);

            bool waiting = true;
            bool approved = false;

            // The handler's boolean goes back to CEF; true means the challenge will be completed
            // later through the callback's Continue or Cancel.
            Dispatcher.Invoke(() =>
            {
                approved = RequestEvents.GetAuthCredentials(WebBrowser, originUrl, isProxy, host, port, realm, scheme, new AuthCallback(callback));
                waiting = false;
            });

            SpinWait.SpinUntil(() => { return !waiting; });
            return approved;
        }

        /// <summary>
        /// Forwards Continue, Cancel and Dispose to the CEF callback only while it exists and is
        /// not disposed.
        /// </summary>
        internal class AuthCallback : IAuthCallback
        {
            public AuthCallback(CefSharp.IAuthCallback authCallback)
            {
                m_authCallback = authCallback;
            }

            /// <inheritdoc />
            public bool IsDisposed => m_authCallback == null || m_authCallback.IsDisposed;

            /// <inheritdoc />
            public void Cancel()
            {
                if (IsDisposed)
                    return;

                m_authCallback.Cancel();
            }

            /// <inheritdoc />
            public void Continue(String username, String password)
            {
                if (IsDisposed)
                    return;

                m_authCallback.Continue(username, password);
            }

            /// <inheritdoc />
            public void Dispose()
            {
                if (IsDisposed)
                    return;
                m_authCallback.Dispose();
            }

            private CefSharp.IAuthCallback m_authCallback;
        }
    }
}
