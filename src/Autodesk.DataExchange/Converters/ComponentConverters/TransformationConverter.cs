/*
 * Converts a transformation component between JSON and a Transformation that holds a 4x4 matrix as
 * a flat double array. The matrix sits under a nested path whose elements.insert list holds
 * index-value pairs. ToJObject writes one pair and Create reads the value of the first pair, so
 * the two round-trip.
 */
using System;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Math;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    internal class TransformationConverter : Converter
    {
        public TransformationConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }
        /// <summary>
        /// Creates a Transformation object from the Jobject reponse
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public Transformation Create(JObject component)
        {
            // The bracketed path segments are needed because these keys contain dots, colons and
            // angle brackets.
            var transformArray = (JArray)component.SelectToken("transformation.['autodesk.math:matrix44d-1.0.0'].matrixRepresentation.['array<Float64>'].elements.insert");
            // transformArray[0] is the first [index, values] pair and [1] is its value array, so
            // [[0, [1,0,0,0, ...]]] gives the element list; any further pairs are not read.
            var value1 = transformArray[0][1].ToObject<double[]>();

            var transformation = new Transformation()
            {
                MatrixRepresentation = new Matrix4d()
                {
                    Elements = value1
                }
            };
            return transformation;
        }

        /// <summary>
        /// Converts a Transformation object to Jobject
        /// </summary>
        /// <param name="transformation"></param>
        /// <returns></returns>
        public JObject ToJObject(Transformation transformation)
        {
            // Convert the transformation to a JObject
            var arr = new JArray();
            var arr2 = new JArray();
            // Index 0 in the pair matches the [0][1] access in Create.
            arr2.Add(0);
            arr2.Add(JArray.FromObject(transformation.MatrixRepresentation.Elements));
            arr.Add(arr2);

            JObject jObject = new JObject()
            {
                { "transformation", new JObject() { { "autodesk.math:matrix44d-1.0.0", new JObject() { { "matrixRepresentation", new JObject() { { "array<Float64>", new JObject() { { "elements", new JObject() { { "insert", arr } } } } } } } } } }  }
            };
            return jObject;
        }

    }
}
