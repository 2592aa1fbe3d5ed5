namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Extends the base InputDescriptor to add typography specific properites.
    /// </summary>
    public interface ITypographyDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Whether the text should be expressed across a single line,
        /// or in justified paragraphs.
        /// </summary>
        bool NoWrap { get; }

        /// <summary>
        /// Whether the text should be a paragraph.
        /// </summary>
        bool Paragraph { get; }

        /// <summary>
        /// How to align the text.
        /// </summary>
        /// <remarks>Values coming from host are "Left", "Right", and "Center"</remarks>
        string Align { get; }

        /// <summary>
        /// Typography type.
        /// </summary>
        /// <remarks>Values coming from host are "Paragraph", "PrimaryParagraph", "SecondaryParagraph", "Header"</remarks>
        string Variant { get; }
    }
}
