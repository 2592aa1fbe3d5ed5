using System;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// Interface for exchange revision
    /// </summary>
    public interface IExchangeRevision
    {
        /// <summary>
        /// Unique identifier for exchange revision
        /// </summary>
        string Id { get; }

        /// <summary>
        /// UTC date corresponding to when this version of the exchange was modified.
        /// </summary>
        DateTime LastModifiedUTC { get; }
    }
}
