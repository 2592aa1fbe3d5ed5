/*
 * Exception with a single message-only constructor, so it cannot wrap an inner exception.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class InvalidAssetStateTransitionException: Exception
    {
        public InvalidAssetStateTransitionException(string message) : base(message)
        {
        }
    }
}
