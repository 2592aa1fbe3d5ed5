using System;
using System.Linq;
using Inventor;
using System.Collections.Specialized;
using System.Globalization;

namespace Inventor24CADUtility.Models
{
    /// <summary>
    /// Contains methods to extract properties and parameters from Inventor documents.
    /// </summary>
    public static class InventorProcessProperties
    {
        /// <summary>
        /// Extracts properties and parameters from an Inventor assembly document.
        /// </summary>
        /// <param name="document">The Inventor assembly document.</param>
        /// <returns>A NameValueCollection containing the extracted properties and parameters.</returns>
        public static NameValueCollection PropertyData(AssemblyDocument document)
        {
            return ExtractProperties(document);
        }

        /// <summary>
        /// Extracts properties and parameters from an Inventor part document.
        /// </summary>
        /// <param name="partDocument">The Inventor part document.</param>
        /// <returns>A NameValueCollection containing the extracted properties and parameters.</returns>
        public static NameValueCollection PropertyData(PartDocument partDocument)
        {
            return ExtractProperties(partDocument);
        }

        /// <summary>
        /// Extracts properties and parameters from an Inventor document (assembly or part).
        /// </summary>
        /// <param name="document">The Inventor document.</param>
        /// <returns>A NameValueCollection containing the extracted properties and parameters.</returns>
        private static NameValueCollection ExtractProperties(dynamic document)
        {
            // NameValueCollection.Add on an existing key appends, so Get returns the values
            // comma-joined, e.g. "A" then "B" gives "A,B".
            NameValueCollection parameterCreateList = new NameValueCollection();
            // Sets are read in this order, so a name appearing in several sets keeps its values in
            // this order.
            var propertySetNames = new[] { "Inventor Document Summary Information", "Design Tracking Properties", "Inventor User Defined Properties", "Inventor Summary Information" };

            try
            {
                foreach (string propertySetName in propertySetNames)
                {
                    // Any failure reading a set aborts the whole extraction; only per-property
                    // failures are absorbed below.
                    ProcessPropertySet(document.PropertySets[propertySetName], parameterCreateList);
                }

                // User parameters are added after all properties, so a parameter sharing a
                // property's name is appended to that key. The expression text, such as "10 mm",
                // is stored, not the evaluated value.
                foreach (UserParameter parameter in (UserParameters)((dynamic)document).ComponentDefinition.Parameters.UserParameters)
                {
                    if (!string.IsNullOrEmpty(parameter.Name))
                    {
                        parameterCreateList.Add(parameter.Name, parameter.Expression.ToString());
                    }
                }
            }
            catch
            {
                // Re-throw the exception to propagate it to the caller
                throw;
            }

            return parameterCreateList;
        }

        /// <summary>
        /// Processes a property set and adds properties to the collection.
        /// </summary>
        /// <param name="propertySet">The property set to process.</param>
        /// <param name="parameterCreateList">The collection to add the properties to.</param>
        private static void ProcessPropertySet(PropertySet propertySet, NameValueCollection parameterCreateList)
        {
            try
            {
                foreach (Property property in propertySet)
                {
                    TryAddPropertyValue(property, parameterCreateList);
                }
            }
            catch (Exception)
            {
                // Re-throw the exception to propagate it to the caller
                throw;
            }
        }

        private static void TryAddPropertyValue(Property property, NameValueCollection parameterCreateList)
        {
            // Any failure reading one property skips just that property and leaves the rest.
            try
            {
                string propertyName = property.Name;
                dynamic propertyValue = property.Value;

                if (propertyValue is DateTime dateTime) // Handle DateTime
                {
                    AddFormattedDateToCollection(dateTime, propertyName, parameterCreateList);
                }
                else // Handle ComObject class properties
                {
                    propertyValue = property.Value != null; // Not null
                    // Null values and COM object values are never added.
                    if (propertyValue && !System.Runtime.InteropServices.Marshal.IsComObject(property.Value)) // Not ComObject
                    {
                        AddValueToCollection(property.Value, propertyName, parameterCreateList);
                    }
                }
            }
            catch { }
        }

        private static void AddFormattedDateToCollection(DateTime dateTime, string propertyName, NameValueCollection parameterCreateList)
        {
            // Invariant culture keeps the midnight check below independent of the current
            // culture's time format.
            string timeFormat = dateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            string formattedDate = dateTime.ToString("dd-MM-yyyy HH:mm:ss");

            // A value at exactly midnight is stored as a date only, dd-MM-yyyy.
            if (timeFormat == "00:00:00")
            {
                formattedDate = dateTime.ToString("dd-MM-yyyy");
            }

            if (!string.IsNullOrEmpty(formattedDate))
            {
                parameterCreateList.Add(propertyName, formattedDate);
            }
        }

        private static void AddValueToCollection(object value, string propertyName, NameValueCollection parameterCreateList)
        {
            string valueString = Convert.ToString(value);
            // Empty values are not added, so the key is absent and a lookup returns "".
            if (!string.IsNullOrEmpty(valueString))
            {
                parameterCreateList.Add(propertyName, valueString);
            }
        }

        /// <summary>
        /// Determines the data type and value of a parameter from its string representation.
        /// </summary>
        /// <param name="parameterStringValue">The string representation of the parameter value.</param>
        /// <param name="parameterType">The determined parameter type.</param>
        /// <param name="parameterValue">The parsed parameter value.</param>
        public static void GetDataTypeFromStringValue(string parameterStringValue, out string parameterType, out object parameterValue)
        {
            // Order decides the type. bool.TryParse accepts "true" or "false" in any case. long is
            // tried before int, so an integral value within Int64 range reports as Int64.
            if (bool.TryParse(parameterStringValue, out bool boolResult))
            {
                parameterValue = boolResult;
                parameterType = "Bool";
            }
            else if (long.TryParse(parameterStringValue, out long longResult))
            {
                parameterValue = longResult;
                parameterType = "Int64";
            }
            else if (int.TryParse(parameterStringValue, out int intResult))
            {
                parameterValue = intResult;
                parameterType = "Int32";
            }
            else if (float.TryParse(parameterStringValue, out float floatResult))
            {
                // float.TryParse uses the current culture's number format.
                parameterValue = floatResult;
                parameterType = "Float";
            }
            else
            {
                // Anything unparsed, including null, is returned unchanged as a String.
                parameterValue = parameterStringValue;
                parameterType = "String";
            }
        }

        /// <summary>
        /// Retrieves the value of a parameter from the collection by key.
        /// </summary>
        /// <param name="parameterCreateList">The collection containing the parameters.</param>
        /// <param name="parameterKey">The key of the parameter to retrieve.</param>
        /// <returns>The value of the parameter if found; otherwise, an empty string.</returns>
        public static string GetElementParameterValueByKeyForParameters(NameValueCollection parameterCreateList, string parameterKey)
        {
            // Get returns null for a missing key and comma-joins duplicate keys.
            return parameterCreateList.Get(parameterKey) ?? "";
        }
    }
}
