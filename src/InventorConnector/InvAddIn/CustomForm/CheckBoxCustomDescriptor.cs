/*
 * Describes a checkbox input for a custom form in the add-in namespace, with the same members as
 * the connector's checkbox descriptor. The constructor hands the id and the checkbox input type to
 * the base descriptor and copies both into this class's own Id and InputType, so both layers
 * report the same values.
 */
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace InvAddIn.CustomForm
{
    internal class CheckBoxCustomDescriptor : BaseInputDescriptor, ICheckboxDescriptor
    {
        /// <inheritdoc/>
        public bool Checked { get; set; }

        /// <inheritdoc/>
        public string Id { get; set; }

        /// <inheritdoc/>
        public string InputType { get; set; }

        /// <inheritdoc/>
        public string Title { get; set; }

        /// <inheritdoc/>
        public string Description { get; set; }

        /// <inheritdoc/>
        public string Tooltip { get; set; }

        /// <inheritdoc/>
        public bool Disabled { get; set; }

        /// <inheritdoc/>
        public bool Required { get; set; }

        /// <inheritdoc/>
        public bool ReadOnly { get; set; }

        /// <inheritdoc/>
        public bool GutterBottom { get; set; }

        /// <summary>
        /// Only Id and InputType are set here; Checked stays false and every text property stays
        /// null until assigned.
        /// </summary>
        public CheckBoxCustomDescriptor(string id, string Checkbox) : base(id, Autodesk.DataExchange.UI.CustomForm.Enums.InputType.Checkbox)
        {
            Id = id;
            InputType = Autodesk.DataExchange.UI.CustomForm.Enums.InputType.Checkbox;
        }
    }
}
