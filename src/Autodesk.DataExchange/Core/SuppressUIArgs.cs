namespace Autodesk.DataExchange.Core
{
    /// <summary>
    /// Base class for arguments that suppress UI during an operation.
    /// </summary>
    public abstract class SuppressUIArgs
    {
        /// <summary>
        /// Protected so that only derived argument types can be created; the base class carries no
        /// state.
        /// </summary>
        protected SuppressUIArgs()
        {
        }
    }

    /// <summary>
    /// Supress UI arguments for delete exchange operation.
    /// </summary>
    public class DeleteExchangeSuppressUIArgs : SuppressUIArgs
    {
        #region Public Member Properties

        /// <summary>
        /// To show the confirmation message before exchange deletion.
        /// </summary>
        public bool ShowConfirmationMessage { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteExchangeSuppressUIArgs() : base()
        {
            // Confirmation is shown by default. Callers must set this to false explicitly to
            // delete without the prompt.
            ShowConfirmationMessage = true;
        }
    }
}
