namespace Autodesk.DataExchange.UI.Utilities
{
    /// <summary>
    /// Handler modes used by the metrics handlers.
    /// </summary>
    internal enum HandlerMode
    {
        /// <summary>
        /// Values start at 1, so default(HandlerMode), which is zero, matches no member.
        /// </summary>
        Create = 1,
        Update = 2,
        Delete = 3,
        GetLatest = 4,
        Unload = 5, // Object removed from memory
    }
}
