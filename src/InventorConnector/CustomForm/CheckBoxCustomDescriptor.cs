/*
 * Describes a checkbox input for a custom form: the constructor passes the id and the checkbox
 * input type to the base descriptor and sets its own Id and InputType to the same values, while
 * the remaining properties keep their defaults until set.
 */
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace InventorConnector.CustomForm
{
    internal class CheckBoxCustomDescriptor : BaseInputDescriptor, ICheckboxDescriptor
    {
        public bool Checked { get; set; }
        public string Id { get; set; }
        public string InputType { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Tooltip { get; set; }
        public bool Disabled { get; set; }
        public bool Required { get; set; }
        public bool ReadOnly { get; set; }
        public bool GutterBottom { get; set; }

        /// <summary>
        /// Checked starts false and Title, Description and Tooltip start null, so callers set them
        /// after construction.
        /// </summary>
        public CheckBoxCustomDescriptor(string id, string Checkbox) : base(id, Autodesk.DataExchange.UI.CustomForm.Enums.InputType.Checkbox)
        {
            Id = id;
            InputType = Autodesk.DataExchange.UI.CustomForm.Enums.InputType.Checkbox;
        }
    }
}
