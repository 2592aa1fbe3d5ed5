/*
 * Exception subclass with no fields of its own; the parameterless, message and message-plus-cause
 * constructors mirror those of Exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class GeometryTranslationException : Exception
    {
        public GeometryTranslationException()
        {
        }

        public GeometryTranslationException(string message) : base(message)
        {
        }

        public GeometryTranslationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
