namespace Autodesk.DataExchange.UI.Core.Enums
{
    /// <summary>
    /// Various states the window can have.
    /// </summary>
    public enum WindowState
    {
        /// <summary>
        /// Window should be shown to the user.
        /// </summary>
        Show,

        /// <summary>
        /// Window should be hidden from view.
        /// </summary>
        Hide,

        /// <summary>
        /// Window should be closed/destroyed.
        /// </summary>
        Close
    }
}
