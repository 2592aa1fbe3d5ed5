/*
 * Converts objects to and from the change-set JSON form by reflection, handing each property to
 * the first strategy in a fixed list whose CanConvert accepts its type: arrays, class objects,
 * dictionaries, then primitives. Strategies call back into this converter for nested objects, so
 * recursion runs through it. Values are grouped by data type inside a root tag named by the
 * class's schema name, or the plain type name when no schema name is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.DataExchange.Converters.Utils;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.DynamicConverter
{
    internal class DynamicConverter : Converter
    {
        ComponentSchemaManager componentSchemas;
        List<IPropertyConverter> strategies;

        public DynamicConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            componentSchemas= GetService<ComponentSchemaManager>();
            // Order matters: a type that more than one strategy accepts goes to the earliest one,
            // and properties that no strategy accepts are skipped silently.
            strategies = new List<IPropertyConverter>()
            {
                new ArrayObjectPropertyConverter(serviceProvider),
                new ClassObjectPropertyConverter(serviceProvider),
                new DictionaryObjectPropertyConverter(serviceProvider),
                new PrimitivePropertyConverter(serviceProvider),
            };
        }

        public JObject ToJObject<T>(T obj, string rootTag = null, bool dontAddRootTag = false)
        {
            var type = obj.GetType();
            var className = DynamicConverterHelper.GetObjectName(type);
            string dataType = DynamicConverterHelper.GetSchemaName(componentSchemas?.GetTypeId(className));
            dataType = string.IsNullOrEmpty(dataType) ? type.Name : dataType;
            // Only public instance properties declared on the type and its direct base are used;
            // properties from deeper ancestors are not included.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.DeclaredOnly);
            PropertyInfo[] properties2 = type.BaseType.GetProperties(BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.DeclaredOnly);
            properties = properties.Concat(properties2).ToArray();
            var result = new JObject();
            foreach (var propertyInfo in properties)
            {
                if (propertyInfo.CanRead)
                {
                    var propertyType = DynamicConverterHelper.GetType(propertyInfo.PropertyType);
                    foreach (var strategy in strategies)
                    {
                        if (strategy.CanConvert(propertyType))
                        {
                            // Strategies receive the caller's rootTag, which may be null; the
                            // default below applies only to the outer wrapper.
                            strategy.ToJObject(result, propertyInfo, obj, rootTag, dontAddRootTag);
                            break;
                        }
                    }
                }
            }
            var finalResult = new JObject();
            if (string.IsNullOrEmpty(rootTag))
                rootTag = dataType;
            // Example: for a class Wall with no schema name and no root tag, the result is {Wall:
            // {sections}}; with dontAddRootTag the sections come back unwrapped, as dictionary
            // values need.
            if (dontAddRootTag)
                finalResult = result;
            else
                finalResult.Add(rootTag, result);
            return finalResult;
        }

        public object ToObject(JObject component, Type objectType, string? rootTagName = null, bool isNested = false, bool dontConsiderRootTag = false)
        {
            // The instance is created first through Activator, so objectType needs a public
            // parameterless constructor; a null component returns that default instance.
            var result = Activator.CreateInstance(objectType);
            if(component == null)
            {
                return result;
            }
            var className = DynamicConverterHelper.GetObjectName(objectType);
            string dataType = DynamicConverterHelper.GetSchemaName(componentSchemas?.GetTypeId(className));
            dataType = string.IsNullOrEmpty(dataType) ? objectType.Name : dataType;
            // An explicit root tag name overrides the schema-derived one; strategies look under
            // this name unless the call is nested or ignores root tags.
            if (!string.IsNullOrEmpty(rootTagName))
                dataType = rootTagName;
            PropertyInfo[] properties = objectType.GetProperties(BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.DeclaredOnly);
            PropertyInfo[] properties2 = objectType.BaseType?.GetProperties(BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (properties2 != null)
            {
                properties = properties.Concat(properties2).ToArray();
            }
            foreach (var propertyInfo in properties)
            {
                // Only writable properties are filled; the rest keep their constructor values.
                if (propertyInfo.CanWrite)
                {
                    var propertyType = DynamicConverterHelper.GetType(propertyInfo.PropertyType);
                    foreach (var strategy in strategies)
                    {
                        if (strategy.CanConvert(propertyType))
                        {
                            strategy.ToObject(result, propertyInfo, component, dataType, isNested, dontConsiderRootTag);
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
