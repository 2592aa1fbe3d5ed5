using System;

namespace InventorConnector.Attributes
{
    /// <summary>
    /// Allows tooltips to attach to an enum value in the UI
    /// </summary>
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// Tooltip string
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="TooltipAttribute"/>
        /// </summary>
        /// <param name="text">Tooltip string</param>
        public TooltipAttribute(string text)
        {
            // The text is stored as given; null or empty text is not rejected here.
            Text = text;
        }
    }
}
