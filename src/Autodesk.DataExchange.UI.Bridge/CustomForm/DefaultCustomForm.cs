using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm
{
    /// <summary>
    /// Default custom form factory that creates no forms.
    /// </summary>
    internal class DefaultCustomFormFactory : ICustomFormFactory
    {
        /// <summary>
        /// Create a new form instance.
        /// </summary>
        /// <returns>Always null.</returns>
        public Task<ICustomForm?> CreateAsync(string formId)
        {
            // No form is ever created or tracked, so callers must handle a null form for every id.
            return Task.FromResult((ICustomForm?)default);
        }

        /// <summary>
        /// Get an existing form instance.
        /// </summary>
        /// <returns>Always null.</returns>
        public ICustomForm? GetExistingForm(string formId)
        {
            return default;
        }

        /// <summary>
        /// Destroy a form instance.
        /// </summary>
        /// <param name="formId">Form instance ID.</param>
        public void Destroy(string formId)
        {
            // Nothing is tracked here, so there is nothing to remove.
            return;
        }
    }
}
