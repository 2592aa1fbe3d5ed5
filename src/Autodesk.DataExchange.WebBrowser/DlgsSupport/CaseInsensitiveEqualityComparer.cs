/*
 * Compares strings by their ordinal characters regardless of case, for use as the key comparer of
 * dictionaries and sets.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.WebBrowser.DlgsSupport
{
    /// <summary>
    /// Compares keys (dlgs names, file paths) without regard to case.
    /// </summary>
    internal class CaseInsensitiveEqualityComparer : IEqualityComparer<string>
    {
        internal static readonly CaseInsensitiveEqualityComparer Instance = new CaseInsensitiveEqualityComparer();

        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            // Hashes with the same ordinal, case-insensitive rule as Equals, so keys that differ
            // only in case land in the same bucket.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }
    }
}
