namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BimDexBinaryFormat']/*" />
    internal class BimDexBinaryFormat : BinaryFormat
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BimDexBinaryFormatTypeId']/*" />
        public override string TypeId { get; } = "autodesk.data:binaryFormat.Bimdex-1.0.0";
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BimDexBinaryFormatName']/*" />
        public override string Name { get; } = "BimdexGeometry";
    }
}
