using System;
using Autodesk.DataExchange.Resiliency;
using System.Net.Http;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Core
{
    internal class HttpClientWrapper : IHttpClientWrapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpClientWrapper"/> class.
        /// </summary>
        public HttpClientWrapper()
        {
        }

        /// <summary>
        /// Gets the specified uri as a string asynchronous.
        /// </summary>
        /// <param name="url">The request url.</param>
        /// <returns>task object.</returns>
        public async Task<string> GetAsStringAsync(string url)
        {
            var resiliencHandler = new CustomHttpClient(string.Empty, null);
            // A null url throws ArgumentNullException, and a relative or malformed url throws
            // UriFormatException, before any request is sent.
            var message = await resiliencHandler.GetInstance().SendAsync(new HttpRequestMessage { RequestUri = new Uri(url) }).ConfigureAwait(false);
            // A non-success status throws HttpRequestException instead of returning the error
            // body.
            message.EnsureSuccessStatusCode();
            return await message.Content.ReadAsStringAsync().ConfigureAwait(false);
        }
    }
}
