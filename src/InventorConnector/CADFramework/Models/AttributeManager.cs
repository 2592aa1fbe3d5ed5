/*
 * Writes the exchange list held in memory into a document's attribute sets, one set per exchange.
 * Each set carries the exchange's identifiers, hub data, view, model state and visibility with the
 * file. CreateAssemblyLevelAttributeSet walks ExchangeStateManager.Instance.Exchanges in order.
 * For each exchange, UpdateExistingAttributeSet looks for a set whose FileUrn attribute matches
 * and hands it to UpdateAttributeSet; only when none matches does AddNewAttributeSet create a set
 * named exchange_N. CalculateNewExchangeCount picks the first N once per call, and
 * AddNewAttributeSet advances it through a ref parameter, so sets added in one call get
 * consecutive numbers. Every attribute value is stored as a string.
 */
using Inventor;
using InventorConnector.CADFramework.Interfaces;
using System;

namespace InventorConnector.CADFramework.Models
{
    /// <summary>
    /// Attribute-set collections and the attributes inside a set are addressed from 1 here, both in
    /// the loops and in the set index that the lookup returns.
    /// </summary>
    public class AttributeManager : IAttributeManager
    {
        public void CreateAssemblyLevelAttributeSet(Document document, string activeViewName, string activeModelState) //Attribute set at assembly level contains the FileVersionUrn, CollectionID and ExchangeID that will be required while export
        {
            try
            {
                // Computed once before the loop, and each added set bumps it. With a last set
                // named exchange_2 and two unmatched exchanges, the new sets become exchange_3 and
                // exchange_4.
                var newExchangeCount = CalculateNewExchangeCount(document);

                // The count is read once, so the loop covers the exchange list as it stood when
                // the call began.
                int exchangeCount = ExchangeStateManager.Instance.Exchanges.Count;
                for (int i = 0; i < exchangeCount; i++)
                {
                    ExchangeStoreItem exchange = ExchangeStateManager.Instance.Exchanges[i];

                    // Matching is by FileUrn. An exchange whose FileUrn is already stored is
                    // handled in that set, rewritten or left alone, instead of getting a second
                    // set.
                    if (!UpdateExistingAttributeSet(document, exchange, activeViewName, activeModelState))
                    {
                        AddNewAttributeSet(document, exchange, activeViewName, activeModelState, ref newExchangeCount);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Scans every set and every attribute in it for a FileUrn attribute whose value equals the
        /// exchange's FileUrn by exact, case-sensitive comparison. The first match is updated and
        /// ends the search with true; false tells the caller to add a new set. IndexOf recovers the
        /// exchange's position because UpdateAttributeSet takes an index into the store.
        /// </summary>
        public bool UpdateExistingAttributeSet(Document document, ExchangeStoreItem exchange, string activeViewName, string activeModelState) //Checks if the exchange exists in that document's attribute sets
        {
            AttributeSets attributeSets = document.AttributeSets;

            int numAttribSets = attributeSets.Count;
            for (int iSetNo = 1; iSetNo <= numAttribSets; iSetNo++)
            {
                foreach (Inventor.Attribute oAttrib in attributeSets[iSetNo])
                {
                    if (oAttrib.Name == Constants.fileURN && oAttrib.Value.ToString() == exchange.FileUrn) // AttributeSet with such fileUrn available
                    {
                        UpdateAttributeSet(document, iSetNo, ExchangeStateManager.Instance.Exchanges.IndexOf(exchange), activeViewName, activeModelState);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites the set at index iSetNo from the store entry at position exchangeId. This
        /// happens only when the stored FileVersionUrn differs, the stored visibility differs, or
        /// the set has no IsExchangeVisible attribute. A change in view name or model state alone
        /// does not trigger a rewrite.
        /// </summary>
        public void UpdateAttributeSet(Document document, int iSetNo, int exchangeId, string activeViewName, string activeModelState) // updates existing attribute set
        {
            ExchangeStoreItem exchange = ExchangeStateManager.Instance.Exchanges[exchangeId];

            AttributeSets attributeSets = document.AttributeSets;

            bool isVersionToUpdate = false;
            bool isExchangeVisibilityChanged = false;
            bool hasIsExchangeVisibleAttr = false;

            foreach (Inventor.Attribute oAttrib in attributeSets[iSetNo])
            {
                if (oAttrib.Name == Constants.fileVersionID &&
                    oAttrib.Value.ToString() != exchange.FileVersionUrn)
                {
                    isVersionToUpdate = true;
                }

                if (oAttrib.Name == Constants.isExchangeVisible)
                {
                    hasIsExchangeVisibleAttr = true;

                    // A missing or unparseable value counts as false. "True" or "true" gives true,
                    // while "yes" or null gives false, and that result is compared with the
                    // exchange's flag.
                    bool oldValue = bool.TryParse(oAttrib.Value?.ToString(), out var parsed) && parsed;

                    if (oldValue != exchange.IsExchangeVisible)
                        isExchangeVisibilityChanged = true;
                }
            }

            // Force update of exchanges that DO NOT have the property yet
            if (!hasIsExchangeVisibleAttr)
            {
                isExchangeVisibilityChanged = true;
            }

            if (isVersionToUpdate || isExchangeVisibilityChanged)
            {
                // Deletes from the last attribute down to 1 so that removing one does not shift
                // the indices of those still to be deleted. The whole set is then rebuilt from the
                // exchange.
                for (int iAttr = attributeSets[iSetNo].Count; iAttr >= 1; iAttr--)
                {
                    attributeSets[iSetNo][iAttr].Delete();
                }

                // Names and order mirror AddNewAttributeSet. View and model state come from the
                // arguments, not from the exchange.
                attributeSets[iSetNo].Add(Constants.collectionID, ValueTypeEnum.kStringType, exchange.CollectionID);
                attributeSets[iSetNo].Add(Constants.exchangeID, ValueTypeEnum.kStringType, exchange.ExchangeID);
                attributeSets[iSetNo].Add(Constants.IsExchangeFromRead, ValueTypeEnum.kStringType, exchange.IsExchangeFromRead.ToString());
                attributeSets[iSetNo].Add(Constants.fileVersionID, ValueTypeEnum.kStringType, exchange.FileVersionUrn);
                attributeSets[iSetNo].Add(Constants.projectURN, ValueTypeEnum.kStringType, exchange.ProjectUrn);
                attributeSets[iSetNo].Add(Constants.externalGUID, ValueTypeEnum.kStringType, exchange.ExternalGuid.ToString());
                attributeSets[iSetNo].Add(Constants.folderUrn, ValueTypeEnum.kStringType, exchange.FolderUrn);
                attributeSets[iSetNo].Add(Constants.fileURN, ValueTypeEnum.kStringType, exchange.FileUrn);
                attributeSets[iSetNo].Add(Constants.viewID, ValueTypeEnum.kStringType, activeViewName);
                attributeSets[iSetNo].Add(Constants.modelState, ValueTypeEnum.kStringType, activeModelState);
                attributeSets[iSetNo].Add(Constants.hubID, ValueTypeEnum.kStringType, exchange.HubId);
                attributeSets[iSetNo].Add(Constants.hubRegion, ValueTypeEnum.kStringType, exchange.HubRegion);
                attributeSets[iSetNo].Add(Constants.schemaNamespace, ValueTypeEnum.kStringType, exchange.SchemaNamespace);
                attributeSets[iSetNo].Add(Constants.modelOrientation, ValueTypeEnum.kStringType, exchange.ModelOrientation);
                attributeSets[iSetNo].Add(Constants.createdDateTime, ValueTypeEnum.kStringType, exchange.CreatedDateTime);
                attributeSets[iSetNo].Add(Constants.modifiedDateTime, ValueTypeEnum.kStringType, exchange.ModifiedDateTime);

                // Add new visibility
                attributeSets[iSetNo].Add(
                    Constants.isExchangeVisible,
                    ValueTypeEnum.kStringType,
                    exchange.IsExchangeVisible.ToString());
                // If the exchange has no import details now, an earlier ExchangeImportDetails
                // attribute stays deleted after the rewrite.
                if (exchange.ExchangeImportDetails != null)
                {
                    string jsonValue = Newtonsoft.Json.JsonConvert.SerializeObject(exchange.ExchangeImportDetails);
                    attributeSets[iSetNo].Add(Constants.exchangeImportDetails, ValueTypeEnum.kStringType, jsonValue);
                }
            }
        }

        /// <summary>
        /// Picks the number for the next exchange_N set by looking only at the last set. An empty
        /// collection gives 1. A last set named exchange_4 gives 5, the text after the final
        /// underscore plus one. A last set with another name gives the set count plus one, so 3
        /// sets give 4. Because the test uses Contains, any last name holding exchange_ takes the
        /// split path, and a final segment that is not an integer makes Convert.ToInt32 throw.
        /// </summary>
        public static int CalculateNewExchangeCount(Document document)
        {
            var newExchangeCount = 1;

            var attributeSets = document.AttributeSets;
            var attributeSetCount = attributeSets.Count;
            if (attributeSetCount == 0)
            {
                return newExchangeCount;
            }

            var attributeSetName = attributeSets[attributeSetCount].Name;
            if (attributeSetName.Contains("exchange_"))
            {
                string[] attributeSetNameParts = attributeSetName.Split('_');
                newExchangeCount = Convert.ToInt32(attributeSetNameParts[attributeSetNameParts.Length - 1]) + 1;
            }
            else
            {
                newExchangeCount = attributeSetCount + 1;
            }

            return newExchangeCount;
        }

        /// <summary>
        /// Creates the set named exchange_ plus the current count, finds it again by name to get
        /// its index, and fills it with the same attributes UpdateAttributeSet writes. Incrementing
        /// the ref count at the end stops the next set added in the same call from reusing the
        /// name.
        /// </summary>
        private void AddNewAttributeSet(Document document, ExchangeStoreItem exchange, string activeViewName
            , string activeModelState, ref int newExchangeCount) // adds a new attribute set for the new exchangeItem
        {
            AttributeSets attributeSets = document.AttributeSets;
            attributeSets.Add("exchange_" + newExchangeCount.ToString(), false);

            // The new set's position is found by a case-insensitive name search rather than
            // assumed.
            int iSetNum = GetAssemblyLevelAttributeSetIndex(document, "exchange_" + newExchangeCount.ToString());

            attributeSets[iSetNum].Add(Constants.collectionID, ValueTypeEnum.kStringType, exchange.CollectionID);
            attributeSets[iSetNum].Add(Constants.exchangeID, ValueTypeEnum.kStringType, exchange.ExchangeID);
            attributeSets[iSetNum].Add(Constants.IsExchangeFromRead, ValueTypeEnum.kStringType, exchange.IsExchangeFromRead.ToString());
            attributeSets[iSetNum].Add(Constants.fileVersionID, ValueTypeEnum.kStringType, exchange.FileVersionUrn);
            attributeSets[iSetNum].Add(Constants.projectURN, ValueTypeEnum.kStringType, exchange.ProjectUrn);
            attributeSets[iSetNum].Add(Constants.externalGUID, ValueTypeEnum.kStringType, exchange.ExternalGuid.ToString());
            attributeSets[iSetNum].Add(Constants.folderUrn, ValueTypeEnum.kStringType, exchange.FolderUrn);
            attributeSets[iSetNum].Add(Constants.fileURN, ValueTypeEnum.kStringType, exchange.FileUrn);
            attributeSets[iSetNum].Add(Constants.viewID, ValueTypeEnum.kStringType, activeViewName);
            attributeSets[iSetNum].Add(Constants.modelState, ValueTypeEnum.kStringType, activeModelState);
            attributeSets[iSetNum].Add(Constants.hubID, ValueTypeEnum.kStringType, exchange.HubId);
            attributeSets[iSetNum].Add(Constants.hubRegion, ValueTypeEnum.kStringType, exchange.HubRegion);
            attributeSets[iSetNum].Add(Constants.schemaNamespace, ValueTypeEnum.kStringType, exchange.SchemaNamespace);
            attributeSets[iSetNum].Add(Constants.modelOrientation, ValueTypeEnum.kStringType, exchange.ModelOrientation);
            attributeSets[iSetNum].Add(Constants.createdDateTime, ValueTypeEnum.kStringType, exchange.CreatedDateTime);
            attributeSets[iSetNum].Add(Constants.modifiedDateTime, ValueTypeEnum.kStringType, exchange.ModifiedDateTime);
            attributeSets[iSetNum].Add(Constants.isExchangeVisible, ValueTypeEnum.kStringType, exchange.IsExchangeVisible.ToString());

            // Add ExchangeImportDetails if present
            if (exchange.ExchangeImportDetails != null)
            {
                string jsonValue = Newtonsoft.Json.JsonConvert.SerializeObject(exchange.ExchangeImportDetails);
                attributeSets[iSetNum].Add(Constants.exchangeImportDetails, ValueTypeEnum.kStringType, jsonValue);
            }

            newExchangeCount = newExchangeCount + 1;
        }

        /// <summary>
        /// Returns the 1-based position of the first set whose name equals attributeName, comparing
        /// both names upper-cased. With no match the loop runs out and the result is the set count
        /// plus one. The method is virtual, so a subclass can change the lookup.
        /// </summary>
        public virtual int GetAssemblyLevelAttributeSetIndex(Document document, string attributeName)
        {
            int iSetNum = 1;
            foreach (Inventor.AttributeSet attr in document.AttributeSets)
            {
                if (attr.Name.ToUpper() == attributeName.ToUpper())
                {
                    break;
                }
                iSetNum = iSetNum + 1;
            }

            return iSetNum;
        }
    }
}
