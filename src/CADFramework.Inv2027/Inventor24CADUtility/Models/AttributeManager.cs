/*
 * Copies each exchange in the shared ExchangeAttribute.Exchanges list into the Inventor document's
 * attribute sets, one set per exchange, so each exchange's identifiers, hub details, active view
 * and model state are saved with the model. CreateAssemblyLevelAttributeSet drives the work. It
 * first works out the next free number for a set named exchange_N. Then, for each stored exchange,
 * it looks for an existing set whose FileUrn attribute matches. A matching set is rewritten by
 * UpdateAttributeSet only when the file version or visibility flag differs; with no match,
 * AddNewAttributeSet creates exchange_N and advances N. Attribute sets are indexed from 1, and
 * every value is stored as a string.
 */
using Inventor24CADUtility.Interfaces;
using Inventor;
using Inventor24CADUtility.Extensions;
using System;
using Newtonsoft.Json;
using Attribute = Inventor.Attribute;

namespace Inventor24CADUtility.Models
{
    public class AttributeManager : IAttributeManager
    {
        /// <summary>
        /// Creates and Updates the attribute sets for each exchange read to Inventor Model
        /// </summary>
        /// <param name="document"></param>
        /// <param name="activeViewName"></param>
        /// <param name="activeModelState"></param>
        /// <exception cref="Exception"></exception>
        public void CreateAssemblyLevelAttributeSet(Document document, string activeViewName, string activeModelState)
        {
            try
            {
                // The number is worked out once before the loop and passed by ref, so several new
                // exchanges in one call get consecutive suffixes. For example, if the last set is
                // exchange_3, the new sets become exchange_4, then exchange_5.
                int newExchangeCount = CalculateNewExchangeCount(document);
                //Add attributes for new exchanges created on the model
                for (int index = 0, n = ExchangeAttribute.Exchanges.Count; index < n; index++)
                {
                    ExchangeStoreItem exchange = ExchangeAttribute.Exchanges[index];
                    // An exchange counts as already stored when some attribute set holds a FileUrn
                    // equal to its own. Only when no set matches is a new set appended.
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
        /// Updates the exchange attributes if exists
        /// </summary>
        /// <param name="document"></param>
        /// <param name="exchange"></param>
        public bool UpdateExistingAttributeSet(Document document, ExchangeStoreItem exchange, string activeViewName, string activeModelState)
        {
            // Update the attribute set if exists
            AttributeSets attributeSets = document.AttributeSets;
            // The document's attribute set collection is indexed from 1, so index runs from 1 to
            // Count inclusive.
            for (int index = 1, n = attributeSets.Count; index <= n; index++)
            {
                foreach (Attribute attribute in attributeSets[index])
                {
                    // Matching uses FileUrn alone, as an exact ordinal string comparison. The
                    // first matching set wins, and any later set with the same FileUrn is left as
                    // it is.
                    if (attribute.Name == Constants.fileURN && attribute.Value.ToString() == exchange.FileUrn)
                    {
                        // IndexOf turns the exchange back into its position in the shared list,
                        // because UpdateAttributeSet takes a position rather than the item.
                        UpdateAttributeSet(document, index, ExchangeAttribute.Exchanges.IndexOf(exchange), activeViewName, activeModelState);
                        return true;
                    }
                }
            }
            // False tells CreateAssemblyLevelAttributeSet that no set mentions this FileUrn, so it
            // must add a new one.
            return false;
        }
        
        /// <summary>
        /// Updates the attribute set if there is a change in exchange data
        /// </summary>
        /// <param name="document"></param>
        /// <param name="iSetNo"></param>
        /// <param name="exchangeId"></param>
        public void UpdateAttributeSet(Document document, int iSetNo, int exchangeId, string activeViewName, string activeModelState)
        {
            // exchangeId is a position in ExchangeAttribute.Exchanges, not the exchange's
            // ExchangeID value.
            ExchangeStoreItem exchange = ExchangeAttribute.Exchanges[exchangeId];
            AttributeSets atrSets = document.AttributeSets;
            bool changedRevision = false;
            bool changedAttribute = false;
            bool isExchangeVisibleExists = false;
            // This pass only decides whether the set needs rewriting; nothing is changed until
            // every attribute has been checked.
            foreach (Attribute atr in atrSets[iSetNo])
            {
                // Only a FileVersionUrn difference counts as a new revision. Other stored fields
                // such as hub, view or model state are not compared, so a change to them alone is
                // not written back.
                if (atr.Name == Constants.fileVersionID && atr.Value.ToString() != exchange.FileVersionUrn)
                {
                    changedRevision = true;
                }
                if (atr.Name == Constants.isExchangeVisible)
                {
                    isExchangeVisibleExists = true;
                    bool isVisible = false;
                    // A stored value that does not parse as a bool is read as true. So an empty
                    // value compared with an exchange whose IsExchangeVisible is false marks the
                    // set as changed; compared with true, it does not.
                    if ((bool.TryParse(atr.Value?.ToString(), out isVisible) ? isVisible : true) != exchange.IsExchangeVisible)
                    {
                        changedAttribute = true;
                    }
                }
            }
            //We need to set flag to true if IsExchangeVisible attribute is absent in the attribute set.
            if (!isExchangeVisibleExists) changedAttribute = true;

            // A rewrite replaces the whole set rather than patching single attributes, so the
            // stored keys always match the current exchange.
            if (changedRevision || changedAttribute)
            {
                // Attributes are deleted from the last index down to 1, so removing one does not
                // shift the indexes of those still to be deleted.
                for (int atrIndex = atrSets[iSetNo].Count; atrIndex >= 1; atrIndex--)
                {
                    atrSets[iSetNo][atrIndex].Delete();
                }
                //Edit the attribute set
                atrSets[iSetNo].Add(Constants.collectionID, ValueTypeEnum.kStringType, exchange.CollectionID);
                // The set is rebuilt with the same keys, in the same order, that
                // AddNewAttributeSet writes. The active view and model state passed in replace the
                // ones stored before.
                atrSets[iSetNo].Add(Constants.exchangeID, ValueTypeEnum.kStringType, exchange.ExchangeID);
                atrSets[iSetNo].Add(Constants.IsExchangeFromRead, ValueTypeEnum.kStringType, exchange.IsExchangeFromRead.ToString());
                atrSets[iSetNo].Add(Constants.fileVersionID, ValueTypeEnum.kStringType, exchange.FileVersionUrn);
                atrSets[iSetNo].Add(Constants.projectURN, ValueTypeEnum.kStringType, exchange.ProjectUrn);
                atrSets[iSetNo].Add(Constants.externalGUID, ValueTypeEnum.kStringType, exchange.ExternalGuid.ToString());
                atrSets[iSetNo].Add(Constants.folderUrn, ValueTypeEnum.kStringType, exchange.FolderUrn);
                atrSets[iSetNo].Add(Constants.fileURN, ValueTypeEnum.kStringType, exchange.FileUrn);
                atrSets[iSetNo].Add(Constants.viewID, ValueTypeEnum.kStringType, activeViewName);
                atrSets[iSetNo].Add(Constants.modelState, ValueTypeEnum.kStringType, activeModelState);
                atrSets[iSetNo].Add(Constants.hubID, ValueTypeEnum.kStringType, exchange.HubId);
                atrSets[iSetNo].Add(Constants.hubRegion, ValueTypeEnum.kStringType, exchange.HubRegion);
                atrSets[iSetNo].Add(Constants.schemaNamespace, ValueTypeEnum.kStringType, exchange.SchemaNamespace);
                atrSets[iSetNo].Add(Constants.modelOrientation, ValueTypeEnum.kStringType, exchange.ModelOrientation);
                atrSets[iSetNo].Add(Constants.createdDateTime, ValueTypeEnum.kStringType, exchange.CreatedDateTime);
                atrSets[iSetNo].Add(Constants.modifiedDateTime, ValueTypeEnum.kStringType, exchange.ModifiedDateTime);
                atrSets[iSetNo].Add(Constants.isExchangeVisible, ValueTypeEnum.kStringType, exchange.IsExchangeVisible.ToString());
                // ExchangeImportDetails is stored as a JSON string, and only when present. Because
                // the set was just cleared, an exchange without details leaves no such attribute
                // behind.
                if (exchange.ExchangeImportDetails != null)
                {
                    string serializedObject = JsonConvert.SerializeObject(exchange.ExchangeImportDetails);
                    atrSets[iSetNo].Add(Constants.exchangeImportDetails, ValueTypeEnum.kStringType, serializedObject);
                }
            }
        }

        /// <summary>
        /// Calculates the no. of new Exchanges added in IPT
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static int CalculateNewExchangeCount(Document document)
        {
            // Works out the numeric suffix for the next exchange_N set from the document's current
            // attribute sets.
            AttributeSets attributeSets = document.AttributeSets;
            int attributeSetCount = attributeSets.Count;
            if (attributeSetCount == 0)
            {
                // A document with no attribute sets starts numbering at exchange_1.
                return 1;
            }
            // Only the last attribute set is inspected. If its name does not contain exchange_ (a
            // case-sensitive check), the number falls back to the set count plus one; for example,
            // three unrelated sets give 4.
            string name = attributeSets[attributeSetCount].Name;
            //If exchange exists
            if (name.Contains("exchange_"))
            {
                // The text after the last underscore, plus one, is returned; for example,
                // exchange_7 gives 8. A tail that is not an integer makes Convert.ToInt32 throw a
                // FormatException.
                string[] strArrInfo = name.Split('_');
                return Convert.ToInt32(strArrInfo[strArrInfo.Length - 1]) + 1;
            }
            //If exchange doesn't exists, but attribute exists
            return attributeSetCount + 1;
        }

        /// <summary>
        /// Adds a new attribute set if not exists
        /// </summary>
        /// <param name="document"></param>
        /// <param name="exchange"></param>
        /// <param name="newExchangeCount"></param>
        private void AddNewAttributeSet(Document document, ExchangeStoreItem exchange, string activeViewName, string activeModelState, ref int newExchangeCount)
        {
            AttributeSets atrSets = document.AttributeSets;
            // The set is created first and then found again by name, because the attribute writes
            // below address it by its 1-based index.
            atrSets.Add(("exchange_" + (newExchangeCount)), false);
            // The lookup compares names case-insensitively, so it finds the set just added even if
            // another set differs only in case and comes earlier.
            int iSetNo = GetAssemblyLevelAttributeSetIndex(document, ("exchange_" + (newExchangeCount)));
            atrSets[iSetNo].Add(Constants.collectionID, ValueTypeEnum.kStringType, exchange.CollectionID);
            atrSets[iSetNo].Add(Constants.exchangeID, ValueTypeEnum.kStringType, exchange.ExchangeID);
            atrSets[iSetNo].Add(Constants.IsExchangeFromRead, ValueTypeEnum.kStringType, exchange.IsExchangeFromRead.ToString());
            atrSets[iSetNo].Add(Constants.fileVersionID, ValueTypeEnum.kStringType, exchange.FileVersionUrn);
            atrSets[iSetNo].Add(Constants.projectURN, ValueTypeEnum.kStringType, exchange.ProjectUrn);
            atrSets[iSetNo].Add(Constants.externalGUID, ValueTypeEnum.kStringType, exchange.ExternalGuid.ToString());
            atrSets[iSetNo].Add(Constants.folderUrn, ValueTypeEnum.kStringType, exchange.FolderUrn);
            atrSets[iSetNo].Add(Constants.fileURN, ValueTypeEnum.kStringType, exchange.FileUrn);
            atrSets[iSetNo].Add(Constants.viewID, ValueTypeEnum.kStringType, activeViewName);
            atrSets[iSetNo].Add(Constants.modelState, ValueTypeEnum.kStringType, activeModelState);
            atrSets[iSetNo].Add(Constants.hubID, ValueTypeEnum.kStringType, exchange.HubId);
            atrSets[iSetNo].Add(Constants.hubRegion, ValueTypeEnum.kStringType, exchange.HubRegion);
            atrSets[iSetNo].Add(Constants.schemaNamespace, ValueTypeEnum.kStringType, exchange.SchemaNamespace);
            atrSets[iSetNo].Add(Constants.modelOrientation, ValueTypeEnum.kStringType, exchange.ModelOrientation);
            atrSets[iSetNo].Add(Constants.createdDateTime, ValueTypeEnum.kStringType, exchange.CreatedDateTime);
            atrSets[iSetNo].Add(Constants.modifiedDateTime, ValueTypeEnum.kStringType, exchange.ModifiedDateTime);
            atrSets[iSetNo].Add(Constants.isExchangeVisible, ValueTypeEnum.kStringType, exchange.IsExchangeVisible.ToString());
            if (exchange.ExchangeImportDetails != null)
            {
                string serializedObject = JsonConvert.SerializeObject(exchange.ExchangeImportDetails);
                atrSets[iSetNo].Add(Constants.exchangeImportDetails, ValueTypeEnum.kStringType, serializedObject);
            }

            // Advancing the caller's counter through ref stops the next new set in the same run
            // from reusing this name.
            newExchangeCount++;
        }

        /// <summary>
        /// Gets the index of key attribute set if exists else returns the new index for new attribute set
        /// </summary>
        /// <param name="document"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public virtual int GetAssemblyLevelAttributeSetIndex(Document document, string attributeName)
        {
            // Counts sets until a name matches, ignoring case via ToUpper. With no match, the loop
            // runs past every set and returns Count + 1, the index a newly appended set would
            // take.
            int i = 1;
            foreach (AttributeSet item in document.AttributeSets)
            {
                if (item.Name.ToUpper() == attributeName.ToUpper())
                {
                    break;
                }
                i++;
            }
            return i;
        }
    }
}
