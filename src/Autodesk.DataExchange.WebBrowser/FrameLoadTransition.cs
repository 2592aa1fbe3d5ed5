/*
 * Converts a CefSharp TransitionType bit set into the library's IFrameLoadTransition: one Source
 * chosen from the type flags, a separate boolean for each qualifier flag, and the untouched value
 * in Raw.
 */
using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    internal class FrameLoadTransition : IFrameLoadTransition
    {
        public FrameLoadSource Source { get; }

        public bool Blocked { get; }

        public bool ForwardBack { get; }

        public bool ChainStart { get; }

        public bool ChainEnd { get; }

        public bool ClientRedirect { get; }

        public bool ServerRedirect { get; }

        public int Raw { get; }

        internal FrameLoadTransition(TransitionType transitionType)
        {
            // Sources are tested with bit masks in this order and the first full match wins, so
            // the order decides the result when more than one mask matches; anything matching none
            // becomes LinkClicked.
            if ((transitionType & TransitionType.Reload) == TransitionType.Reload)
                Source = FrameLoadSource.Reload;
            else if ((transitionType & TransitionType.FormSubmit) == TransitionType.FormSubmit)
                Source = FrameLoadSource.FormSubmit;
            else if ((transitionType & TransitionType.ManualSubFrame) == TransitionType.ManualSubFrame)
                Source = FrameLoadSource.ManualSubFrame;
            else if ((transitionType & TransitionType.AutoSubFrame) == TransitionType.AutoSubFrame)
                Source = FrameLoadSource.AutoSubFrame;
            else if ((transitionType & TransitionType.Explicit) == TransitionType.Explicit)
                Source = FrameLoadSource.Explicit;
            else
                Source = FrameLoadSource.LinkClicked;

            // The qualifier flags are read independently, so several can be true at once alongside
            // any Source.
            Blocked = (transitionType & TransitionType.Blocked) == TransitionType.Blocked;
            ForwardBack = (transitionType & TransitionType.ForwardBack) == TransitionType.ForwardBack;
            ChainStart = (transitionType & TransitionType.ChainStart) == TransitionType.ChainStart;
            ChainEnd = (transitionType & TransitionType.ChainEnd) == TransitionType.ChainEnd;
            ClientRedirect = (transitionType & TransitionType.ClientRedirect) == TransitionType.ClientRedirect;
            ServerRedirect = (transitionType & TransitionType.ServerRedirect) == TransitionType.ServerRedirect;
            // Raw keeps every bit, including any that this class does not map.
            Raw = (int)transitionType;
        }
    }
}
