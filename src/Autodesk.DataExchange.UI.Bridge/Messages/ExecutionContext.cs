namespace Autodesk.DataExchange.UI.Messages
{
    /// <summary>
    /// How a consumer handles a message without blocking the WebSocket/main thread.
    /// </summary>
    internal enum ExecutionContext
    {
        /// <summary>
        /// Handled automatically
        /// </summary>
        Main, 

        /// <summary>
        /// Delegated to a consumer.
        /// </summary>
        Background,

        /// <summary>
        /// Handled on the host's main thread (the thread of its API), through the IMainThreadInvoker.
        /// </summary>
        ApiContext = Main
    }
}
