namespace Autodesk.DataExchange.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Paginateds the subscriptions response.
    /// </summary>
    internal class PaginatedSubscriptionsResponse
    {
        /// <summary>
        /// Gets or sets the pagination.
        /// </summary>
        /// <value>
        /// The pagination.
        /// </value>
        public Pagination? Pagination { get; set; }

        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public List<Subscription>? Results { get; set; }
    }
}
