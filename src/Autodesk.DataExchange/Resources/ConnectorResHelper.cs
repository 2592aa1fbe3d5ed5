using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading;
using Autodesk.DataExchange.Resources.Properties;


namespace Autodesk.DataExchange.Resources
{
    /// <summary>
    /// Connector Resource resource helper
    /// </summary>
    /// <example>
    /// ConnectorResHelper resHelper = new ConnectorResHelper();
    /// textBlock.Text = resHelper.GetResText(() => Resources.CheckLogs);
    /// </example>
    public class ConnectorResHelper
    {
        /// <summary>
        /// Resources Context Variables
        /// </summary>
        public static string? CultureString { get; set; }
        /// <summary>
        /// The static manager and CultureString are shared by every instance and thread.
        /// </summary>
        private static readonly System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(Resources.Properties.Resources));
        /// <summary>
        /// Get resource name from lambda expression.
        /// </summary>
        /// <typeparam name="T">lambda expression</typeparam>
        /// <param name="property">property name</param>
        /// <returns>property name in the resource file</returns>
        public static string GetResourceName<T>(Expression<Func<T>> property)
        {
            // Only member-access lambdas such as () => Resources.CheckLogs work. Any other body
            // fails the cast.
            return ((MemberExpression)property.Body).Member.Name;
        }

        /// <summary>
        /// Fetches the localized string using overriden culture from configuration
        /// </summary>
        /// <param name="key">Resource key name</param>
        /// <returns></returns>
        private string? GetOverridenCultureResourceString(string key)
        {
            string? resourceText;
            //If resource override culture was specified then use that culture else use build or application generated culture
            //while retrieving the resource strings
            if (!string.IsNullOrEmpty(CultureString))
            {
                // For this culture, the key itself is returned without any resource lookup.
                if (CultureString == "af-ZA")
                {
                    resourceText = key;
                }
                else
                {
                    CultureInfo currentCulture = CultureInfo.CurrentUICulture;
                    try
                    {
                        // The thread's UI culture is swapped only for the lookup and restored in
                        // finally, so the caller's culture survives even a failed lookup. An
                        // unknown culture name throws here, and the public methods catch that.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureString);
                        resourceText = resourceManager.GetString(key);
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentUICulture = currentCulture;
                    }
                }
            }
            else
            {
                resourceText = resourceManager.GetString(key);
            }
            return resourceText;
        }

        /// <summary>
        /// Get resource text from resource manager.
        /// </summary>
        /// <param name="key">resource key</param>
        /// <returns>resource string</returns>
        public string GetResText(string key)
        {
            string? resourceText = key;

            try
            {
                resourceText = GetOverridenCultureResourceString(key);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // A missing or empty resource falls back to the key, so callers never get null or an
            // empty string.
            if (string.IsNullOrEmpty(resourceText))
            {
                return key;
            }

            return resourceText;
        }


        /// <summary>
        /// Get resource text from resource manager.
        /// </summary>
        /// <param name="key">resource key</param>
        /// <param name="stringToFind"></param>
        /// <param name="stringToReplace"></param>
        /// <returns>resource string</returns>
        public string GetResText(string key, string stringToFind, string stringToReplace)
        {
            var resourceText = key;
            try
            {
                resourceText = GetOverridenCultureResourceString(key) ?? key;
                // If Replace throws (for example, stringToFind is null or empty), the looked-up
                // text is returned without the replacement.
                resourceText = resourceText.Replace(stringToFind, stringToReplace);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return resourceText;
        }

        /// <summary>
        /// Gets text from resource file using the given key
        /// </summary>
        /// <param name="key">Resource key name</param>
        /// <param name="formatValues"></param>
        /// <returns></returns>
        public string GetResText(string key, Dictionary<string, object> formatValues)
        {
            var resourceText = key;
            try
            {
                resourceText = GetOverridenCultureResourceString(key) ?? key;
                foreach(var item in formatValues)
                    {
                        // Replacements run in dictionary order, and a null value becomes empty.
                        // For example, "{n} files" with {"{n}": 3} gives "3 files".
                        resourceText = resourceText.Replace(item.Key, item.Value?.ToString() ?? string.Empty);
                    }
                return resourceText;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return resourceText;
        }

        /// <summary>
        /// Get resource text from resource manager.
        /// </summary>
        /// <typeparam name="T">class type</typeparam>
        /// <param name="property">property name</param>
        /// <returns>resource string</returns>
        public string GetResText<T>(Expression<Func<T>> property)
        {
            string name = GetResourceName(property);
            return GetResText(name);
        }

        /// <summary>
        /// To get the resource manager of specific resource.
        /// </summary>
        /// <param name="ResourceName"></param>
        /// <returns></returns>
        public static System.Resources.ResourceManager GetReSourceManager(string? ResourceName = null)
        {
            // Only the exact name "Schemas" selects the schema manager. Null and every other value
            // give the default manager.
            if (ResourceName == "Schemas")
            {
                return Properties.SchemasResource.ResourceManager;
            }
            else
                return resourceManager;
        }

    }
}
