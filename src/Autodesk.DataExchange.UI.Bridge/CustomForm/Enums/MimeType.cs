/*
 * MIME type strings to give CustomInputContent, which stores the type beside the raw bytes so the
 * reader knows the content's format. Null holds "null/null", a value of this set rather than a
 * standard type.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    /// <summary>
    /// Standard mime types for content.
    /// See https://developer.mozilla.org/en-US/docs/Web/HTTP/Basics_of_HTTP/MIME_types.
    /// </summary>
    public static class MimeType
    {
        public static readonly string Jpeg = "image/jpeg";
        public static readonly string Png = "image/png";
        public static readonly string Svg = "image/svg+xml";
        public static readonly string Json = "application/json";
        public static readonly string Binary = "application/octet-stream";
        public static readonly string Null = "null/null";
    }
}
