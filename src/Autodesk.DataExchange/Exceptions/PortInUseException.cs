/*
 * Exception subclass with one constructor that passes its message to Exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions
{
    public class PortInUseException : Exception
    {
        public PortInUseException(string message) : base(message)
        {
        }
    }
}
