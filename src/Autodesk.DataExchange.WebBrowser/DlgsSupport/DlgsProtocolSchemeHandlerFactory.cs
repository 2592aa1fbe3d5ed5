/*
 * Creates a DlgsProtocolSchemeHandler for requests on the scheme named by
 * InvWebBrowserUserControl.DlgsInvScheme, compared ignoring case; any other scheme name raises
 * UnsupportedException.
 */
using CefSharp;
using System;
using Autodesk.DataExchange.Exceptions;

namespace Autodesk.DataExchange.WebBrowser.DlgsSupport
{
    /// <summary>
    /// Implements custom scheme handler factory
    /// </summary>
    public class DlgsProtocolSchemeHandlerFactory : CefSharp.ISchemeHandlerFactory
    {
        /// <inheritdoc />
        public IResourceHandler Create(CefSharp.IBrowser browser, CefSharp.IFrame frame, string schemeName, IRequest request)
        {
            if (string.Compare(schemeName, InvWebBrowserUserControl.DlgsInvScheme, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // A new handler per request, since each one holds its own stream and MIME type.
                return new DlgsProtocolSchemeHandler();
            }
            throw new UnsupportedException("Unsupported scheme name " + schemeName + ".");
        }
    }
}
