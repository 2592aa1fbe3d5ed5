namespace Autodesk.DataExchange.ProgressManager.Interfaces
{
    /// <summary>
    /// Factory this creates Progress Steps.
    /// This can be extended to support various different implementations of <see cref="IProgressStep"/> based on the use case.
    /// </summary>
    public interface IProgressStepFactory
    {

        /// <summary>
        /// Creates a new progress step based on the provided details.
        /// </summary>
        public IProgressStep CreateStep(string stepId, string title, string completionTitle);
    }
}
