/*
 * Turns parsed schema models into a schema sync request, one PropertySetSchema per schema with its
 * type id, inherits value and converted constants and properties. Constants keep their typed value
 * by copying each top-level JSON property into the TypedValue additional properties. Plain
 * properties carry only id, stringified value and type id. A null constants or properties array
 * leaves that member unset instead of empty.
 */
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Schemas.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Converters
{
    internal class SchemaConverter : Converter
    {
        public SchemaConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public SyncSchemaRequest SchemaListToSyncRequest(List<Schemas.Models.Schema> schemaList)
        {
            var syncRequest = new SyncSchemaRequest()
            {
                Insert = new List<PropertySetSchema>()
            };

            
            // A null schemaList throws when the foreach starts to enumerate it.
            foreach (Schemas.Models.Schema schema in schemaList)
            {
                PropertySetSchema propertySetSchema = new()
                {
                    Typeid= schema.typeid,
                };

                if (schema.constants != null)
                    propertySetSchema.Constants= GetSchemaProperties(schema.constants);


                propertySetSchema.Inherits = schema.inherits;

                if(schema.properties!=null)
                    propertySetSchema.Properties = GetSchemaProperties(schema.properties);

                syncRequest.Insert.Add(propertySetSchema);

            }

            return syncRequest;
        }

        private ICollection<SchemaProperty> GetSchemaProperties(Schemas.Models.Constant[] constants)
        {
            ICollection<SchemaProperty> properties = new List<SchemaProperty>();
            foreach (Schemas.Models.Constant constant in constants)
            {
                SchemaProperty property = new()
                {
                    Id=  constant.id,
                };

                if (constant.value != null)
                    property.Value = constant.value.ToString();
                
                if (constant.typedValue != null)
                {
                    property.TypedValue = new();
                    // typedValue must be a JSON container whose direct children are JProperty
                    // entries, or the casts throw InvalidCastException. For example,
                    // {"a":1,"b":"x"} yields two entries, a and b, whose values stay JToken
                    // objects, and nested objects are not flattened.
                    JContainer json = (JContainer)constant.typedValue;
                    foreach (JToken child in json)
                    {
                        JProperty jProp = (JProperty)child;
                        property.TypedValue.AdditionalProperties.Add(jProp.Name, jProp.Value);
                    }
                }
                property.Typeid = constant.typeid;
                properties.Add(property);
            }
            return properties;
        }

        /// <summary>
        /// Properties have no typed value; a null value stays null through the ?. operator instead
        /// of becoming a string.
        /// </summary>
        private ICollection<SchemaProperty> GetSchemaProperties(Schemas.Models.Property1[] properties)
        {
            ICollection<SchemaProperty> propList = new List<SchemaProperty>();
            foreach(Schemas.Models.Property1 prop in properties)
            {
                SchemaProperty property = new()
                {
                    Id= prop.id,
                    Value= prop.value?.ToString(),
                    Typeid= prop.typeid
                };

                propList.Add(property);
            }
            return propList;
        }

    }
}
