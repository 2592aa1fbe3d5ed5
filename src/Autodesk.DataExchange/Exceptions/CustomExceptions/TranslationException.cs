/*
 * Exception type that adds no state; each of its three constructors passes any message and inner
 * exception straight through to Exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class TranslationException : Exception
    {
        public TranslationException()
        {
        }

        public TranslationException(string message) : base(message)
        {
        }

        public TranslationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
