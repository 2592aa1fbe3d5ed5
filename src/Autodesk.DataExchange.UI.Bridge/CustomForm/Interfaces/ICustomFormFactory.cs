using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Custom form of factory.
    /// </summary>
    public interface ICustomFormFactory
    {
        /// <summary>
        /// Create the new custom form based on the specified formId.
        /// </summary>
        /// <param name="formId">Custom form id.</param>
        /// <returns> Returns the ICustomForm implementation of the form specified formId, or null if form with specified formId doesn't exist.</returns>
        Task<ICustomForm> CreateAsync(string formId);

        /// <summary>
        /// Returns the existing form if it has already been instantiated.
        /// </summary>
        /// <param name="formId">  Unique ID for the form.</param>
        /// <returns>Form, or null if the form isn't already instantiated.</returns>
        ICustomForm GetExistingForm(string formId);

        /// <summary>
        /// Destroys the form.
        /// </summary>
        /// <param name="formId">  Unique ID for the form.</param>
        void Destroy(string formId);
    }
}
