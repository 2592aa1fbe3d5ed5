/*
 * Deserializes JSON into concrete input descriptor classes by reading each object's "inputType"
 * property and choosing the matching class. ReadJson loads the object into a JObject and takes
 * itself out of the serializer's converter list. It then converts the object to the chosen type
 * with the same serializer and puts itself back afterwards. Any unknown type name raises a
 * JsonException. Writing is not supported: WriteJson throws.
 */
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    internal class InputDescriptorConverter : JsonConverter<IInputDescriptor>
    {
        public override IInputDescriptor ReadJson(
            JsonReader reader, 
            Type objectType, 
            IInputDescriptor? existingValue, 
            bool hasExistingValue, 
            JsonSerializer serializer)
        {
            var jsonObj = JObject.Load(reader);
            // Matching below is an ordinal, case-sensitive string switch, so "alert" falls to the
            // default case and throws even though "Alert" is accepted.
            var inputType = jsonObj["inputType"].Value<string>();

            // Prevent infinite recursion when calling ToObject.
            var removed = serializer.Converters.Remove(this); 

            try
            {
            switch (inputType)
            {
                case "Alert":
                    return jsonObj.ToObject<AlertDescriptor>(serializer);
                case "Checkbox":
                    return jsonObj.ToObject<CheckboxDescriptor>(serializer);
                case "DataMapping":
                    return jsonObj.ToObject<DataMappingDescriptor>(serializer);
                case "Form":
                    return jsonObj.ToObject<FormDescriptor>(serializer);
                case "ImageViewer":
                    return jsonObj.ToObject<ImageViewerDescriptor>(serializer);
                case "Selector":
                    return jsonObj.ToObject<SelectorDescriptor>(serializer);
                case "TextField":
                    return jsonObj.ToObject<TextFieldDescriptor>(serializer);
                case "Typography":
                    return jsonObj.ToObject<TypographyDescriptor>(serializer);
                default:
                    throw new JsonException($"Invalid input type: {inputType}");
            }
            }
            finally
            {
                // The converter is added back only if this call removed it, and the finally block
                // re-adds it even when conversion or the default case throws.
                if (removed)
                {
                    serializer.Converters.Add(this);
                }
            }
        }

        public override void WriteJson(
            JsonWriter writer, 
            IInputDescriptor? value, 
            JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
