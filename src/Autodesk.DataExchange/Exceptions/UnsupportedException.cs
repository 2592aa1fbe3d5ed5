/*
 * Adds no state; its only constructor forwards the message to Exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions
{
    public class UnsupportedException : Exception
    {
        public UnsupportedException(string message) : base(message)
        {
        }
    }
}
