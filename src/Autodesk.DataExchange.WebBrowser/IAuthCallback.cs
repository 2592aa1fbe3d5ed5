using System;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Answers a request for authentication credentials: continue with a user name and password, or cancel.
    /// </summary>
    public interface IAuthCallback : IDisposable
    {
        /// <summary>
        /// Reports whether Dispose has run.
        /// </summary>
        bool IsDisposed { get; }

        void Cancel();

        /// <summary>
        /// Supplies credentials for the pending request.
        /// </summary>
        void Continue(String username, String password);
    }
}
