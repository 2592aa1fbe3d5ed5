using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Runtime.InteropServices;
using Autodesk.DataExchange.Core.Interface;
using Inventor;

namespace InventorConnector.CADFramework.Models;

/// <summary>
/// Process the properties.
/// </summary>
public static class InventorProcessProperties
{
    /// <summary>
    /// Resolves a Revit BuiltInCategory integer ID to its category name string.
    /// Returns <c>null</c> when the ID is zero or not known.
    /// </summary>
    internal static string? ResolveRevitCategoryName(int categoryId)
    {
        // Zero and unknown IDs both yield null, and the caller then adds nothing for the property.
        if (categoryId == 0)
        {
            return null;
        }

        return RevitBuiltInCategoryMap.TryGetValue(categoryId, out var name) ? name : null;
    }

    /// <summary>
    /// Collect the property data from the assembly document and returns the data as dictionary.
    /// </summary>
    /// <param name="document">Assembly document from which property data is to be collected.</param>
    public static NameValueCollection PropertyData(AssemblyDocument document)
    {
        return ExtractProperties(document);
    }

    /// <summary>
    /// Collect the property data from the part document and returns the data as dictionary.
    /// </summary>
    /// <param name="partDocument">Part document from which property data is to be collected.</param>
    public static NameValueCollection PropertyData(PartDocument partDocument)
    {
        return ExtractProperties(partDocument);
    }

    /// <summary>
    /// Extracts property data from the specified document and returns it as a collection of key-value pairs.
    /// </summary>
    /// <param name="document">The document from which property data is to be extracted.</param>
    /// <returns>A NameValueCollection containing the extracted property data.</returns>
    private static NameValueCollection ExtractProperties(dynamic document)
    {
        var parameterCreateList = new NameValueCollection();
        try
        {
            // NameValueCollection.Add appends to an existing key instead of replacing it. A name
            // found in more than one set, or shared with a user parameter, ends up with
            // comma-joined values such as "a,b". Set order decides the order inside that joined
            // value.
            string[] propertySetName =
            [
                "Inventor Document Summary Information",
                "Design Tracking Properties",
                "Inventor User Defined Properties",
                "Inventor Summary Information"
            ];

            foreach (var setName in propertySetName)
            {
                // Any exception from looking up a set or enumerating user parameters propagates to
                // the caller. Only failures on a single property are swallowed, inside
                // TryAddPropertyValue.
                ProcessPropertySet(document.PropertySets[setName], parameterCreateList);
            }

            // Process user parameters
            foreach (UserParameter userParameter in (UserParameters)document.ComponentDefinition.Parameters.UserParameters)
            {
                if (IsValidPropertyName(userParameter.Name))
                {
                    // The expression text is stored as written, with its units or formula, not an
                    // evaluated number.
                    parameterCreateList.Add(userParameter.Name, userParameter.Expression.ToString());
                }
                else if (!string.IsNullOrEmpty(userParameter.Name))
                {
                    // Null or empty names are skipped without logging. Only the length is logged,
                    // never the name itself.
                    StandardAddInServer.Logger?.Warning(
                        $"Skipping user parameter with corrupted name (length {userParameter.Name.Length}). " +
                        $"Non-ASCII encoding issue suspected.",
                        nameof(ExtractProperties));
                }
            }

        }
        catch
        {
            throw;
        }

        return parameterCreateList;
    }

