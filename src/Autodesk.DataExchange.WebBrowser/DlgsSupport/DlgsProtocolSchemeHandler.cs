/*
 * Answers a browser resource request from the in-memory .dlgs cache. The request URL goes to
 * DlgsCache.GetStream; a found entry is sent with a MIME type taken from its file extension, and a
 * missing one cancels the request.
 */
using CefSharp;
using System.IO;

namespace Autodesk.DataExchange.WebBrowser.DlgsSupport
{
    ///<summary>
    /// Implements the CefResourceHandler handler.
    /// This handler will read the content from dlgs files.
    /// </summary>
    public class DlgsProtocolSchemeHandler : CefSharp.ResourceHandler
    {
        /// <inheritdoc />
        public override CefSharp.CefReturnValue ProcessRequestAsync(CefSharp.IRequest request, CefSharp.ICallback callback)
        {
            string file = null;
            Stream = DlgsCache.GetStream(request.Url, out file);
            if (Stream != null)
            {
                var fileExtension = Path.GetExtension(file);
                MimeType = GetMimeType(fileExtension);
                // The base handler disposes the entry stream once the response has been sent.
                AutoDisposeStream = true;
                callback.Continue();
                return CefSharp.CefReturnValue.Continue;
            }
            callback.Dispose();
            return CefSharp.CefReturnValue.Cancel;
        }

        ///<summary>
        /// Constructor
        /// </summary>
        public DlgsProtocolSchemeHandler() :base("text/html",null)
        {
        }
    }
}
