/*
 * Describes a typography element for a custom form, created with InputType.Typography; alignment
 * and variant default to the Inherit and Body1 constants.
 */
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    public class TypographyDescriptor : BaseInputDescriptor, ITypographyDescriptor
    {
        #region Public Properties
        /// <summary>
        /// These three flags default to false.
        /// </summary>
        public bool GutterBottom { get; set; }
        public bool NoWrap { get; set; }
        public bool Paragraph { get; set; }
        public string Align { get; set; } = TypographyAlign.Inherit;
        public string Variant { get; set; } = TypographyVariant.Body1;
        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TypographyDescriptor class.
        /// </summary>
        public TypographyDescriptor(string id) : base(id, Enums.InputType.Typography)
        {
        }
        #endregion Constructor
    }
}
