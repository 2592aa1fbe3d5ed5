/*
 * Text alignment values for typography, matching the CSS text-align keywords left, center, right
 * and justify, plus inherit.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    public static class TypographyAlign
    {
        public static readonly string Inherit = "inherit";
        public static readonly string Left = "left";
        public static readonly string Center = "center";
        public static readonly string Right = "right";
        public static readonly string Justify = "justify";
    }
}
