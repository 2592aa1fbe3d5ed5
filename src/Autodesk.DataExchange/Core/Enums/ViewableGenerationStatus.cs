namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// ViewableGenerationStatus provide information about the status of generation for viewable using <see cref="Interface.IExchange"/>.
    /// </summary>
    public enum ViewableGenerationStatus
    {
        /// <summary>
        /// Should be used when there is no viewable.
        /// </summary>
        None,
        /// <summary>
        /// Should be used when the generation is in progress.
        /// </summary>
        Started,
        /// <summary>
        /// Should be used when the generation is completed.
        /// </summary>
        Completed,
        /// <summary>
        /// Should be used when the generation is either NOT started or not completed.
        /// </summary>
        Failed,
        /// <summary>
        /// Same as <see cref="Started"/>.
        /// </summary>
        Generating = Started,
        /// <summary>
        /// Same as <see cref="Completed"/>.
        /// </summary>
        Success = Completed,
        /// <summary>
        /// Same as <see cref="Failed"/>.
        /// </summary>
        Failure = Failed
    }
}
