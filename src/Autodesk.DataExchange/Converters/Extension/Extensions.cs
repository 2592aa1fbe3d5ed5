/*
 * Extension helpers for the JSON array wire form and for null/empty checks. An array is wrapped as
 * {"insert": [[0, array]]} under a property name, and that wrapper sits under a key built by
 * DynamicConverterHelper.ArrayType(typeid). ToArrayObject and ToHFDMArray build this form;
 * FromArrayObject and FromHFDMArray read it back.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.DataExchange.Converters.Extension
{
    internal static class Extensions
    {
        // Adds the TypeId to the JObject when requested.
        public static JObject ConditionallyType(this JObject jsonObj, string typeid, bool includeTypeId)
        {
            if (includeTypeId)
            {
                jsonObj[DynamicConverterHelper.TypeIdKey] = typeid;
            }
            return jsonObj;
        }

        public static JArray FromArrayObject(this JToken jsonToken, string propertyName, string typeid)
        {
            // Inverse of ToArrayObject: it indexes the ArrayType key, then the property name, and
            // returns the inserted array.
            return jsonToken[DynamicConverterHelper.ArrayType(typeid)].FromHFDMArray(propertyName);
        }

        public static JObject ToArrayObject(this JArray jsonArray, string propertyName, string typeid)
        {
            var arrayJObject = new JObject();
            // This produces {ArrayType(typeid): {propertyName: {"insert": [[0, array]]}}}.
            arrayJObject[DynamicConverterHelper.ArrayType(typeid)] = jsonArray.ToHFDMArray(propertyName);
            return arrayJObject;
        }

        public static JObject ToHFDMArray(this JArray jsonArray, string propertyName)
        {
            var restObject = new JObject();
            restObject[propertyName] = jsonArray.ToHFDMArray();

            return restObject;
        }
        
        /// <summary>
        /// For example, [1,2] becomes {"insert":[[0,[1,2]]]}: a single insert at index 0 that
        /// carries the whole array.
        /// </summary>
        public static JObject ToHFDMArray(this JArray jsonArray)
        {
            // REST Protocol : { \"insert\": [[0, <JArray>]] }
            var result = new JObject();

            var data = new JArray();
            data.Add(0);
            data.Add(jsonArray);

            result["insert"] = new JArray { data };

            return result;
        }

        public static JArray FromHFDMArray(this JToken jsonToken, string propertyName)
        {
            // Only the first insert entry's array is returned. For the example above this yields
            // [1,2]. Each cast throws InvalidCastException if the token at that step has another
            // shape.
            return (JArray)((JArray)jsonToken[propertyName]["insert"])[0][1];
        }

        public static bool IsNullOrEmpty(this JToken token)
        {
            // The null check comes first so the later checks never run on null. The method is true
            // for {} and [], for tokens whose text is empty, and for JSON null tokens.
            return (token == null) ||
                   (token is JContainer && !token.HasValues) ||
                   (token.ToString() == string.Empty) ||
                   (token.Type == JTokenType.Null);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            // Any() stops after the first element, so long sequences are not fully enumerated.
            return (enumerable == null) || !enumerable.Any();
        }
    }
}
