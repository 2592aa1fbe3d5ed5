/*
 * Severity levels for notifications, plus a check that a string is valid.
 */
using System;

namespace Autodesk.DataExchange.UI.Core.Enums
{
    public enum Severity
    {
        Success,
        Info,
        Warning,
        Error,
    }

    public static class SeverityUtils
    {
        public static bool IsValid(string value)
        {
            // The match is case-sensitive, and numeric strings such as "7" also parse
            // successfully.
            return Enum.TryParse<Severity>(value, out _);
        }
    }
}
