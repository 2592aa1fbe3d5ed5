namespace Autodesk.DataExchange.ProgressManager.Interfaces
{
    /// <summary>
    /// Contains the definition and metadata for a progress step.
    /// </summary>
    public class ProgressStepDefinition
    {
        /// <summary>
        /// Gets the unique identifier for this step.
        /// </summary>
        public string StepId { get; set; }

        /// <summary>
        /// Gets the title/description for this step.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets the title to show after completing this step.
        /// </summary>
        public string CompletionTitle { get; set; }
    }
}
