using System;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Container for resource loaded in the browser
    /// </summary>
    public sealed class InvFrameLoadStartEventArgs
    {
        /// <summary>
        /// Reference to the control that triggers the event.
        /// </summary>
        public InvWebBrowserUserControl Browser { get; set; }

        /// <summary>
        /// The underlying Frame
        /// May be null.
        /// </summary>
        public IFrame Frame { get; set; }

        /// <summary>
        /// The Url that is being loaded.
        /// </summary>
        public String Url { get; set; }
    }

    /// <summary>
    /// Container for a Frame that finished loading.
    /// </summary>
    public sealed class InvFrameLoadEndEventArgs
    {
        /// <summary>
        /// Reference to the control that triggers the event.
        /// </summary>
        public InvWebBrowserUserControl Browser { get; set; }

        /// <summary>
        /// The underlying Frame
        /// May be null.
        /// </summary>
        public IFrame Frame { get; set; }

        /// <summary>
        /// The Url that is being loaded.
        /// </summary>
        public String Url { get; set; }

        /// <summary>
        /// Standard HTTP Status Code.
        /// </summary>
        public Int32 HttpStatusCode { get; set; }
    }

    /// <summary>
    /// Container for error encountered while loading Frame content.
    /// </summary>
    public sealed class InvLoadErrorEventArgs
    {
        /// <summary>
        /// Reference to the control that triggers the event.
        /// </summary>
        public InvWebBrowserUserControl Browser { get; set; }

        /// <summary>
        /// The underlying Frame
        /// May be null.
        /// </summary>
        public IFrame Frame { get; }

        /// <summary>
        /// The resource URL that failed to load.
        /// </summary>
        public String FailedUrl { get; set; }

        /// <summary>
        /// Chromium error code.
        /// </summary>
        public ErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// Chromium error description.
        /// </summary>
        public String ErrorText { get; set; }
    }

    /// <summary>
    /// Container loading status.
    /// </summary>
    public sealed class InvLoadingStateChangedEventArgs
    {
        /// <summary>
        /// Indicated whether the browser can go forward.
        /// </summary>
        public Boolean CanGoForward { get; set; }

        /// <summary>
        /// Indicated whether the browser can go back.
        /// </summary>
        public Boolean CanGoBack { get; set; }

        /// <summary>
        /// Indicated whether the browser can be reloaded.
        /// </summary>
        public Boolean CanReload { get; set; }

        /// <summary>
        /// Indicated whether the broser content is getting loaded.
        /// </summary>
        public Boolean IsLoading { get; set; }

        /// <summary>
        /// Reference to the browser user control
        /// </summary>
        public InvWebBrowserUserControl Browser { get; set; }
    }
}
