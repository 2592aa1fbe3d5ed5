using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='Component']/*" />
    internal class Component : BaseComponent
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertySourceId']/*" />
        public string SourceId { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyName']/*" />
        public string Name { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyRevision']/*" />
        public string Revision { get; set; }
    }
}
