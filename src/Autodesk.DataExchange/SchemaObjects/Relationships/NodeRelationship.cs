using Autodesk.DataExchange.SchemaObjects.Assets;

namespace Autodesk.DataExchange.SchemaObjects.Relationships
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='NodeRelationship']/*" />
    internal class NodeRelationship
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertyRelationship']/*" />
        public BaseRelationship Relationship { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertyNode']/*" />
        public Node Node { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='NodeRelationshipDefaultConstructor']/*" />
        public NodeRelationship()
        {
        }
    }
}
