using Autodesk.GeometryPrimitives.Data;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='CoordinateSystemVector']/*" />
    internal class CoordinateSystemVector
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyUpVector']/*" />
        public Vector3d UpVector { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyFrontVector']/*" />
        public Vector3d FrontVector { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyNorthVector']/*" />
        public Vector3d NorthVector { get; set; }
    }
}
