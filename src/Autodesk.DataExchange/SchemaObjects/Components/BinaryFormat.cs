namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BinaryFormat']/*" />
    abstract class BinaryFormat
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='TypeIdBinaryFormat']/*" />
        public abstract string TypeId { get; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='NameBinaryFormat']/*" />
        public abstract string Name { get; }
    }
}
