using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.SchemaObjects.Relationships
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='ReferenceRelationship']/*" />
    internal class ReferenceRelationship : BaseRelationship
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertyOfModelStructure']/*" />
        public ModelStructure ModelStructure { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertySubAsset']/*" />
        public SubAsset SubAsset { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='PropertyType']/*" />
        public Components.Type Type { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Relationship[@name='ReferenceRelationshipDefaultConstructor']/*" />
        public ReferenceRelationship() : base()
        {
        }
    }
}
