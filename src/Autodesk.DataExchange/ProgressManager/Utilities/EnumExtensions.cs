using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Autodesk.DataExchange.ProgressManager.Utilities
{
    /// <summary>
    /// Extension methods for enum types.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        ///   Returns the description of the enum value.
        /// </summary>
        /// <typeparam name="T">Type of the enum.</typeparam>
        /// <param name="enumValue">The enum value.</param>
        /// <returns>Description of the enum value.</returns>
        public static string GetDescription<T>(this T enumValue) where T : struct, Enum
        {
            // ToString gives the member name for a defined value; an undefined or combined flags
            // value matches no field and falls back to its raw string.
            var fieldInfo = typeof(T).GetField(enumValue.ToString());
            if (fieldInfo == null)
            {
                return enumValue.ToString();
            }
            // Members without a DescriptionAttribute fall back to their name, so the reverse
            // lookup also matches bare member names.
            return fieldInfo.GetCustomAttributes<DescriptionAttribute>(false).FirstOrDefault()?.Description
                ?? enumValue.ToString();
        }

        /// <summary>
        /// Returns the enum value from the description.
        /// This method performs a linear search across all enum values
        /// and returns the first matching enum value as per the description.
        /// </summary>
        /// <typeparam name="T">Type of the enum.</typeparam>
        /// <param name="description">The description.</param>
        /// <returns>The enum value with the matching description. Returns null if no match is found.</returns>
        public static T? GetEnumFromDescription<T>(string description) where T : struct, Enum
        {
            // Null or empty never matches a member.
            if (string.IsNullOrEmpty(description))
            {
                return null;
            }
            var values = (T[])Enum.GetValues(typeof(T));
            // Comparison ignores case, and when two members share a description the first in
            // GetValues order wins.
            int index = Array.FindIndex(values, enumValue =>
                string.Equals(enumValue.GetDescription(), description, StringComparison.OrdinalIgnoreCase));
            return index >= 0 ? values[index] : (T?)null;
        }
    }
}
