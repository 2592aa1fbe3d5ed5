using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Geometry
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='BimDexBinaryGeometry']/*" />
    internal class BimDexBinaryGeometry : BaseGeometry
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Geometry[@name='PropTypeId']/*" />
        public override string TypeId { get; } = "autodesk.design:geometry.bimDexBinary-1.0.0";

    }
}
