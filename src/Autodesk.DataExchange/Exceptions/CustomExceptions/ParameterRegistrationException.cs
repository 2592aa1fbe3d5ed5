/*
 * Exception subclass with no added members; its three constructors match those of Exception and
 * pass their arguments through unchanged.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class ParameterRegistrationException : Exception
    {
        public ParameterRegistrationException()
        {
        }

        public ParameterRegistrationException(string message) : base(message)
        {
        }

        public ParameterRegistrationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