    /// <summary>
    /// Processes each property in the given property set and attempts to add its name and value
    /// to the specified name-value collection.
    /// </summary>
    /// <param name="propertySet">
    /// The property set from which to extract properties. Each property is processed individually.
    /// </param>
    /// <param name="parameterCreateList">
    /// The name-value collection to which property names and values are added.
    /// </param>
    /// <exception cref="Exception">
    /// Rethrows any exception encountered while accessing or adding a property.
    /// </exception>
    private static void ProcessPropertySet(PropertySet propertySet,
        NameValueCollection parameterCreateList)
    {
        try
        {
            foreach (Property prop in propertySet)
            {
                TryAddPropertyValue(prop, parameterCreateList);
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Attempts to add the specified property's name and value to the provided name-value collection.
    /// Handles date formatting and skips COM objects except for the known Revit Category integer.
    /// </summary>
    /// <param name="property">The property whose name and value should be added to the collection.</param>
    /// <param name="parameterCreateList">The name-value collection to which the property's name and value are added.</param>
    private static void TryAddPropertyValue(Property property,
        NameValueCollection parameterCreateList)
    {
        try
        {
            var propertyName = property.Name;

            // Skip properties with corrupted or invalid names (e.g. caused by non-ASCII
            // encoding issues in legacy Inventor files).
            if (!IsValidPropertyName(propertyName))
            {
                StandardAddInServer.Logger?.Warning(
                    $"Skipping property with invalid/corrupted name (length {propertyName?.Length}). " +
                    $"This typically indicates a non-ASCII encoding issue in the source document.",
                    nameof(TryAddPropertyValue));
                return;
            }

            // Map the integer Revit BuiltInCategory to its category name.
            if (propertyName == "Revit Category" && property.Value is int categoryId)
            {
                var categoryName = ResolveRevitCategoryName(categoryId);
                if (!string.IsNullOrEmpty(categoryName))
                {
                    parameterCreateList.Add(propertyName, categoryName);
                }
                return;
            }

            // Dates are checked first so they get the fixed format rather than a Convert.ToString
            // result.
            if (property.Value is DateTime dateTime)
            {
                AddFormattedDateToCollection(dateTime, property.Name, parameterCreateList);
            }
            else if (property.Value != null && !Marshal.IsComObject(property.Value))
            {
                AddValueToCollection(property.Value, property.Name, parameterCreateList);
            }
        }
        catch
        {
            // Skip properties whose value cannot be read or added.
        }
    }

    /// <summary>
    /// Formats the specified date and time based on whether the time is midnight,
    /// and adds it to the provided name-value collection.
    /// </summary>
    /// <param name="dateTime">The date and time to format and add.</param>
    /// <param name="propertyName">The name of the property to associate with the formatted date.</param>
    /// <param name="parameterCreateList">The name-value collection to which the formatted date is added.</param>
    private static void AddFormattedDateToCollection(DateTime dateTime, string propertyName,
        NameValueCollection parameterCreateList)
    {
        // A value at exactly 00:00:00 is written date-only as "dd-MM-yyyy". Any other time, for
        // example 14:05:30, is written as "dd-MM-yyyy HH:mm:ss".
        var parsedTime = dateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        // Use InvariantCulture so the format does not depend on the system locale.
        var formattedDate = dateTime.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        if (parsedTime == "00:00:00")
        {
            formattedDate = dateTime.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
        }

        if (!string.IsNullOrEmpty(formattedDate))
            parameterCreateList.Add(propertyName, formattedDate);
    }

    /// <summary>
    /// Adds a value from a property to the specified name-value collection if the value is not null or empty.
    /// </summary>
    /// <param name="value">The value to be added to the collection.</param>
    /// <param name="propertyName">The name of the property associated with the value.</param>
    /// <param name="parameterCreateList">The name-value collection to which the value is added.</param>
    private static void AddValueToCollection(object value, string propertyName,
        NameValueCollection parameterCreateList)
    {
        // Convert.ToString uses the current culture, so numeric values follow the locale's decimal
        // separator. Values that format to an empty string are dropped.
        var finalValue = Convert.ToString(value);
        if (!string.IsNullOrEmpty(finalValue))
        {
            parameterCreateList.Add(propertyName, finalValue);
        }
    }

    /// <summary>
    /// Determines whether a property name extracted from an Inventor file is valid and safe to use
    /// as a parameter key. Rejects names that are null, empty, whitespace, or consist entirely of
    /// '?' or Unicode replacement characters (U+FFFD), which appear when non-ASCII bytes in a legacy
    /// Inventor file are misread as a different encoding.
    /// </summary>
    internal static bool IsValidPropertyName(string? name)
    {
        // Whitespace-only names count as invalid, the same as null or empty ones.
        if (string.IsNullOrWhiteSpace(name))
            return false;

        // Reject names that consist entirely of '?' or Unicode replacement characters (U+FFFD).
        if (name.All(c => c is '?' or '\uFFFD'))
            return false;

        return true;
    }

    /// <summary>
    /// Determines the parameter type and value from a given string value.
    /// </summary>
    /// <param name="parameterStringValue">The string representation of the parameter value.</param>
    /// <param name="parameterType">When this method returns, contains the type of the parameter.</param>
    /// <param name="parameterValue">When this method returns, contains the parsed parameter value.</param>
    public static void GetDataTypeFromStringValue(string parameterStringValue,
        out string parameterType, out object parameterValue)
    {
        // The checks run in this order, so "true" gives Bool, "42" gives Int64, "1.5" gives Float
        // and anything else gives String. The numeric parses use the current culture.
        if (bool.TryParse(parameterStringValue, out var boolValue))
        {
            parameterValue = boolValue;
            parameterType = "Bool";
        }
        else if (long.TryParse(parameterStringValue, out long longValue))
        {
            parameterValue = longValue;
            parameterType = "Int64";
        }
        else if (int.TryParse(parameterStringValue, out var intValue))
        {
            parameterValue = intValue;
            parameterType = "Int32";
        }
        else if (float.TryParse(parameterStringValue, out var floatValue))
        {
            parameterValue = floatValue;
            parameterType = "Float";
        }
        else
        {
            parameterValue = parameterStringValue;
            parameterType = "String";
        }
    }

    /// <summary>
    /// Retrieves the value of an element parameter by its key from the provided parameter collection.
    /// </summary>
    /// <param name="parameterCreateList">The collection of element parameters.</param>
    /// <param name="parameterKey">The key of the parameter to retrieve.</param>
    /// <returns>The value of the specified parameter, or an empty string if the parameter is not found.</returns>
    public static string GetElementParameterValueByKeyForParameters(NameValueCollection parameterCreateList, string parameterKey)
    {
        // Get returns null for a missing key, and that becomes "". A key added more than once
        // returns its values comma-joined.
        return parameterCreateList.Get(parameterKey) ?? "";
    }

    // Maps Revit BuiltInCategory integer IDs to category name strings.
    private static readonly Dictionary<int, string> RevitBuiltInCategoryMap = new()
    {
        [-2001000] = "Casework",
        [-2000038] = "Ceilings",
        [-2000100] = "Columns",
        [-2000090] = "Curtain Systems",
        [-2000171] = "Curtain Wall Mullions",
        [-2000170] = "Curtain Wall Panels",
        [-2000023] = "Doors",
        [-2001370] = "Entourage",
        [-2000032] = "Floors",
        [-2000080] = "Furniture",
        [-2001100] = "Furniture Systems",
        [-2000151] = "Generic Models",
        [-2001180] = "Parking",
        [-2001360] = "Planting",
        [-2000175] = "Railings",
        [-2000180] = "Ramps",
        [-2001220] = "Roads",
        [-2000035] = "Roofs",
        [-2001260] = "Site",
        [-2001350] = "Specialty Equipment",
        [-2000120] = "Stairs",
        [-2000011] = "Walls",
        [-2000014] = "Windows",
        [-2003400] = "Mass",
        [-2001263] = "Building Pads",
        [-2001036] = "Hardscape",
        [-2000185] = "Massing",
        [-2001330] = "Structural Columns",
        [-2001300] = "Structural Foundations",
        [-2001320] = "Structural Framing",
        [-2001354] = "Structural Stiffeners",
        [-2001336] = "Structural Trusses",
        [-2008016] = "Duct Accessories",
        [-2008010] = "Duct Fittings",
        [-2008000] = "Ducts",
        [-2008013] = "Air Terminals",
        [-2008020] = "Flex Ducts",
        [-2001140] = "Mechanical Equipment",
        [-2008232] = "Mechanical Control Devices",
        [-2008055] = "Pipe Accessories",
        [-2008049] = "Pipe Fittings",
        [-2008044] = "Pipes",
        [-2008050] = "Flex Pipes",
        [-2001160] = "Plumbing Fixtures",
        [-2008234] = "Plumbing Equipment",
        [-2008099] = "Sprinklers",
        [-2001049] = "Fire Protection",
        [-2008130] = "Cable Trays",
        [-2008126] = "Cable Tray Fittings",
        [-2008132] = "Conduits",
        [-2008128] = "Conduit Fittings",
        [-2001040] = "Electrical Equipment",
        [-2001060] = "Electrical Fixtures",
        [-2001120] = "Lighting Fixtures",
        [-2008087] = "Lighting Devices",
        [-2008081] = "Communication Devices",
        [-2008083] = "Data Devices",
        [-2008085] = "Fire Alarm Devices",
        [-2008077] = "Nurse Call Devices",
        [-2008079] = "Security Devices",
        [-2008075] = "Telephone Devices",
        [-2001055] = "Audio Visual Devices",
        [-2001043] = "Food Service Equipment",
        [-2001046] = "Medical Equipment",
        [-2001058] = "Signage",
        [-2001039] = "Temporary Structures",
        [-2001052] = "Vertical Circulation",
    };
}
