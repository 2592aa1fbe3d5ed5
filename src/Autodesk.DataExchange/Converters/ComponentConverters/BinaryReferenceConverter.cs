/*
 * Maps a binary reference component between its object form and a JSON shape nested as
 * binary_reference, with a String section holding id and revision and a Uint32 section holding
 * start and end. Create reads that shape and ToJObject writes it, so the two must change together.
 */
using System;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    internal class BinaryReferenceConverter : Converter
    {
        public BinaryReferenceConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public BinaryReference Create(JObject component)
        {
            // Create does no presence checks: the component must hold binary_reference with both
            // sections and all four fields, or a lookup fails with an exception instead of giving
            // a default.
            var jBinaryReference = component.SelectToken("binary_reference");
            return new BinaryReference()
            {
                Id = jBinaryReference["String"]
                    .SelectToken("id").Value<string>(),

                Revision = jBinaryReference["String"]
                    .SelectToken("revision").Value<string>(),

                Start = jBinaryReference["Uint32"]
                    .SelectToken("start").Value<uint>(),

                End = jBinaryReference["Uint32"]
                    .SelectToken("end").Value<uint>(),
            };
        }

        public JObject ToJObject(BinaryReference component)
        {
            // Null Id or Revision are written as empty strings, so a reference with a null Id
            // reads back through Create with an empty Id, not null.
            return new JObject()
            {
                {
                    "binary_reference", new JObject()
                    {
                        {
                            "String", new JObject()
                                {
                                    { "id", component.Id ?? string.Empty },
                                    { "revision", component.Revision ?? string.Empty }
                                }
                        },
                        {
                            "Uint32", new JObject()
                                {
                                    { "start", component.Start},
                                    { "end", component.End}
                                }
                        }
                    }
                }
            };
        }
    }
}
