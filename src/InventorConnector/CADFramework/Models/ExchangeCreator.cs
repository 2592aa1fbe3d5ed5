/*
 * Reads the active design view and model state names from an assembly or part document and passes
 * them to AttributeManager to create an assembly-level attribute set. A static helper removes such
 * a set again by matching its FileUrn attribute. The two methods share no state: creation works
 * only from the passed document, and deletion scans that document's AttributeSets collection.
 */
using Autodesk.DataExchange.Core.Interface;
using Inventor;
using Microsoft.Win32;
using InventorConnector.CADFramework.Interfaces;
using Newtonsoft.Json;
using Attribute = Inventor.Attribute;
using InventorConnector.Enum;

namespace InventorConnector.CADFramework.Models
{
    public class ExchangeCreator : IExchangeCreator
    {
        /// <summary>
        /// Used to create list of Exchanges
        /// </summary>
        public void CreateExchangeList(Document document, Application application)
        {
            // Both names stay null when the document is null or is neither an assembly nor a part,
            // and are still passed on in that case.
            string viewName = null;
            string modelStateName = null;
            try
            {
                if (document is not null)
                {
                    if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        AssemblyDocument asmDoc = (document as AssemblyDocument);
                        AssemblyComponentDefinition compDef = asmDoc.ComponentDefinition;
                        viewName = compDef.RepresentationsManager.ActiveDesignViewRepresentation.Name;
                        modelStateName = compDef.ModelStates.ActiveModelState.Name;
                    }
                    else if (document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        PartDocument parDoc = (document as PartDocument);
                        PartComponentDefinition compDef = parDoc.ComponentDefinition;
                        viewName = compDef.RepresentationsManager.ActiveDesignViewRepresentation.Name;
                        modelStateName = compDef.ModelStates.ActiveModelState.Name;
                    }
                }
                var attributeManager = new AttributeManager();
                // The attribute set is created even when no names were found, so AttributeManager
                // receives the null names.
                attributeManager.CreateAssemblyLevelAttributeSet(document, viewName, modelStateName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes at most one attribute set: the first one whose FileUrn attribute text equals
        /// fileURN exactly. If none matches, the document is left unchanged.
        /// </summary>
        public static void DeleteAssemblyLevelAttributeSet(Document document, string fileURN)
        {
            Boolean deletedASAttr = false;
            AttributeSets attSets = document.AttributeSets;
            int attSetsCount = attSets.Count;

            // Inventor collections are 1-based, so the index runs from 1 to Count inclusive. Count
            // is read once, before any delete happens.
            for (var index = 1; index <= attSetsCount; index++)
            {
                // Only the attribute named "FileUrn" is checked. Other attributes in the set are
                // skipped.
                foreach (Attribute att in attSets[index])
                {
                    if (att.Name == "FileUrn" && att.Value.ToString() == fileURN)
                    {
                        // After the delete, both loops stop at once, so the removed set and the
                        // shifted indices are never touched again.
                        attSets[index].Delete();
                        deletedASAttr = true;
                        break;
                    }
                }
                if (deletedASAttr)
                    break;
            }
        }
    }
}
