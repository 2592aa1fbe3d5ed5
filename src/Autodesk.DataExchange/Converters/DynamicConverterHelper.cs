/*
 * Maps CLR property types to change-set data type names and builds type and schema name strings
 * for dynamic conversion. GetChangeSetDataType unwraps Nullable, treats enums as Int32, and for
 * list or array types matches substrings of the full type name instead of exact names.
 * IsClassObject tells nested object properties apart from scalars and value arrays, GetObjectName
 * builds a "type,assembly" string, and GetSchemaName takes the last dotted segment of a schema id.
 * The class holds no state beyond the TypeIdKey constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Converters;

internal static class DynamicConverterHelper
{
    public static readonly string TypeIdKey = "$typeid";

    /// <summary>
    /// Wraps an element type name, so "Float64" becomes "array&lt;Float64&gt;"; MapType does the
    /// same with "map&lt;...&gt;".
    /// </summary>
    public static string ArrayType(string typeStr)
    {
        return $"array<{typeStr}>";
    }

    public static string MapType(string typeStr)
    {
        return $"map<{typeStr}>";
    }

    public static Type GetType(Type propertyType)
    {
        return Nullable.GetUnderlyingType(propertyType) ?? propertyType;
    }

    /// <summary>
    /// For int? the Nullable is unwrapped and the result is "Int32". For List&lt;double&gt; the
    /// Name is "List`1", so the full name, which includes "System.Double", is scanned and gives
    /// "Float64".
    /// </summary>
    public static string GetChangeSetDataType(Type propertyType)
    {
        var type = GetType(propertyType).Name;

        if (GetType(propertyType).IsEnum)
        {
            type = "Int32";
        }

        if (IsListDataType(type) || propertyType.IsArray)
        {
            return GetChangeSetType(propertyType.FullName, true);
        }

        return GetChangeSetType(type);
    }

    public static bool IsListDataType(string propertyType)
    {
        // Generic type names carry a backtick arity, so List<int>.Name is "List`1" and only these
        // three generic shapes count as lists.
        return propertyType == "List`1" || propertyType == "ICollection`1" || propertyType == "IEnumerable`1";
    }

    private static string GetChangeSetType(string propertyType, bool isCheckContains = false)
    {
        var type = propertyType;

        // Branch order matters: "UInt32" contains "Int32", so that case is excluded here. With
        // isCheckContains false only exact names match, such as "Single" to "Float32", and Guid
        // maps to "String". Unmatched names are returned unchanged.
        if (typeof(int).Name == propertyType || (propertyType.Contains("Int32") & !propertyType.Contains("UInt32") & isCheckContains))
        {
            type = "Int32";
        }
        else if (typeof(string).Name == propertyType || typeof(Guid).Name == propertyType ||
                 (propertyType.Contains("String") & isCheckContains))
        {
            type = "String";
        }
        else if (typeof(float).Name == propertyType || (propertyType.Contains("Single") & isCheckContains))
        {
            type = "Float32";
        }
        else if (typeof(double).Name == propertyType || (propertyType.Contains("Double") & isCheckContains))
        {
            type = "Float64";
        }
        else if (typeof(bool).Name == propertyType || (propertyType.Contains("Boolean") & isCheckContains))
        {
            type = "Bool";
        }
        else if (typeof(long).Name == propertyType || (propertyType.Contains("Int64") & isCheckContains))
        {
            type = "Int64";
        }
        else if (typeof(uint).Name == propertyType || (propertyType.Contains("UInt32") & isCheckContains))
        {
            type = "UInt32";
        }
        else if (propertyType.Contains("Dictionary"))
        {
            type = "map";
        }

        return type;
    }

    /// <summary>
    /// Any full name containing "String" is rejected, including string arrays and
    /// List&lt;string&gt;. Otherwise the result is true for reference types with no element type,
    /// and for arrays whose elements are reference types.
    /// </summary>
    public static bool IsClassObject(Type propertyType)
    {
        // Return false to exclude string as a Class Object
        if (propertyType.FullName.Contains("String"))
        {
            return false;
        }

        var isClass = propertyType.IsClass && !propertyType.IsPrimitive && propertyType != typeof(string) &&
               propertyType.GetElementType() != typeof(string) && !propertyType.IsValueType;

        if (isClass && propertyType.GetElementType() == null)
        {
            return true;
        }
        
        if (isClass && (propertyType.GetElementType()?.IsValueType == false))
        {
            return true;
        }

        return false;
    }

    public static string GetPropertyName(PropertyInfo property)
    {
        var propertyAttribute = property.GetCustomAttribute<JsonPropertyAttribute>();
        // A JsonProperty attribute's name takes the place of the CLR property name.
        return propertyAttribute == null ? property.Name : propertyAttribute.PropertyName;
    }

    internal static string GetObjectName(Type propertyType, bool isList = false, string? enitityName = null)
    {
        // For List<Ns.Foo>, splitting the full name on '[' gives the generic argument at index 2,
        // "Ns.Foo, Asm, Version=...". That yields objectName "Ns.Foo" and assemblyName " Asm"; the
        // whitespace is stripped before joining.
        var list = propertyType.FullName.Split('[').ToList();
        var objectName = string.Empty;
        var assemblyName = string.Empty;

        if (isList && !propertyType.IsArray)
        {
            string secondTypeName = null;
            if (list.Count >= 3)
            {
                secondTypeName = list[2];
            }
           
            var derivedTypeList = secondTypeName.Split(',').ToList();
            objectName = derivedTypeList.FirstOrDefault();
            if (derivedTypeList.Count >= 1)
            {
                assemblyName = derivedTypeList[1];
            }

            
            // The entity name replaces only the last segment, so "Ns.Foo" with "Bar" becomes
            // "Ns.Bar".
            if (!string.IsNullOrEmpty(enitityName))
            {
                var objectNameList = objectName.Split('.').ToList();
                objectName = enitityName;
                objectNameList.RemoveAt(objectNameList.Count - 1);
                objectNameList.Add(objectName);

                objectName = string.Join(".", objectNameList);
            }
        }
        else
        {
            objectName = list.FirstOrDefault();
            assemblyName = propertyType.Assembly.GetName().Name;
        }

        return objectName + "," + RemoveWhitespacesUsingRegex(assemblyName);
    }

    static string RemoveWhitespacesUsingRegex(string source)
    {
        // The 100 ms timeout bounds how long the regex can run.
        return Regex.Replace(source, @"\s", string.Empty, RegexOptions.None, TimeSpan.FromMilliseconds(100));
    }

    internal static string GetSchemaName(string schemaID)
    {
        if (string.IsNullOrEmpty(schemaID))
        {
            return string.Empty;
        }

        // Example: "x:a.b.Name-1.0" gives "a.b.Name" after the ':' and '-' splits, and the result
        // is "Name".
        string schemaName = schemaID.Split(':')[1].Split('-')[0];

        if (!string.IsNullOrEmpty(schemaName))
        {
            string[] split = schemaName.Split('.');

            return split[^1];
        }

        return schemaName;
    }
}
