using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Represents a run-time error 
    /// </summary>
    public interface IError : IReason
    {
        /// <summary>
        /// Exception due to the error has occurred
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// Returns other errors
        /// </summary>
        IEnumerable<IError> Causes { get; }
    }
}
