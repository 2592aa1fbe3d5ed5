/*
 * Style names for typography text: three heading sizes, body and caption, each in a plain, a
 * Medium and a Bold form, which gives fifteen values. Plain names are lowercase, and the weighted
 * forms append Medium or Bold in camel case, for example "h2Bold". Any value added here has to be
 * a name the receiving side recognises, because nothing in this class checks it.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    public static class TypographyVariant
    {
        public static readonly string H1 = "h1";
        public static readonly string H1Medium = "h1Medium";
        public static readonly string H1Bold = "h1Bold";
        public static readonly string H2 = "h2";
        public static readonly string H2Medium = "h2Medium";
        public static readonly string H2Bold = "h2Bold";
        public static readonly string H3 = "h3";
        public static readonly string H3Medium = "h3Medium";
        public static readonly string H3Bold = "h3Bold";
        public static readonly string Body1 = "body1";
        public static readonly string Body1Medium = "body1Medium";
        public static readonly string Body1Bold = "body1Bold";
        public static readonly string Caption = "caption";
        public static readonly string CaptionMedium = "captionMedium";
        public static readonly string CaptionBold = "captionBold";
    }
}
