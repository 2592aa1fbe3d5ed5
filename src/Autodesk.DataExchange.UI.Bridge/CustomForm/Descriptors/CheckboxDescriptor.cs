using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    public class CheckboxDescriptor : BaseInputDescriptor, ICheckboxDescriptor
    {
        /// <summary>
        /// InputType is fixed to Checkbox. Checked starts false.
        /// </summary>
        public CheckboxDescriptor(string id) : base(id, Enums.InputType.Checkbox) { }

        /// <summary>
        /// Gets or sets a value indicating whether an input field is checked.
        /// </summary>
        public bool Checked { get; set; }
    }
}
