using System.Collections.Generic;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Represents a reason.
    /// </summary>
    public interface IReason
    {
        /// <summary>
        /// Error message or reason message.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Metadata associated with the error message.
        /// </summary>
        IReadOnlyDictionary<string, string> Metadata { get; }
    }
}
