namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// A web browser control as seen by its handlers (implemented by InvWebBrowserUserControl).
    /// </summary>
    public interface IWebBrowser
    {
        /// <summary>
        /// Whether the browser control has been disposed.
        /// </summary>
        bool IsDisposed { get; }
    }
}
