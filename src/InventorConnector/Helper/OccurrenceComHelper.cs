using Inventor;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace InventorConnector.Helper
{
    /// <summary>
    /// Helpers for safely accessing COM-backed properties of Inventor
    /// <see cref="ComponentOccurrence"/> objects.
    ///
    /// Reading certain properties on an occurrence whose source document is unavailable
    /// can throw at the COM boundary. Every wrapper here translates such failures into a
    /// "safe" fallback so callers get a usable result instead of an exception, keeping the
    /// message for diagnostics where possible.
    /// </summary>
    internal static class OccurrenceComHelper
    {
        /// <summary>
        /// Returns a display name for logging, tolerating occurrences whose backing
        /// document is unavailable.
        /// </summary>
        public static string SafeDisplayName(ComponentOccurrence occurrence)
        {
            // Lets logging call sites pass null without a guard.
            if (occurrence == null)
            {
                return "<null>";
            }

            try
            {
                // Reading the name can throw when the source document is unavailable; the
                // catch-all keeps a logging call from failing.
                return occurrence._DisplayName ?? "<unnamed>";
            }
            catch
            {
                return "<unknown>";
            }
        }

        /// <summary>
        /// Returns <c>true</c> when the occurrence's source document is missing / unreadable.
        /// Any property exception is treated as "unresolved".
        /// </summary>
        public static bool IsUnresolvedReference(ComponentOccurrence occurrence, out string unexpectedError)
        {
            // Stays null unless an exception was caught.
            unexpectedError = null;

            try
            {
                DocumentDescriptor descriptor = occurrence.ReferencedDocumentDescriptor;
                // No descriptor counts as resolved, not missing.
                if (descriptor == null)
                {
                    return false;
                }

                return descriptor.ReferenceMissing;
            }
            catch (COMException comEx)
            {
                // The HRESULT is written as eight uppercase hex digits; for example, -2147467259
                // becomes "HRESULT 0x80004005: …".
                unexpectedError = $"HRESULT 0x{comEx.HResult:X8}: {comEx.Message}";
                return true;
            }
            catch (Exception ex)
            {
                // Any other exception also counts as unresolved, including the
                // NullReferenceException thrown for a null occurrence.
                unexpectedError = ex.Message;
                return true;
            }
        }

        /// <summary>
        /// Overload for callers that do not need the diagnostic.
        /// </summary>
        public static bool IsUnresolvedReference(ComponentOccurrence occurrence)
        {
            return IsUnresolvedReference(occurrence, out _);
        }

        /// <summary>
        /// Safe accessor for <see cref="ComponentOccurrence.SubOccurrences"/>. Returns
        /// <c>false</c> and records the error when the occurrence/document is unavailable
        /// or COM throws, so the caller can treat the occurrence as having no children.
        /// </summary>
        public static bool TryGetSubOccurrences(
            ComponentOccurrence occurrence,
            out ComponentOccurrencesEnumerator subOccurrences,
            out int count,
            out string error)
        {
            subOccurrences = null;
            count = 0;
            error = null;

            try
            {
                subOccurrences = occurrence.SubOccurrences;
                // A null enumerator still counts as success, with zero children.
                count = subOccurrences?.Count ?? 0;
                return true;
            }
            catch (COMException comEx)
            {
                error = $"HRESULT 0x{comEx.HResult:X8}: {comEx.Message}";
                return false;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Safely materializes a <see cref="ComponentOccurrences"/> collection into a plain
        /// <see cref="List{T}"/>. Enumerating a COM collection can throw part-way through;
        /// wrapping the loop in a catch preserves partial results and logs a warning.
        /// </summary>
        public static List<ComponentOccurrence> ToList(ComponentOccurrences occurrences)
        {
            var list = new List<ComponentOccurrence>();
            if (occurrences == null)
            {
                return list;
            }

            try
            {
                // Items read before a failure are kept. If Logger is null, the failure is dropped
                // silently.
                foreach (ComponentOccurrence occurrence in occurrences)
                {
                    list.Add(occurrence);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Warning(
                    $"OccurrenceComHelper.ToList: enumeration of ComponentOccurrences failed after {list.Count} item(s): {ex.Message}. Returning partial list.",
                    nameof(ToList));
            }

            return list;
        }

        /// <summary>
        /// Safely materializes a <see cref="ComponentOccurrencesEnumerator"/> (e.g. the result of
        /// <see cref="ComponentOccurrence.SubOccurrences"/>) into a plain <see cref="List{T}"/>. See
        /// <see cref="ToList(ComponentOccurrences)"/>.
        /// </summary>
        public static List<ComponentOccurrence> ToList(ComponentOccurrencesEnumerator occurrences)
        {
            var list = new List<ComponentOccurrence>();
            if (occurrences == null)
            {
                return list;
            }

            try
            {
                // Same partial-result behaviour as the ComponentOccurrences overload.
                foreach (ComponentOccurrence occurrence in occurrences)
                {
                    list.Add(occurrence);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Warning(
                    $"OccurrenceComHelper.ToList: enumeration of ComponentOccurrencesEnumerator failed after {list.Count} item(s): {ex.Message}. Returning partial list.",
                    nameof(ToList));
            }

            return list;
        }
    }
}
