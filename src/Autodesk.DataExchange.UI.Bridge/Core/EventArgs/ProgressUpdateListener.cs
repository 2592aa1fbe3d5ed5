namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    using System;
    using Autodesk.DataExchange.ProgressManager.Interfaces;
    using Interfaces;
    using UI.Core.Interfaces;

    /// <summary>
    /// Progress manager listener to handle progress updates
    /// </summary>
    public class ProgressUpdateListener : IProgressUpdateListener
    {
        private readonly IInteropBridge interopBridge;


        public ProgressUpdateListener(IInteropBridge interopBridge)
        {
            // Fails at construction instead of on the first progress update, where a null bridge
            // would throw.
            this.interopBridge = interopBridge ?? throw new ArgumentNullException(nameof(interopBridge));
        }

        /// <summary>
        /// Forwards every update unfiltered, so each call reaches the user interface.
        /// </summary>
        public void OnProgressUpdate(string stepId, double percentage)
       {
            // Relay progress update to connector UI
            interopBridge.UpdateProgressStep(stepId, percentage);
        }
    }
}
