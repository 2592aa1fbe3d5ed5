#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Holds the result of an exchange filter/search operation.
    /// </summary>
    public class ExchangeFilterResult
    {
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ExchangeFilterResult ()
        {
            // Starts empty, never null, so callers can append without a check.
            this.ExchangeIds = new List<Tuple<string, string>> ();
        }
        /// <summary>
        /// Creates an instance of ExchangeFilterResult passed with a list.
        /// </summary>
        /// <param name="exchangeFilterResults">List of exchange filter results</param>
        public ExchangeFilterResult (List<ExchangeFilterResult> exchangeFilterResults)
        {
            // Pages are concatenated in list order and duplicate tuples are kept. A null list
            // throws from LINQ.
            List<Tuple<string, string>> exchangeConcatenatedIds = exchangeFilterResults.SelectMany(n => n.ExchangeIds).ToList();
            this.ExchangeIds = new List<Tuple<string, string>> ();
            this.ExchangeIds.AddRange (exchangeConcatenatedIds);
            // Next and Prev are true if any input page had them. An empty list gives no ids and
            // both flags false.
            this.Next = exchangeFilterResults.Any(n=>n.Next);
            this.Prev = exchangeFilterResults.Any(n=>n.Prev);
        }
        #endregion

        #region Public Member Properties

        /// <summary>
        /// A list of Exchange identified by their Exchange ID and Collection ID that were found by the 
        /// associated filtering logic.
        /// </summary>
        public List<Tuple<string, string>> ExchangeIds { get; set; }

        /// <summary>
        /// True if webservice search contained more results than those returned in this IEnumerable<IExchange>.
        /// </summary>
        public bool Next { get; set; }

        /// <summary>
        /// True if search was started after a previous search and as usch contained more results than those returned in this IEnumerable<IExchange>.
        /// </summary>
        public bool Prev { get; set; }

        #endregion
    }
}
