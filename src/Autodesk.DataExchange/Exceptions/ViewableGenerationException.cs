/*
 * Exception with message and message-plus-cause constructors, both forwarding to the base; it has
 * no parameterless constructor.
 */
using System;

namespace Autodesk.DataExchange.Exceptions
{
    public class ViewableGenerationException : Exception
    {
        public ViewableGenerationException(string message) : base(message)
        {
        }

        public ViewableGenerationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
