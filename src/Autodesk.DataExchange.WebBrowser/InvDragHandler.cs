/*
 * Cancels every drag into the browser and ignores draggable-region changes.
 */
using CefSharp;
using CefSharp.Enums;
using System.Collections.Generic;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class InvDragHandler: IDragHandler
    {
        /// <inheritdoc />
        public bool OnDragEnter(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, IDragData dragData, DragOperationsMask mask)
        {
            // Returning true tells CefSharp to cancel the drag, so nothing can be dropped into the
            // page.
            return true;
        }

        /// <inheritdoc />
        public void OnDraggableRegionsChanged(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, IList<CefSharp.DraggableRegion> regions)
        {
        }
    }
}
