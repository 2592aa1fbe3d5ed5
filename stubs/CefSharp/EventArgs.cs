// Stand-in for the CefSharp event arguments the browser control reads (title, address, console, status, frame load,
// loading state, load error) and the enums they carry: TransitionType and CefErrorCode (CefSharp). Only the title and
// address ones are ever built (by the WPF browser control); the stand-in raises none of the others.
using System;

namespace CefSharp
{
    public class TitleChangedEventArgs : EventArgs
    {
        public TitleChangedEventArgs(IBrowser browser, string title)
        {
            Browser = browser;
            Title = title;
        }

        public IBrowser Browser { get; }
        public string Title { get; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(IBrowser browser, string address)
        {
            Browser = browser;
            Address = address;
        }

        public IBrowser Browser { get; }
        public string Address { get; }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        public LogSeverity Level { get; }
        public string Message { get; }
        public string Source { get; }
        public int Line { get; }
    }

    public class StatusMessageEventArgs : EventArgs
    {
        public string Value { get; }
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public IFrame Frame { get; }
        public string Url { get; }
        public TransitionType TransitionType { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public IFrame Frame { get; }
        public string Url { get; }
        public int HttpStatusCode { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public bool CanGoForward { get; }
        public bool CanGoBack { get; }
        public bool CanReload { get; }
        public bool IsLoading { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public IFrame Frame { get; }
        public CefErrorCode ErrorCode { get; }
        public string ErrorText { get; }
        public string FailedUrl { get; }
    }

    /// <summary>How a frame navigation came about, as flags.</summary>
    [Flags]
    public enum TransitionType
    {
        /// <summary>
        /// Each member here is a single bit. In CefSharp the core kinds are plain small numbers
        /// (LinkClicked 0, Explicit 1, AutoSubFrame 3, Reload 8), so the values differ.
        /// </summary>
        Explicit = 1 << 0,
        AutoSubFrame = 1 << 1,
        ManualSubFrame = 1 << 2,
        FormSubmit = 1 << 3,
        Reload = 1 << 4,
        Blocked = 1 << 5,
        ForwardBack = 1 << 6,
        ChainStart = 1 << 7,
        ChainEnd = 1 << 8,
        ClientRedirect = 1 << 9,
        ServerRedirect = 1 << 10
    }

    /// <summary>Chromium network error number of a failed load (0 when there is none).</summary>
    public enum CefErrorCode
    {
    }
}
