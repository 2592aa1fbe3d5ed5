namespace Autodesk.DataExchange.SchemaObjects.Relationships
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='ContainmentRelationship']/*" />
    internal class ContainmentRelationship : BaseRelationship
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='ContainmentRelationshipDefaultConstructor']/*" />
        public ContainmentRelationship() : base()
        {
        }
    }
}
