namespace Autodesk.DataExchange.ProgressManager.Interfaces
{
    /// <summary>
    /// Interface of progress step item's update listener
    /// </summary>
    public interface IProgressUpdateListener
    {
        /// <summary>
        /// OnProgressUpdate handler.
        /// </summary>
        /// <param name="stepId">ID of the progress step item</param>
        /// <param name="progress">progress</param>
        void OnProgressUpdate(string stepId, double progress);
    }
}
