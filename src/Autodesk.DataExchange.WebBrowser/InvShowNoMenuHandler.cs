using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Context menu handler that shows no context menu: it empties the menu before it opens.
    /// </summary>
    internal class InvShowNoMenuHandler : IContextMenuHandler
    {
        /// <inheritdoc />
        public void OnBeforeContextMenu(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // An empty model means no menu opens. The control uses this handler only when
            // EnableContextMenu is false.
            model.Clear();
        }
    }
}
