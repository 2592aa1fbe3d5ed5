/*
 * Converts a collection-valued property (an array or a list type) between a .NET object and the
 * JSON component form, in both directions. ToJObject reads the collection by reflection and
 * handles two kinds of elements. Elements that are classes, or interfaces declared outside the
 * core library, are serialized one by one through DynamicConverter and tagged with a "typeid".
 * Other elements are wrapped as raw values. Either way the result sits under the key
 * DynamicConverterHelper.ArrayType(typeId), in the insert form built by ToHFDMArray. ToObject
 * computes the same key under the root tag, unwraps it with FromHFDMArray and rebuilds a typed
 * list, array or parsed value before assigning the property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using Autodesk.DataExchange.Converters.Utils;
using Microsoft.Extensions.DependencyInjection;
using Autodesk.DataExchange.Converters.Extension;
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Converters.DynamicConverter
{
    class ArrayObjectPropertyConverter : Converter, IPropertyConverter
    {
        /// <summary>
        /// Resolved once in the constructor. It maps full class names to schema type ids and type
        /// ids back to class names. ToJObject uses it through ?., so without it the type names
        /// serve as ids.
        /// </summary>
        ComponentSchemaManager componentSchemas;

        public ArrayObjectPropertyConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            componentSchemas = GetService<ComponentSchemaManager>();
        }

        /// <summary>
        /// Accepts real arrays and any type whose name DynamicConverterHelper.IsListDataType
        /// reports as a list. The element type is resolved later by DynamicConverterHelper.GetType.
        /// </summary>
        public bool CanConvert(Type propertyType)
        {
            return propertyType.IsArray || DynamicConverterHelper.IsListDataType(propertyType.Name);
        }

        public void ToJObject(JObject result, PropertyInfo property, object obj, string rootTag = null, bool dontAddRootTag =false)
        {

            JArray jarr = null;
            string valueTypeId = null;
            // valueType is the element type of the collection, not the declared property type.
            var valueType = DynamicConverterHelper.GetType(property.PropertyType);
            var value = property.GetValue(obj);
            // A null collection writes nothing, so no array key is created for this property.
            if (value == null)
            {
                return;
            }

            var name = DynamicConverterHelper.GetPropertyName(property);

            // Class elements, and interfaces whose FullName contains neither "mscorlib" nor
            // "CoreLib", take the per-element object path. Everything else is written as a plain
            // value array. ToObject makes the same split, so both directions compute the same key.
            if (DynamicConverterHelper.IsClassObject(valueType) ||
                (!valueType.FullName.Contains("mscorlib") && !valueType.FullName.Contains("CoreLib") &&
                 valueType.IsInterface))
            {
                List<JObject> jarrList = new List<JObject>();
                
                string objectName = DynamicConverterHelper.GetObjectName(valueType, true);
                // The schema type id of the declared element type. When there is no schema manager
                // or no entry, the short type name is used instead. This id also decides the array
                // key below, so it must match what ToObject looks up.
                var inputTypeId = componentSchemas?.GetTypeId(objectName);
                var type = Type.GetType(objectName);
                if (string.IsNullOrEmpty(inputTypeId))
                {
                    inputTypeId = type.Name;
                }
                valueTypeId = inputTypeId;

                foreach (object valObj in (IEnumerable)value)
                {
                    Type ObjType = valObj.GetType();

                    if (string.IsNullOrEmpty(valueTypeId))
                    {
                        valueTypeId = ObjType.Name;
                    }
                    string dataTypeId = inputTypeId;
                    // Elements of a derived class record their own type id so that ToObject can
                    // rebuild the subclass. For example, a List<Base> holding a Derived writes
                    // Derived's schema id (or "Derived") as that element's typeid, while the array
                    // key still uses Base's id.
                    if (ObjType.IsSubclassOf(type))
                    {
                        string genObjName = DynamicConverterHelper.GetObjectName(ObjType);
                        dataTypeId = componentSchemas?.GetTypeId(genObjName);
                        if (string.IsNullOrEmpty(dataTypeId))
                        {
                            dataTypeId = ObjType.Name;
                        }
                    }

                    // Each element is serialized by the shared DynamicConverter. It then gets a
                    // "typeid" property, which ToObject reads back to choose the concrete class.
                    JObject objectJObj = GetService<DynamicConverter>().ToJObject<object>(valObj, null, true);

                    objectJObj.Add(new JProperty("typeid", dataTypeId));
                    jarrList.Add(objectJObj);
                }

                jarr = new JArray(jarrList);
            }
            else
            {
                // For non-object elements the type id comes from GetChangeSetDataType, and the
                // values go into the JArray directly.
                valueTypeId = DynamicConverterHelper.GetChangeSetDataType(valueType);
                jarr = new JArray(property.GetValue(obj));
            }

            // The key depends only on the element type id. Several collection properties with the
            // same element type therefore share one key and are told apart by property name inside
            // it.
            var arrayTypeKey = DynamicConverterHelper.ArrayType(valueTypeId);
            // The first property for a key adds {name: {insert: [[0, values]]}}. Later properties
            // with the same key are merged into that object with MergeArrayHandling.Merge, which
            // adds their own name entries beside the existing ones.
            if (!result.ContainsKey(arrayTypeKey))
            {
                result.Add(arrayTypeKey, jarr.ToHFDMArray(name));
                return;
            }

            ((JObject)result[arrayTypeKey]).Merge(jarr.ToHFDMArray(name), new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Merge
            });
        }

        /// <summary>
        /// Reads component[rootTag][ArrayType(typeId)][name] back into the property. If the root
        /// tag or the array key is missing, it returns and leaves the property unchanged.
        /// </summary>
        public void ToObject(object result, PropertyInfo property, JObject component, string rootTag, bool isNested = false, bool dontConsiderRootTag = false)
        {
            var name = DynamicConverterHelper.GetPropertyName(property);
            var valueType = DynamicConverterHelper.GetType(property.PropertyType);
            // Used only for the IsListDataType check in the value-array branch.
            var valueTypeId = valueType.Name; //value type ame is the typeid for response element
            string dataTypeId = DynamicConverterHelper.GetChangeSetDataType(valueType);//get the data type of array object
            //value type from property of the class
            string arrayOf = null;
            JToken jvalue;
            if (DynamicConverterHelper.IsClassObject(valueType) ||
               (!valueType.FullName.Contains("mscorlib") && !valueType.FullName.Contains("CoreLib") && valueType.IsInterface))
            {
                string objectName = DynamicConverterHelper.GetObjectName(valueType, true);
                // This lookup must yield the same id that ToJObject wrote, or the key differs and
                // nothing is found.
                var inputTypeId = componentSchemas.GetTypeId(objectName);
                var type = Type.GetType(objectName);
                if (string.IsNullOrEmpty(inputTypeId))
                {
                    inputTypeId = type.Name;
                }

                arrayOf = DynamicConverterHelper.ArrayType(inputTypeId);
                jvalue = component[rootTag]?[arrayOf]?.FromHFDMArray(name);
                if (jvalue == null)
                {
                    return;
                }
                    
                // A List<T> of the declared element type is built by reflection because T is known
                // only at run time. Its Add and ToArray are also invoked by reflection for the
                // same reason.
                var resultList = Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

                foreach (JToken jtoken in jvalue)
                {
                    JToken typevalue = null;
                    if (((JObject)jtoken).ContainsKey("typeid"))
                    {
                        typevalue = jtoken["typeid"];
                    }

                    // The stored typeid picks the concrete class, first through the schema
                    // manager. Otherwise GetObjectName builds a class name from the declared
                    // element type and that id, so subclasses written by ToJObject come back as
                    // themselves.
                    var dataId = (((JValue)typevalue).Value).ToString();
                    var fullClassName = componentSchemas.GetFullyQualifiedClassName(dataId);
                    Type valueObjectType = null;

                    if (string.IsNullOrEmpty(fullClassName))
                    {
                        fullClassName = DynamicConverterHelper.GetObjectName(valueType, true, dataId);
                    }
                    valueObjectType = Type.GetType(fullClassName);
                    
                    if (jtoken == null)
                    {
                        Logging.logger?.Error("Error in converting component to Object, jObject is null " + jtoken?.ToString(), nameof(ToObject));
                        continue;
                    }
                    
                    // Each element is rebuilt by DynamicConverter as the chosen class, using the
                    // element's typeid.
                    object val = GetService<DynamicConverter>().ToObject( jtoken as JObject, valueObjectType, dataId, false, true);
                    object[] arguments = new object[] { val };
                    resultList.GetType().GetMethod("Add").Invoke(resultList, arguments);

                }
                //if property target type is an array then, we have to convert result list to Array otherwise if type is
                //List<T> we can directly assign.
                if (valueType.BaseType?.Name == "Array")
                {
                    object resultArray = resultList.GetType().GetMethod("ToArray").Invoke(resultList, null);
                    property.SetValue(result, resultArray);
                }
                else
                {
                    property.SetValue(result, resultList);
                }
                    
            }
            else
            {
                // Value arrays use the key from GetChangeSetDataType, matching ToJObject's else
                // branch.
                arrayOf = DynamicConverterHelper.ArrayType(dataTypeId);
                jvalue = component[rootTag]?[arrayOf]?.FromHFDMArray(name);
                if (jvalue == null)
                {
                    return;
                }
                    
                JToken jToken = jvalue;
                // From here dataTypeId holds the full array key, and that key is what
                // ParseParameterValue receives.
                dataTypeId = arrayOf;
                // The element type name is checked with IsListDataType. The result is passed as
                // ParseParameterValue's third argument.
                bool arrayType = DynamicConverterHelper.IsListDataType(valueTypeId);

                object expectationValue;
                if(jToken is JArray jArray)
                {
                    expectationValue = GetService<DynamicDataTypeConverter>().ParseParameterValue(dataTypeId, jArray, arrayType);
                }
                else
                {
                    // A payload that is not a JArray throws instead of leaving the property unset.
                    throw new Exception("Parameter Value is unexpected");
                }
                
                property.SetValue(result, expectationValue);
            }
        }
    }
}
