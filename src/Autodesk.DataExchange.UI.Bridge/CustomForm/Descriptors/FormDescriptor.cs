using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// Describing a container holding various input fields.
    /// </summary>
    public class FormDescriptor : BaseInputDescriptor, IFormDescriptor
    {
        /// <summary>
        /// Gets or sets a value indicating whether all required items are complete
        /// and the user is allowed to continue.
        /// </summary>
        public bool IsReadyToCommit { get; set; }

        /// <summary>
        /// Gets a list of input descriptors.
        /// </summary>
        public List<IInputDescriptor> InputDescriptors
        {
            // Get-only, so callers add to this list directly, as BaseCustomForm.BuildDescriptor
            // does. The list itself cannot be replaced.
            get
            {
                return inputDescriptors;
            }
        }

        private readonly List<IInputDescriptor> inputDescriptors = new List<IInputDescriptor>();

        /// <summary>
        /// InputType is fixed to Form.
        /// </summary>
        public FormDescriptor(string id) : base(id, Enums.InputType.Form) { }
    }
}
