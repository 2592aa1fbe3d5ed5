/*
 * Pairs a binary format descriptor with a geometry object and turns the pair into a JSON skeleton
 * keyed by their two type ids. Only the TypeId of each part is read, so no other data of either
 * object reaches the output.
 */
using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.SchemaObjects.Geometry
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='CustomGeometryClass']/*" />
    internal class CustomGeometry : BaseGeometry
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='TypeIdCustomGeometry']/*" />
        public override string TypeId { get; } = "autodesk.design:geometry.geometryData-1.0.0";

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='BinaryFormatProperty']/*" />
        public BinaryFormat binaryFormat { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='BinaryGeometryProperty']/*" />
        public BaseGeometry binaryGeometry { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='CustomGeometryConstructor']/*" />
        public CustomGeometry(BinaryFormat format, BaseGeometry geometry)
        {
            binaryFormat = format;
            binaryGeometry = geometry;
        }

        /// <summary>
        /// Builds {"geometry": {&lt;format TypeId&gt;: {"binaryFormat": {}}, &lt;geometry
        /// TypeId&gt;: {"geometry": {}}}} with both inner objects empty. For the BimDex pair the
        /// keys are "autodesk.data:binaryFormat.Bimdex-1.0.0" and
        /// "autodesk.design:geometry.bimDexBinary-1.0.0". Either part being null throws, and
        /// JObject.Add throws if both type ids are equal.
        /// </summary>
        public JObject ToJSON()
        {
            JObject Geometry = new JObject
            {
                { "geometry", new JObject{
                    {binaryFormat.TypeId, new JObject { {"binaryFormat", new JObject() } } },
                    {binaryGeometry.TypeId, new JObject { {"geometry", new JObject() } } }
                }
                }
            };
            return Geometry;
        }
    }
}
