/*
 * Handles scalar properties: primitives, strings, decimals, Guids and enums. Each value is parsed
 * by DynamicDataTypeConverter and stored in a section named by its change-set data type, keyed by
 * property name, then read back from the same place, with enums carried as integers and Guids as
 * strings.
 */
using System;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.DynamicConverter
{
    internal class PrimitivePropertyConverter : Converter, IPropertyConverter
    {
        public PrimitivePropertyConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public bool CanConvert(Type propertyType)
        {
            return propertyType.IsPrimitive ||
                propertyType == typeof(string) ||
                propertyType == typeof(decimal) ||
                propertyType == typeof(Guid) ||
                    propertyType.IsEnum;
        }

        public void ToJObject(JObject result, PropertyInfo property, object obj, string rootTag = null, bool dontAddRootTag = false)
        {
            string propertyName = DynamicConverterHelper.GetPropertyName(property);
            Type propertyType = DynamicConverterHelper.GetType(property.PropertyType);
            object value = property.GetValue(obj);
            // Null values are left out, so on reading the property keeps its default.
            if (value == null)
            {
                return;
            }
            // Enums are unboxed to int and Guids turned into strings before parsing; ToObject
            // reverses both after parsing.
            if (propertyType.IsEnum)
            {
                value = (int)value;
            }
            else if (propertyType == typeof(Guid))
            {
                value = value.ToString();
            }
            var jPrimitivePropertyValue = new JObject();
            var primitiveDataType = DynamicConverterHelper.GetChangeSetDataType(propertyType);
            var parsedValue = GetService<DynamicDataTypeConverter>().ParseParameterValue(primitiveDataType, value);
            jPrimitivePropertyValue.Add(new JProperty(propertyName, parsedValue));
            // Example: int properties A=1 and B=2 both map to the int data type; the first creates
            // that section and the second is merged into it, giving one section holding A and B.
            if (!result.ContainsKey(primitiveDataType))
            {
                result.Add(primitiveDataType, jPrimitivePropertyValue);
            }
            else
            {
                ((JObject)result[primitiveDataType]).Merge(jPrimitivePropertyValue, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
            }
        }

        public void ToObject(object result, PropertyInfo property, JObject component, string rootTag, bool isNested = false, bool dontConsiderRootTag = false)
        {
            string propertyName = DynamicConverterHelper.GetPropertyName(property);
            string propertyInfoName = property.Name;
            Type propertyType = DynamicConverterHelper.GetType(property.PropertyType);
            string propertyDataType = propertyType.Name;
            string primitiveDataType = DynamicConverterHelper.GetChangeSetDataType(propertyType);

            JToken? jTokenValue = null;
            // Nested or root-tag-free reads find the sections on the component itself; otherwise
            // they sit under the root tag.
            if (isNested || dontConsiderRootTag)
            {
                jTokenValue = component[primitiveDataType]?[propertyName];
            }
            else
            {
                jTokenValue = component[rootTag]?[primitiveDataType]?[propertyName];
            }
            // A missing value leaves the property unchanged rather than failing.
            if (jTokenValue == null)
            {
                return;
            }
            object value;
            // Scalars and arrays are both parsed by data type; any other token, such as an object,
            // throws.
            if (jTokenValue is JValue)
            {
                value = GetService<DynamicDataTypeConverter>().ParseParameterValue(primitiveDataType, (JValue)jTokenValue);
            }
            else if (jTokenValue is JArray)
            {
                value = GetService<DynamicDataTypeConverter>().ParseParameterValue(primitiveDataType, (JArray)jTokenValue);
            }
            else
            {
                throw new Exception("Parameter Value is unexpected");
            }
            if (propertyType.IsEnum)
            {
                // Enum.ToObject turns the parsed integer back into the enum, and also accepts
                // numbers that match no named member.
                value = Enum.ToObject(propertyType, value);
            }
            else if (propertyType == typeof(Guid))
            {
                // Guid.Parse throws if the stored string is not a valid Guid.
                value = Guid.Parse(value as string);
            }

            property.SetValue(result, value);
        }
    }
}
