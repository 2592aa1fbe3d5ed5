/*
 * Sets a Contract's type from which contract component keys a space response inserts, checking a
 * fixed list of four schema keys.
 */
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    internal class ContractConverter
    {
        /// <summary>
        /// For Contract Response a TaskID is returned This needs to be converted to Contract Object.
        /// </summary>
        /// <param name="spaceResponse">Json to be Parsed to Create Contract</param>
        internal static Contract Create(SpaceResponse spaceResponse)
        {
            var contract = new Contract();
            // A null at any of Components, Data or Insert leaves components null, and the Contract
            // is then returned with its type untouched.
            var components = spaceResponse.Components?.Data?.Insert;
            if (components == null)
            {
                return contract;
            }
            // When none of the four keys is present, ContractType keeps whatever value the
            // Contract is constructed with.
            if (components.ContainsKey("autodesk.data:exchange.contract.3dView-1.0.0") ||
                components.ContainsKey("autodesk.data:exchange.contract.aecReference-1.0.0") ||
                components.ContainsKey("autodesk.data:exchange.contract.ifc-1.0.0") ||
                components.ContainsKey("autodesk.fdx:contract.revitViewGeometry-1.0.0"))
            {
                // Keys are tested in a fixed order, so a response carrying several contract keys
                // gets the first match: 3dView wins over aecReference, aecReference over ifc, and
                // ifc over revitViewGeometry.
                if (components.ContainsKey("autodesk.data:exchange.contract.3dView-1.0.0"))
                {
                    contract.ContractType = ContractType.ThreeDView;
                }
                else if (components.ContainsKey("autodesk.data:exchange.contract.aecReference-1.0.0"))
                {
                    contract.ContractType = ContractType.AECReference;
                }
                else if (components.ContainsKey("autodesk.data:exchange.contract.ifc-1.0.0"))
                {
                    contract.ContractType = ContractType.IFC;
                }
                else if (components.ContainsKey("autodesk.fdx:contract.revitViewGeometry-1.0.0"))
                {
                    contract.ContractType = ContractType.RevitViewGeometry;
                }
                else
                {
                    contract.ContractType = ContractType.Unknown;
                }
            }

            return contract;
        }
    }
}
