using System.Collections.Generic;

namespace Autodesk.DataExchange.ProgressManager.Interfaces
{
    using Autodesk.DataExchange.ProgressManager.Enums;

    /// <summary>
    /// Orchestrates all the <see cref="IProgressStep"/>s that are being tracked for the progress steps of each operation. Any operation would
    /// have it's own set of steps for which the progress is to be tracked and publicized.
    /// We provide required APIs to access the steps for each Operation, current progress step and update them.
    /// </summary>
    /// <remarks>
    /// Please refer to <see cref="Operation"/> for the default Operation types.
    /// </remarks>
    public interface IProgressStepsManager
    {
        /// <summary>
        /// Register the listener to receive progress update events.
        /// </summary>
        void RegisterProgressUpdateListener(IProgressUpdateListener listener);

        /// <summary>
        /// Appends a new progress step at the end of steps list.
        /// </summary>
        /// <param name="operationType">The type of operation this step would be a part of.</param>
        /// <param name="stepId">The unique identifier for new progress step.</param> 
        /// <param name="title">The title of the new progress step.</param> 
        /// <param name="completionTitle">The title to be shown when the step is completed.</param> 
        public void AppendStep(Operation operationType, string stepId, string title, string completionTitle);

        /// <summary>
        /// Adds a new progress step in the steps list at the given index. With this method, new steps can also be added anywhere in the list of progress steps.
        /// </summary>
        /// <param name="operationType">The type of operation this step would be a part of.</param>        
        /// <param name="index">The index at which we want to add the new progress step.</param>        
        /// <param name="stepId">The unique identifier for new progress step.</param> 
        /// <param name="title">The title of the new progress step.</param>
        /// <param name="completionTitle">The title to be shown when the step is completed.</param>
        public void AppendStepAt(Operation operationType, int index, string stepId, string title, string completionTitle);

        /// <summary>
        /// Adds a new progress step before the reference step. Use this method to inject a new progress step in the orchestration.
        /// </summary>
        /// <param name="operationType">The type of operation this step would be a part of.</param>       
        /// <param name="referenceStepId">The reference step Id. We want to add the new step before the reference step.</param>       
        /// <param name="stepId">The unique identifier for new progress step.</param>
        /// <param name="title">The title of the new progress step.</param>
        /// <param name="completionTitle">The title to be shown when the step is completed.</param>
        public void AppendStepBefore(Operation operationType, string referenceStepId, string stepId, string title, string completionTitle);

        /// <summary>
        /// Gets an existing progress step from the list.
        /// </summary>
        /// <param name="stepId">The unique identifier of the required step.</param>
        /// <returns>The requested step.</returns>
        public IProgressStep GetProgressStep(string stepId);

        /// <summary>
        /// Gets all the <see cref="IProgressStep"/> belonging to the given <see cref="Operation"/>.
        /// </summary>
        /// <param name="operationType">The <see cref="Operation"/> for which the Progress Steps are are needed.</param>        
        /// <returns>The List of <see cref="IProgressStep"/> belonging to the given operation.</returns>
        public IEnumerable<IProgressStep> GetProgressStepsByOperation(Operation operationType);
        
        /// <summary>
        /// Sets the <see cref="Operation"/> to the current active operation.
        /// </summary>
        /// <param name="operationType">The <see cref="Operation"/> for which the Progress Steps being tracked are to be queried.</param>        
        public void SetActiveOperation(Operation operationType);

        /// <summary>
        /// Resets all the progress steps to initial value, for the given operation.
        /// </summary>
        /// <param name="operation">The type of operation whose steps are to be resetted.</param>
        public void ResetProgressStepsForOperation(Operation operation);
    }
}
