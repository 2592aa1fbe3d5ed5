/*
 * Declares the contract for property converters: CanConvert picks a converter by property type,
 * ToJObject writes a property value into JSON, and ToObject reads it back.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Reflection;

namespace Autodesk.DataExchange.Converters.DynamicConverter
{
    internal interface IPropertyConverter
    {
        bool CanConvert(Type propertyType);
        void ToJObject(JObject result, PropertyInfo property, object obj, string rootTag = null, bool dontConsiderRootTag = false);
        void ToObject(object result, PropertyInfo property, JObject component, string rootTag, bool isNested = false, bool dontConsiderRootTag = false);
    }
}
