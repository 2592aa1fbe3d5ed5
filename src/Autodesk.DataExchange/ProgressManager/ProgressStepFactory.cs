using Autodesk.DataExchange.ProgressManager.Interfaces;

namespace Autodesk.DataExchange.ProgressManager
{
    /// <summary>
    /// Factory for creating progress step instances with a shared listener.
    /// </summary>
    internal class ProgressStepFactory : IProgressStepFactory
    {
        private readonly IProgressUpdateListener listener;

        /// <summary>
        /// Initializes a new instance of the ProgressStepFactory class.
        /// </summary>
        /// <param name="listener">The listener that will receive progress notifications from all created steps.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when listener is null.</exception>
        public ProgressStepFactory(IProgressUpdateListener listener)
        {
            // Rejecting null here means every step built by this factory always has a listener;
            // callers wanting silence pass the no-op DefaultProgressUpdateListener instead.
            this.listener = listener ?? throw new System.ArgumentNullException(nameof(listener));
        }

        /// <summary>
        /// Creates a new progress step with the shared listener.
        /// </summary>
        /// <param name="stepId">Unique identifier for the step.</param>
        /// <param name="title">Display title for the step.</param>
        /// <param name="completionTitle">Title to display upon completion.</param>
        /// <returns>A new progress step instance.</returns>
        public IProgressStep CreateStep(string stepId, string title, string completionTitle)
        {
            // All steps from one factory share this listener instance; changing the listener needs
            // a new factory plus rebinding steps already created.
            return new ProgressStep(stepId, title, completionTitle, listener);
        }
    }
}
