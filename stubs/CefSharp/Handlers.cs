// Stand-in for the CefSharp handler interfaces the browser control implements or sets (ILoadHandler, ILifeSpanHandler,
// IDragHandler, IRequestHandler with its base class CefSharp.Handler.RequestHandler, IContextMenuHandler) and the types
// in their signatures (IAuthCallback, WindowOpenDisposition, popup/window/settings and drag data, IMenuModel) (CefSharp).
using System;
using System.Collections.Generic;
using CefSharp.Enums;

namespace CefSharp
{
    public interface ILoadHandler
    {
        void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs);
        void OnFrameLoadStart(IWebBrowser chromiumWebBrowser, FrameLoadStartEventArgs frameLoadStartArgs);
        void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs);
        void OnLoadingStateChange(IWebBrowser chromiumWebBrowser, LoadingStateChangedEventArgs loadingStateChangedArgs);
    }

    public interface ILifeSpanHandler
    {
        bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName,
            WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo,
            IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    public enum WindowOpenDisposition
    {
        Unknown,
        CurrentTab,
        SingletonTab,
        NewForegroundTab,
        NewBackgroundTab,
        NewPopup,
        NewWindow,
        SaveToDisk,
        OffTheRecord,
        IgnoreAction
    }

    public interface IPopupFeatures
    {
    }

    public interface IWindowInfo
    {
    }

    public interface IBrowserSettings
    {
    }

    public interface IDragHandler
    {
        bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask);
        void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions);
    }

    public interface IDragData
    {
    }

    /// <summary>
    /// Empty here; CefSharp's DraggableRegion carries a rectangle and whether it is draggable.
    /// </summary>
    public struct DraggableRegion
    {
    }

    /// <summary>
    /// Only GetAuthCredentials is declared here; CefSharp's IRequestHandler also has navigation,
    /// certificate and resource-request callbacks.
    /// </summary>
    public interface IRequestHandler
    {
        bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host,
            int port, string realm, string scheme, IAuthCallback callback);
    }

    public interface IAuthCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Cancel();
        void Continue(string username, string password);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
    }

    public interface IContextMenuParams
    {
    }

    /// <summary>
    /// Only Clear is declared here; CefSharp's IMenuModel also adds, removes and reads menu items.
    /// </summary>
    public interface IMenuModel
    {
        bool Clear();
    }
}

namespace CefSharp.Enums
{
    /// <summary>
    /// No flags are named here, unlike CefSharp, whose mask names operations such as copy, move,
    /// link and delete.
    /// </summary>
    [Flags]
    public enum DragOperationsMask : uint
    {
    }
}

namespace CefSharp.Handler
{
    /// <summary>Base request handler: answers the browser's requests through overridable methods.</summary>
    public class RequestHandler : IRequestHandler
    {
        bool IRequestHandler.GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy,
            string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            return GetAuthCredentials(chromiumWebBrowser, browser, originUrl, isProxy, host, port, realm, scheme, callback);
        }

        /// <summary>Returns true when <paramref name="callback"/> will be answered; false cancels the authentication.</summary>
        protected virtual bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy,
            string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            return false;
        }
    }
}
