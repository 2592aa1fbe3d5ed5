using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm
{
    /// <summary>
    /// Base class for a custom form.
    /// </summary>
    public abstract class BaseCustomForm : ICustomForm
    {
        /// <summary>
        /// Gets a GUID to identify just this form instance.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets a value indicating whether the form has all required 
        /// complete inputs.
        /// </summary>
        public abstract bool IsReadyToCommit { get; }

        /// <summary>
        /// Gets a list of all input descriptors.
        /// </summary>
        protected IEnumerable<IInputDescriptor> InputDescriptors
        {
            get { return inputDescriptors; }
        }

        private readonly List<IInputDescriptor> inputDescriptors = new List<IInputDescriptor>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseCustomForm"/> class.
        /// </summary>
        /// <param name="formId">Typically a constant used identify the type of form.</param>
        protected BaseCustomForm(string formId)
        {
            // Id is the formId passed in, unchanged, and becomes the Id of every FormDescriptor
            // this form builds.
            Id = formId;
        }

        /// <summary>
        /// <see cref="ICustomForm.GetInputFieldsAsync"/>
        /// </summary>
        public async Task<bool> GetInputFieldsAsync(bool invalidation)
        {
            // A null result from the subclass is treated as no fields. The list is cleared only
            // after the await, so if the subclass throws, the previous fields stay in place.
            var fields = await GetInputFieldsCoreAsync(invalidation) ?? Enumerable.Empty<IInputDescriptor>();
            inputDescriptors.Clear();
            inputDescriptors.AddRange(fields);
            // Null entries are dropped so that the Any() result counts only real descriptors.
            inputDescriptors.RemoveAll(x => x is null);
            // False when the subclass returned nothing, or only nulls.
            return inputDescriptors.Any();
        }

        /// <summary>
        /// Derived classes provide concrete implementation.
        /// </summary>
        protected abstract Task<IEnumerable<IInputDescriptor>> GetInputFieldsCoreAsync(bool invalidation);

        /// <summary>
        /// <see cref="ICustomForm.HandleInputUpdatedAsync"/>
        /// </summary>
        public async Task<bool> HandleInputUpdatedAsync(IInputDescriptor inputDescriptor)
        {
            // The && short-circuits: fields are refetched only when the subclass handled the
            // update. The result is true only if both steps succeed and at least one field
            // remains.
            return await HandleInputUpdatedCoreAsync(inputDescriptor) &&
                await GetInputFieldsAsync(false);
        }

        /// <summary>
        /// Derived classes provide concrete implementation.
        /// </summary>
        protected abstract Task<bool> HandleInputUpdatedCoreAsync(IInputDescriptor descriptor);

        /// <summary>
        /// <see cref="ICustomForm.GetInputContentAsync"/>
        /// </summary>
        public Task<CustomInputContent?> GetInputContentAsync(string inputId)
        {
            return GetInputContentCoreAsync(inputId);
        }

        /// <summary>
        /// Derived classes provide concrete implementation.
        /// </summary>
        protected abstract Task<CustomInputContent?> GetInputContentCoreAsync(string inputId);

        /// <summary>
        /// <see cref="ICustomForm.HandleFormSubmissionAsync"/>
        /// </summary>
        public Task HandleFormSubmissionAsync(bool commit)
        {
            return HandleFormSubmissionCoreAsync(commit); ;
        }

        /// <summary>
        /// Derived classes provide concrete implementation.
        /// </summary>
        protected abstract Task HandleFormSubmissionCoreAsync(bool commit);

        /// <summary>
        /// <see cref="ICustomForm.BuildDescriptor"/>
        /// </summary>
        public IFormDescriptor BuildDescriptor()
        {
            // Nulls are stripped before copying, so a built descriptor never carries null entries.
            inputDescriptors.RemoveAll(x => x is null);
            // IsReadyToCommit is read once here. The descriptor keeps that value even if the
            // form's state changes later.
            var descriptor = new FormDescriptor(Id) { IsReadyToCommit = IsReadyToCommit };
            // Copies references into the descriptor's own list. A later GetInputFieldsAsync does
            // not alter this list, but the descriptor objects themselves are shared.
            descriptor.InputDescriptors.AddRange(inputDescriptors);
            return descriptor;
        }

        //
        // Helpers
        //

        /// <summary>
        /// Helper method to find a typed descriptor.
        /// </summary>
        /// <param name="descriptors">List of descriptors to search.</param>
        /// <param name="id">ID of the descriptor sought.</param>
        /// <returns>Input descriptor or null.</returns>
        protected static T? GetDescriptor<T>(IEnumerable<IInputDescriptor> descriptors, string id)
            where T : class, IInputDescriptor
        {
            // Takes the first match by Id (ordinal, case-sensitive). If that match is not a T, the
            // result is null; later entries with the same Id are not tried.
            return descriptors.FirstOrDefault((x) => x.Id == id) as T;
        }

        /// <summary>
        /// Helper method to find a typed descriptor.
        /// </summary>
        /// <param name="id">ID of the descriptor sought.</param>
        /// <returns>Input descriptor or null.</returns>
        protected T? GetDescriptor<T>(string id) where T : class, IInputDescriptor
        {
            // Searches the fields from the most recent GetInputFieldsAsync.
            return GetDescriptor<T>(inputDescriptors, id);
        }
    }
}
