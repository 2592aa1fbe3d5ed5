/*
 * Exception type that adds no state; each of its three constructors passes any message and inner
 * exception straight to Exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class GeneralException : Exception
    {
        public GeneralException()
        {
        }

        public GeneralException(string message) : base(message)
        {
        }

        public GeneralException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
