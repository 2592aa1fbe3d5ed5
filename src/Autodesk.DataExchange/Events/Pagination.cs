namespace Autodesk.DataExchange.Events
{
    /// <summary>
    /// Pagination class to handle pagination of subscription responses.
    /// </summary>
    internal class Pagination
    {
        /// <summary>
        /// Gets or sets the limit.
        /// </summary>
        /// <value>
        /// The limit.
        /// </value>
        public int Limit { get; set; }

        /// <summary>
        /// Gets or sets the cursor.
        /// </summary>
        /// <value>
        /// The cursor.
        /// </value>
        public string? Cursor { get; set; }

        /// <summary>
        /// Gets or sets the next URL.
        /// </summary>
        /// <value>
        /// The next URL.
        /// </value>
        public string? NextUrl { get; set; }
    }
}
