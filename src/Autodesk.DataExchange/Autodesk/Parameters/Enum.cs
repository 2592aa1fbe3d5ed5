/*
 * Maps enum values to the text of their Description attribute, or to the value's own name when it
 * has none, and caches each result per type and value.
 */
#region ThirdParty
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
#endregion

namespace Autodesk.Parameters
{
    public static class EnumExtensions
    {
        #region Private Constants
        /// <summary>
        /// Shared by every enum type, so keys carry the type's full name to keep equal member names
        /// of different enums apart.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> DisplayNameCache = new ConcurrentDictionary<string, string>();
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns provided enum value's description
        /// This returns the value of Description decorator attribute
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DisplayName(this Enum value)
        {
            // For example, Color.Red in namespace Ns gives the key "Ns.Color.Red".
            var key = $"{value.GetType().FullName}.{value}";
            return DisplayNameCache.GetOrAdd(key, (x) =>
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetTypeInfo().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                // Only the first Description attribute is used.
                return attributes.Length > 0 ? attributes[0].Description : value.ToString();
            });
        }
        #endregion
    }
}
