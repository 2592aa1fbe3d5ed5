namespace Autodesk.CalvoRia
{
    using System;
    using System.Reflection;

    public partial class JsonValue
    {
        /// <summary>
        /// Unwraps JsonValue nodes into the plain values, lists and dictionaries they hold, so that they can be serialized.
        /// </summary>
        private static object GetNativeObject(object obj, bool bRecursive)
        {
            // A JsonValue may wrap another JsonValue, so all layers are peeled off first.
            while (ObjectIsJsonValue(obj))
                obj = ((JsonValue)obj).mObject;
            if (!bRecursive || !ObjectNeedsConversion(obj))
                return obj;

            Type type = obj.GetType();
            // Arrays use their element type, lists their one type argument and dictionaries their
            // value type. That type becomes T for ConvertFromGenericCollection, which is invoked
            // by reflection because T is known only at run time.
            Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[IsList(obj) ? 0 : 1];
            return typeof(JsonValue).GetMethod(nameof(ConvertFromGenericCollection), BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(itemType).Invoke(null, new object[] { obj, bRecursive });
        }
    }
}
