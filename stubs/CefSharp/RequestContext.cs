// Stand-in for CefSharp.RequestContext and RequestContextSettings (CefSharp): the browser's storage context, here only its cache path.
namespace CefSharp
{
    public class RequestContextSettings
    {
        public string CachePath { get; set; }
    }

    public class RequestContext
    {
        public RequestContext(RequestContextSettings settings)
        {
            CachePath = settings.CachePath;
        }

        public string CachePath { get; }
    }
}
