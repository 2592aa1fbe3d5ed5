namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// What started the load of a frame.
    /// </summary>
    public enum FrameLoadSource
    {
        /// <summary>
        /// The control builds this from the engine's transition type and passes it to frame load
        /// start handlers.
        /// </summary>
        LinkClicked,
        Explicit,
        AutoSubFrame,
        ManualSubFrame,
        FormSubmit,
        Reload
    }

    /// <summary>
    /// How a frame load came about: its source and the qualifiers of the navigation.
    /// </summary>
    public interface IFrameLoadTransition
    {
        /// <summary>
        /// The qualifier flags below describe the same transition and come alongside this source.
        /// </summary>
        FrameLoadSource Source { get; }

        bool Blocked { get; }

        bool ForwardBack { get; }

        bool ChainStart { get; }

        bool ChainEnd { get; }

        bool ClientRedirect { get; }

        bool ServerRedirect { get; }

        /// <summary>
        /// The transition value as the browser engine gave it.
        /// </summary>
        int Raw { get; }
    }
}
