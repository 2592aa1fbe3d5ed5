#region Namespaces
using Autodesk.DataExchange.Core.Interface;
using System;
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class which encapsulates the parameters needed to uniquely identify an Exchange
    /// when passed to the various Exchange API's.
    /// </summary>
    public class DataExchangeIdentifier : IDataExchangeIdentifier
    {
        #region Public Member Properties
        /// <summary>
        /// The unique identifier for the target Exchange.
        /// </summary>
        public string ExchangeId { get; set; }

        /// <summary>
        /// The unique identifier for the Exchange Collection that provides
        /// the context for this target Exchange.
        /// </summary>
        public string CollectionId { get; set; }

        /// <summary>
        /// The unique identifier for the Hub (BIM360 account or ACC) that provides
        /// the context for this target Exchange.
        /// </summary>
        public string HubId { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// A convenience method that allows the consumer to validate the instance's properties
        /// to ensure it is in a valid state to be passed to the target API.
        /// </summary>
        /// <exception cref="ArgumentNullException">A required property is empty </exception>
        /// <returns>Identifier validation status</returns>
        public bool Validate()
        {
            // If no Exchange ID value provided, throw an exception
            if (string.IsNullOrEmpty(this.ExchangeId))
            {
                // Empty strings raise ArgumentNullException too, not ArgumentException. The checks
                // run in order ExchangeId, CollectionId, HubId, so only the first missing value is
                // reported.
                throw new ArgumentNullException("ExchangeId");
            }

            // If no Collection ID value provided, throw an exception
            if (string.IsNullOrEmpty(this.CollectionId))
            {
                throw new ArgumentNullException("CollectionId");
            }

            // If no Hub ID value provided, throw an exception
            if (string.IsNullOrEmpty(this.HubId))
            {
                throw new ArgumentNullException("HubId");
            }

            // Never returns false. Every failure is an exception, so callers must catch rather
            // than test the result.
            return true;
        }
        #endregion
    }
}
