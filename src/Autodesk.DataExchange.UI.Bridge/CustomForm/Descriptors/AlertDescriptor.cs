using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// Alert shown inside a custom form. It starts as Success and Standard unless those are set.
    /// </summary>
    public class AlertDescriptor : BaseInputDescriptor, IAlertDescriptor
    {
        /// <summary>
        /// Gets or sets alert severity color, such as success, warning, info, error.
        /// </summary>
        public string Severity { get; set; } = AlertColor.Success;

        /// <summary>
        /// Gets or sets alert variant, such as standard, filled, outlined, clear.
        /// </summary>
        public string Variant { get; set; } = AlertVariant.Standard;

        /// <summary>
        /// Gets or sets a hyperlink on alert.
        /// </summary>
        public string? Link { get; set; }

        /// <summary>
        /// Gets or sets a display text for hyperlink on alert.
        /// </summary>
        public string? LinkText { get; set; }


        /// <summary>
        /// InputType is fixed to Alert. Severity and Variant take the AlertColor and AlertVariant
        /// strings.
        /// </summary>
        public AlertDescriptor(string id) : base(id, Enums.InputType.Alert) { }
    }
}
