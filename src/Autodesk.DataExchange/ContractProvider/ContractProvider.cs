/*
 * Supplies a provider identifier and an empty contract object, and gives providers value equality.
 * The constructor fills four fields, giving each instance a fresh random view GUID. Equals and
 * GetHashCode both use all four fields, so separately constructed instances differ unless internal
 * code sets matching values.
 */
using System;
using Autodesk.DataExchange.Core.Interface;
using System.Dynamic;

namespace Autodesk.DataExchange.ContractProvider
{
    public class ContractProvider : IContractProvider
    {
        internal string viewableId;
        internal string viewName;
        internal string viewGuid;
        internal string id;

        public ContractProvider()
        {
            viewableId = "DEFAULT";
            viewName = "DEFAULT";
            // A new GUID per instance is what keeps two default-constructed providers unequal.
            viewGuid = Guid.NewGuid().ToString();
            id = "autodesk.data:exchange.contract.3dView-1.0.0";
        }

        /// <summary>
        /// Get the Id of the provider.
        /// </summary>
        /// <returns>Returns the id</returns>
        public string GetId()
        {
            return id;
        }

        /// <summary>
        /// Get the contract object which has information about the provider's outcomes and inputs.
        /// </summary>
        /// <returns>Returns the contract object</returns>
        public object GetObject()
        {
            dynamic contract = new ExpandoObject();

            // The result's only member, "contract", is itself an empty dynamic object.
            contract.contract = new ExpandoObject();

            return contract;
        }

        public override bool Equals(object? obj)
        {
            var otherContractProvider = obj as ContractProvider;

            // Null or any object that is not a ContractProvider fails the cast and yields false;
            // subclass instances pass it.
            if (otherContractProvider == null)
                return false;

            return this.viewName == otherContractProvider.viewName &&
                this.viewGuid == otherContractProvider.viewGuid &&
                this.viewableId == otherContractProvider.viewableId &&
                this.id == otherContractProvider.id;
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields Equals compares, so equal providers always hash alike.
            return (this.viewName, this.viewGuid, this.viewableId, this.id).GetHashCode();
        }
    }
}
