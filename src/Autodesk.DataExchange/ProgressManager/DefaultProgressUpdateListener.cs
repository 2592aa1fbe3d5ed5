using Autodesk.DataExchange.ProgressManager.Interfaces;

namespace Autodesk.DataExchange.ProgressManager
{
    /// <summary>
    /// Default no-operation listener implementation for when no custom listener is provided.
    /// </summary>
    internal class DefaultProgressUpdateListener : IProgressUpdateListener
    {
        /// <summary>
        /// Handles progress updates by doing nothing (no-op implementation).
        /// </summary>
        /// <param name="stepId">The unique identifier of the step that was updated.</param>
        /// <param name="percentage">The current progress percentage (0-100) for the step.</param>
        public void OnProgressUpdate(string stepId, double percentage)
        {
            // No-operation implementation - does nothing
        }
    }
}
