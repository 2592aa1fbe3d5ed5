using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm
{
    /// <summary>
    /// Base class for custom form factory.
    /// </summary>
    public abstract class BaseCustomFormFactory : ICustomFormFactory
    {

        /// <summary>
        /// Create a new form instance.
        /// </summary>
        /// <returns>A new custom form instance or null if unable.</returns>
        public async Task<ICustomForm?> CreateAsync(string formId)
        {
            // One instance per formId. A cached form is returned without calling CreateCore again.
            if (forms.TryGetValue(formId, out ICustomForm? existingForm))
            {
                return existingForm;
            }
            var newForm = await CreateCore(formId);
            // A null result is not cached, so the next call tries CreateCore again.
            if (newForm is not null)
            {
                forms.Add(formId, newForm);
            }
            return newForm;
        }
        
        /// <summary>
        /// Get an existing form instance.
        /// </summary>
        /// <returns>An existing custom form or null.</returns>
        public ICustomForm? GetExistingForm(string formId)
        {
            // Lookup only. This never creates a form and gives null for an unknown id.
            forms.TryGetValue(formId, out ICustomForm? existingForm);
            return existingForm;
        }

        /// <summary>
        /// Destroy a form instance.
        /// </summary>
        /// <param name="formId">Form instance ID.</param>
        public void Destroy(string formId)
        {
            // Only drops the form from the cache; the form itself is not notified or disposed. An
            // unknown id is ignored.
            if (forms.ContainsKey(formId))
            {
                forms.Remove(formId);
            }
        }

        /// <summary>
        /// Keeps track of all created forms identified by their ID.
        /// </summary>
        private readonly Dictionary<string, ICustomForm> forms = new Dictionary<string, ICustomForm>();

        protected BaseCustomFormFactory()
        {
        }

        /// <summary>
        /// Create a new form instance.
        /// </summary>
        /// <returns>A new custom form or null.</returns>
        protected abstract Task<ICustomForm?> CreateCore(string formId);
    }
}
