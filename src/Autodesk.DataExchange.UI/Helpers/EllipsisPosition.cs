namespace Autodesk.DataExchange.UI.Helpers
{
    /// <summary>
    /// The text ellipsis position
    /// </summary>
    internal enum EllipsisPosition
    {
        /// <summary>
        /// .. Grom
        /// </summary>
        Start,
        /// <summary>
        /// Gr..om
        /// </summary>
        Middle,
        /// <summary>
        /// Grom..
        /// </summary>
        End
    }
}
