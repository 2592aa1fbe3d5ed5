// Stand-in for CefSharp's custom-scheme types: ISchemeHandlerFactory, IResourceHandler, ResourceHandler, IRequest,
// ICallback and CefReturnValue (CefSharp). ResourceHandler serves a stream with a MIME type.
using System;
using System.IO;
using System.Web;

namespace CefSharp
{
    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IResourceHandler
    {
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface ICallback : IDisposable
    {
        void Continue();
    }

    /// <summary>
    /// CefSharp also has ContinueAsync, for a request answered later through the callback; this
    /// stub lacks it.
    /// </summary>
    public enum CefReturnValue
    {
        Cancel,
        Continue
    }

    public class ResourceHandler : IResourceHandler
    {
        public ResourceHandler(string mimeType, Stream stream)
        {
            MimeType = mimeType;
            Stream = stream;
        }

        public string MimeType { get; set; }
        public Stream Stream { get; set; }
        public bool AutoDisposeStream { get; set; }

        /// <summary>The MIME type of a file extension (".html" or "html"), from the framework's MIME map.</summary>
        public static string GetMimeType(string extension)
        {
            return MimeMapping.GetMimeMapping("resource" + (extension.StartsWith(".") ? extension : "." + extension));
        }

        /// <summary>Serves <see cref="Stream"/>: the request goes on at once.</summary>
        public virtual CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            callback.Continue();
            return CefReturnValue.Continue;
        }
    }
}
