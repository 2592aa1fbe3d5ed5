using System.Windows;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// A web browser that can be managed by its host (implemented by InvWebBrowserUserControl and its proxy ManagedWebBrowser).
    /// </summary>
    public interface IManagedWebBrowser
    {
        /// <summary>
        /// Raised when the browser control is unloaded.
        /// </summary>
        event RoutedEventHandler Unloaded;
    }
}
