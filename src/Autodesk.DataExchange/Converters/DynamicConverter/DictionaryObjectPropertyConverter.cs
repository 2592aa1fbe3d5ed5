/*
 * Converts properties declared exactly as Dictionary<TKey,TValue>; derived types and dictionary
 * interfaces are not accepted by CanConvert. Entries are written under a path built from the
 * declared value type: the mapped type name, the property name, insert, then the value type name,
 * with one JSON property per entry named by the key's string form. GetDictionary walks the same
 * path back and rebuilds keys with the key type's TypeDescriptor converter, so both halves must
 * agree on the path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Autodesk.DataExchange.Converters.Utils;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.DynamicConverter
{
    internal class DictionaryObjectPropertyConverter : Converter, IPropertyConverter
    {
        ComponentSchemaManager componentSchemas;
        public DictionaryObjectPropertyConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            componentSchemas = GetService<ComponentSchemaManager>();
        }

        public bool CanConvert(Type propertyType)
        {
            if(propertyType.IsGenericType && 
                propertyType.GetGenericTypeDefinition() == typeof(Dictionary<,>)){
                return true;
            }
            return false;
        }

        public void ToJObject(JObject result, PropertyInfo property, object obj, string rootTag = null, bool dontAddRootTag = false)
        {
            GetDictionaryJobject(result, obj, property, rootTag, dontAddRootTag);
        }

        public void ToObject(object result, PropertyInfo property, JObject component, string rootTag, bool isNested = false, bool dontConsiderRootTag = false)
        {
            // Nested or root-tag-free reads use the component as it is; otherwise the section
            // under the root tag is used, and when it is absent the null component makes
            // GetDictionary return null.
            var dict = GetDictionary((isNested || dontConsiderRootTag) ? component : (JObject)component[rootTag], property, rootTag, isNested, dontConsiderRootTag);
            property.SetValue(result, dict);
        }

        private JObject GetDictionaryJobject<T>(JObject jObject, T obj, PropertyInfo property, string rootTag = null, bool dontAddRootTag = false)
        {
            string propertyName = DynamicConverterHelper.GetPropertyName(property);
            var value = property.GetValue(obj);
            // A null dictionary writes nothing, so reading it back finds no section and sets the
            // property to null.
            if (value == null)
            {
                return null;
            }
            var className = DynamicConverterHelper.GetChangeSetDataType(property.PropertyType);
            var innerJObj = new JObject();
            var declaredValueType = property.PropertyType.GetGenericArguments()[1];
            // Entries are filed under the declared value type's name, not each value's runtime
            // type, so the reader can find them from the property type alone.
            string rootTagDataType = declaredValueType.Name;
            foreach (DictionaryEntry item in (IDictionary)value)
            {
                var keyDataType = item.Key.GetType().Name;
                if (item.Value == null)
                {
                    // Null values are kept as JSON nulls so their keys survive the round trip.
                    innerJObj.Add(new JProperty(item.Key.ToString(), JValue.CreateNull()));
                    continue;
                }
                var valueDataType = item.Value.GetType();
                if (DynamicConverterHelper.IsClassObject(valueDataType))
                {
                    var pcJson = GetService<DynamicConverter>().ToJObject(item.Value, dontAddRootTag: true);
                    rootTagDataType = declaredValueType.Name;
                    // A class value whose conversion yields no fields is stored as null; on
                    // reading, either kind of null becomes a fresh default instance of the value
                    // type.
                    if(pcJson.Count == 0)
                    {
                        pcJson = null;
                    }
                    // Keys come from ToString, so two keys with the same string form make
                    // JObject.Add throw on the duplicate name.
                    innerJObj.Add(new JProperty(item.Key.ToString(), pcJson));
                }
                else
                {
                    rootTagDataType = declaredValueType.Name;
                    var parsedValue = GetService<DynamicDataTypeConverter>().ParseParameterValue(valueDataType.Name, item.Value);
                    innerJObj.Add(new JProperty(item.Key.ToString(), parsedValue));
                }
            }
            // Example: a Dictionary<string,double> property whose GetPropertyName result is
            // Lengths and which holds a=1.5 yields {MapType("Double"): {Lengths: {insert: {Double:
            // {a: value parsed from 1.5}}}}}.
            JObject finalNavisJsobj = new JObject();
            var i = new JObject();
            i.Add(new JProperty(rootTagDataType, innerJObj));
            var j = new JObject();
            j.Add(new JProperty("insert", i));
            var k = new JObject();
            k.Add(new JProperty(propertyName, j));
            var type = DynamicConverterHelper.MapType(rootTagDataType);
            finalNavisJsobj.Add(new JProperty(type, k));


            // When another dictionary with the same mapped value type has already written its
            // section, this property's entry is merged into it instead of replacing it.
            if (jObject[type] is JObject existing)
            {
                existing.Merge(k);
            }
            else
            {
                jObject.Add(type, k);
            }
            return finalNavisJsobj;
        }

        private object GetDictionary(JObject component, PropertyInfo property, string rootTag, bool isNested = false, bool dontConsiderRootTag = false)
        {
            var dict = (IDictionary)Activator.CreateInstance(property.PropertyType);
            var valueType = property.PropertyType.GetGenericArguments()[1];
            string className = DynamicConverterHelper.GetPropertyName(property);
            var dataType = DynamicConverterHelper.GetChangeSetDataType(property.PropertyType);
            string rootTagType = valueType.Name;
            var type = DynamicConverterHelper.MapType(rootTagType);
            var jIvalues = component?[type]?[className]?["insert"]?[rootTagType];
            if (jIvalues == null)
            {
                return null;
            }
            foreach (JToken jIValue in jIvalues)
            {
                // Each JSON property name is converted back to the key type, e.g. "3" becomes 3
                // for an int key.
                var key = TypeDescriptor.GetConverter(property.PropertyType.GetGenericArguments()[0]).ConvertFromString(((JProperty)jIValue).Name);
                var value = jIValue.First;
                if (DynamicConverterHelper.IsClassObject(valueType))
                {
                    JObject? jObject = null;
                    if (!(value is JValue))
                    {
                        jObject = (JObject?)value;
                    }
                    var obj = GetService<DynamicConverter>().ToObject(jObject, valueType, dontConsiderRootTag: true);
                    dict.Add(key, obj);
                }
                else
                {
                    // Non-class values must be JSON scalars here and are parsed by the declared
                    // value type's name.
                    var val = GetService<DynamicDataTypeConverter>().ParseParameterValue(valueType.Name, (JValue)value);
                    dict.Add(key, val);
                }
            }
            return dict;
        }
    }
}
