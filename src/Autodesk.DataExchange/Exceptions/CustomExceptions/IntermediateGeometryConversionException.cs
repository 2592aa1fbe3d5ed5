/*
 * Exception subclass carrying only a message and an optional cause; callers tell it apart from
 * other failures solely by its type.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class IntermediateGeometryConversionException : Exception
    {
        public IntermediateGeometryConversionException()
        {
        }
                                
        public IntermediateGeometryConversionException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the original error as InnerException.
        /// </summary>
        public IntermediateGeometryConversionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
