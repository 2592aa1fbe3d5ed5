/*
 * Plain Exception subclass with no extra state; every constructor forwards straight to the base
 * class.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class DataSyncException : Exception
    {
        public DataSyncException()
        {
        }
                                
        public DataSyncException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the lower-level failure as InnerException.
        /// </summary>
        public DataSyncException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
