/*
 * Message-only Exception subclass; it has no parameterless or inner-exception constructor.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class InvalidExchangeTitleException : Exception
    {
        public InvalidExchangeTitleException(string message) : base(message)
        {
        }
    }
}
