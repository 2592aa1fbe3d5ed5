/*
 * Message-only Exception subclass, told apart from others only by its type.
 */
using System;

namespace Autodesk.DataExchange.Exceptions
{
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message)
        {
        }
    }
}
