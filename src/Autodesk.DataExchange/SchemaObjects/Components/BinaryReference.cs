/*
 * Describes a reference that adds two unsigned positions, Start and End, to the fields it
 * inherits, and decides whether two such references match field by field.
 */
namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BinaryReference']/*" />
    internal class BinaryReference : ReferenceComponent
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyStart']/*" />
        public uint Start { get; set; }
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyEnd']/*" />
        public uint End { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='BinaryReferenceIsEquals']/*" />
        internal bool IsEquals(BinaryReference binaryReference)
        {
            // Id, Revision, Start and End are checked in that order, and the first mismatch
            // returns false. A null argument throws on this first member access instead of
            // returning false.
            if (this.Id != binaryReference.Id)
            {
                return false;
            }
            if (this.Revision != binaryReference.Revision)
            {
                return false;
            }
            if (this.Start != binaryReference.Start)
            {
                return false;
            }
            if (this.End != binaryReference.End)
            {
                return false;
            }
            // Reached only when all four compared fields match. Any other field of either object
            // has no effect on the result.
            return true;
        }
    }
}
