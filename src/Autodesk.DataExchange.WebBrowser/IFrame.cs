namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// A frame of the page loaded in a web browser control.
    /// </summary>
    public interface IFrame
    {
        /// <summary>
        /// MainFrame and FocusedFrame of the control return a frame with no engine frame behind it
        /// when there is no browser or the control is disposed. GetFrame returns null in that case.
        /// </summary>
        bool IsDisposed { get; }

        bool IsValid { get; }

        /// <summary>
        /// The browser control the frame belongs to.
        /// </summary>
        IWebBrowser Browser { get; }

        bool IsMain { get; }

        string Name { get; }

        long Identifier { get; }

        bool IsFocused { get; }

        /// <summary>
        /// The parent frame, or null for the main frame.
        /// </summary>
        IFrame Parent { get; }

        string Url { get; }

        void LoadUrl(string url);
    }
}
