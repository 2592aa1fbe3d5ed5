/*
 * Holds an HTTP status code and body. The subclasses hide the string Response with a Stream or
 * byte array, so a reference typed as the base class still reads the string.
 */
using System.IO;

namespace Autodesk.DataExchange.Core.Models
{
    internal class HTTPResponse
    {
        public int StatusCode { get; set; }

        public string Response { get; set; }
    }

    internal class HTTPResponseIO : HTTPResponse
    {
        public new Stream Response { get; set; }
    }

    internal class HTTPResponseBytes : HTTPResponse
    {
        public new byte[] Response { get; set; }
    }
}
