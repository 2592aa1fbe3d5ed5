/*
 * Converts a property whose type is a nested class object, recursing through DynamicConverter for
 * that object's own properties. On write, the nested result goes into the parent under a data-type
 * key, which is the schema type id ComponentSchemaManager holds for the class, or else the
 * change-set data type, with the property name one level below. On read, the same two keys are
 * looked up, trying the schema type id first, and the inner object is rebuilt as a nested object.
 */
using System;
using System.Reflection;
using Autodesk.DataExchange.Converters.Utils;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.DynamicConverter
{
    internal class ClassObjectPropertyConverter : Converter, IPropertyConverter
    {
        ComponentSchemaManager componentSchemas;
        public ClassObjectPropertyConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            componentSchemas = GetService<ComponentSchemaManager>();
        }

        public bool CanConvert(Type propertyType)
        {
            return DynamicConverterHelper.IsClassObject(propertyType);
        }

        public void ToJObject(JObject result, PropertyInfo property, object obj, string rootTag = null, bool dontAddRootTag = false)
        {
            string propertyName = DynamicConverterHelper.GetPropertyName(property);
            Type propertyType = DynamicConverterHelper.GetType(property.PropertyType);
            object value = property.GetValue(obj);
            if (value == null)
            {
                return;
            }
            string dataType = DynamicConverterHelper.GetChangeSetDataType(propertyType);
            // Passing the property name as root tag wraps the nested result as {propertyName:
            // ...}, which is why ToObject reads [dataType][propertyName].
            var jValue = GetService<DynamicConverter>().ToJObject(value, propertyName);
            string className = DynamicConverterHelper.GetObjectName(propertyType);
            var originalDataType = componentSchemas?.GetTypeId(className);
            dataType = string.IsNullOrEmpty(originalDataType) ? dataType : originalDataType;

            // Several properties can map to the same data-type key; later ones are merged into the
            // existing section, with arrays concatenated rather than replaced.
            if (!result.ContainsKey(dataType))
            {
                result.Add(new JProperty(dataType, jValue));
            }
            else
            {
                ((JObject)result[dataType]).Merge(jValue, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
            }
        }

        public void ToObject(object result, PropertyInfo property, JObject component, string rootTag, bool isNested = false, bool dontConsiderRootTag = false)
        {
            string propertyName = DynamicConverterHelper.GetPropertyName(property);
            Type propertyType = DynamicConverterHelper.GetType(property.PropertyType);
            string dataType = DynamicConverterHelper.GetChangeSetDataType(propertyType);
            var className = DynamicConverterHelper.GetObjectName(propertyType);
            var originalDataType = componentSchemas.GetTypeId(className);
            JObject jObject;
            // The section comes from the root tag, or from the component itself when root tags are
            // ignored; a nested call overrides both because its component is already the inner
            // object.
            jObject = (JObject?)component[rootTag] ?? (dontConsiderRootTag ? component : null);
            if (isNested)
                jObject = component;
            if (originalDataType != null && jObject != null && jObject.ContainsKey(originalDataType))
                jObject = (JObject?)jObject[originalDataType]?[propertyName];
            else
                jObject = (JObject?)jObject?[dataType]?[propertyName];
            Type type = Type.GetType(className);
            object value;
            // A missing section is logged, and the property keeps the value the new instance
            // already had.
            if (jObject == null)
            {
                string logMessage = $"Error in converting component to Object{property?.Name}, jObject is null {component}";
                Logging.logger?.Error(logMessage, "ToObject");
                return;

            }
            // isNested is true because the inner object holds its data-type sections directly,
            // without a root tag.
            value = GetService<DynamicConverter>().ToObject(jObject, type, isNested: true);
            property.SetValue(result, value);
        }
    }
}
