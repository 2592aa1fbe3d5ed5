namespace Autodesk.DataExchange.UI.CustomForm
{
    /// <summary>
    /// Container for generic input content.
    /// </summary>
    public class CustomInputContent
    {
        /// <summary>
        /// Gets the mime type of the content.
        /// </summary>
        public string? MimeType { get; private set; }

        /// <summary>
        /// Gets the raw content.
        /// </summary>
        public byte[]? Content { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomInputContent"/> class.
        /// </summary>
        /// <param name="mimeType">Mime type of the content.</param>
        /// <param name="content">Raw content.</param>
        public CustomInputContent(string mimeType, byte[] content)
        {
            // The array is stored as given, so later changes by the caller show through Content.
            MimeType = mimeType;
            Content = content;
        }
    }
}
