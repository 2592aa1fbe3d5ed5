using System;
using Autodesk.DataExchange.Interface;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// A revision of an exchange.
    /// </summary>
    public class ExchangeRevision : IExchangeRevision
    {
        /// <summary>
        /// Set only within the assembly; the public properties expose them read-only.
        /// </summary>
        internal string id;
        internal DateTime lastModifiedUTC;

        /// <inheritdoc/>
        public string Id => id;

        /// <inheritdoc/>
        public DateTime LastModifiedUTC => lastModifiedUTC;
    }
}
