namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Where a page asks a new window (popup) to be opened.
    /// </summary>
    public enum WindowOpenDisposition
    {
        /// <summary>
        /// Values run implicitly from zero, so reordering members changes their numbers.
        /// </summary>
        Unknown,
        CurrentTab,
        SingletonTab,
        NewForegroundTab,
        NewBackgroundTab,
        NewPopup,
        NewWindow,
        SaveToDisk,
        OffTheRecord,
        IgnoreAction
    }
}
