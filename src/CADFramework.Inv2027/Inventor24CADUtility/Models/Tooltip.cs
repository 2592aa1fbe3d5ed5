/*
 * Custom attribute that carries a read-only text string set once through its constructor.
 */
using System;

namespace Inventor24CADUtility.Models
{
    public class TooltipAttribute
        : Attribute
    {
        public string Text { get; }

        public TooltipAttribute(string text)
        {
            this.Text = text;
        }
    }
}
