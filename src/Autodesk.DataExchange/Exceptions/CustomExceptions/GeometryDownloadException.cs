/*
 * Distinct only by type: it holds no extra state, and each constructor passes its arguments
 * unchanged to Exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class GeometryDownloadException : Exception
    {
        public GeometryDownloadException()
        {
        }

        public GeometryDownloadException(string message) : base(message)
        {
        }

        /// <summary>
        /// Preserves the cause as InnerException.
        /// </summary>
        public GeometryDownloadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
