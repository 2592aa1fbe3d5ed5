/*
 * Same shape as Exception: three one-line constructors that forward to the base class and add no
 * state.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class GeometryUploadException : Exception
    {
        public GeometryUploadException() { }
        
        public GeometryUploadException(string message) : base(message) { }

        public GeometryUploadException(string message, Exception innerException) : base(message, innerException) { }
    }
}
