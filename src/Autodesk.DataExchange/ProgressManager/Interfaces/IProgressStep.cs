namespace Autodesk.DataExchange.ProgressManager.Interfaces
{
    /// <summary>
    /// Interface of a Progress Step which can be part of a Parent <see cref="IProgressStepsManager"/>.
    /// </summary>
    public interface IProgressStep
    {
        /// <summary>
        /// The unique identifier for this progress step.
        /// </summary>        
        public string StepId { get; }

        /// <summary>
        /// Title of the progress step (In future shall be used for progress updates in UI).
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// The title to be shown when this step is completed.
        /// </summary>
        public string CompletionTitle { get; }

        /// <summary>
        /// The current progress of the step.
        /// </summary>
        public double CurrentProgress { get; }

        /// <summary>
        /// The No. of sub-steps this progress step contains within it.
        /// </summary>
        public int SubSteps { get; set; }

        /// <summary>
        /// True if step is completed; Otherwise false.
        /// </summary>
        public bool IsCompleted { get; }

        /// <summary>
        /// Set the latest progress percentage provided by the underlying processor.
        /// </summary>
        public void SetProgress(double percentage);

        /// <summary>
        /// Set the Progress Step to its Completed state.
        /// </summary>
        public void MarkAsComplete();

        /// <summary>
        /// Updates the internal progress value on the basis of the sub-steps in which its split into.
        /// </summary> 
        public void UpdateProgress();


        /// <summary>
        /// Resets the progress of the step. 
        /// </summary>
        public void ResetProgress();
    }
}
