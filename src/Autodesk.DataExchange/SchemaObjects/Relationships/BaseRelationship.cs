namespace Autodesk.DataExchange.SchemaObjects.Relationships
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='BaseRelationship']/*" />
    internal class BaseRelationship : Edge
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='BaseRelationshipDefaultConstructor']/*" />
        public BaseRelationship() : base()
        {
        }
    }
}
