using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='Contract']/*" />
    internal class Contract : BaseComponent
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Components[@name='PropertyContractType']/*" />
        internal ContractType ContractType { get; set; }
    }
}
