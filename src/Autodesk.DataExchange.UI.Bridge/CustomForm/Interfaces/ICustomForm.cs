using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Custom form shown in the user interface.
    /// </summary>
    public interface ICustomForm
    {
        /// <summary>
        /// Unique ID for the form.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the input fields of the form.
        /// </summary>
        /// <param name="invalidation">Whether the request comes from an invalidation.</param>
        Task<bool> GetInputFieldsAsync(bool invalidation);

        /// <summary>
        /// Handles an update of one of the form's inputs.
        /// </summary>
        /// <param name="descriptor">Descriptor of the updated input.</param>
        Task<bool> HandleInputUpdatedAsync(IInputDescriptor descriptor);

        /// <summary>
        /// Gets the content of the specified input.
        /// </summary>
        /// <param name="inputId">Unique ID for the input.</param>
        Task<CustomInputContent> GetInputContentAsync(string inputId);

        /// <summary>
        /// Handles the submission of the form.
        /// </summary>
        /// <param name="commit">Whether the data should be committed.</param>
        Task HandleFormSubmissionAsync(bool commit);

        /// <summary>
        /// Builds the descriptor of the form.
        /// </summary>
        IFormDescriptor BuildDescriptor();
    }
}
