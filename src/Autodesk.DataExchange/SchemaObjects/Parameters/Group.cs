/*
 * Group type that adds a TypeId and treats two groups as equal when their TypeIds match.
 */
using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Parameters
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='Group']/*" />
    internal class Group : BaseGroup
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyTypeId']/*" />
        public string TypeId { get; set; }

        #region Methods

        //<include file="DataExchangeClass.xml" path="DataExchange/SchemaObjects/Group[@name='IsEquals']/*" />
        internal bool IsEquals(Group otherGroup)
        {
            // Only TypeId is compared, with string value equality, so two null TypeIds count as
            // equal. A null otherGroup throws on this access.
            if (this.TypeId != otherGroup.TypeId)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
