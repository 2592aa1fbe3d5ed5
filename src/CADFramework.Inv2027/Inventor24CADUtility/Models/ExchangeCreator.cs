/*
 * Reads the active design view representation and model state names from an assembly or part
 * document and passes them, with the document, to
 * AttributeManager.CreateAssemblyLevelAttributeSet. A static counterpart removes the first
 * document attribute set that holds a FileUrn attribute matching a given value.
 */
using Inventor;
using Inventor24CADUtility.Interfaces;

namespace Inventor24CADUtility.Models
{
    public class ExchangeCreator
        : IExchangeCreator
    {
        public void CreateExchangeList(Document document, Application application)
        {
            // Both names stay null when the document is null or is neither an assembly nor a part,
            // and the attribute call below still runs with them.
            string designViewName = null;
            string lodName = null;

            try
            {
                if (document != null && document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    var oInvComp = ((AssemblyDocument)document).ComponentDefinition;
					
                    designViewName = oInvComp.RepresentationsManager.ActiveDesignViewRepresentation.Name;
                    lodName = oInvComp.ModelStates.ActiveModelState.Name;
                }
                else if (document != null && document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    var oInvComp = ((PartDocument)document).ComponentDefinition;
					
                    designViewName = oInvComp.RepresentationsManager.ActiveDesignViewRepresentation.Name;
                    lodName = oInvComp.ModelStates.ActiveModelState.Name;
                }

                var am = new AttributeManager();
                am.CreateAssemblyLevelAttributeSet(document, designViewName, lodName);
            }
            catch
            {
                throw;
            }
        }

        public static void DeleteAssemblyLevelAttributeSet(Document document, string fileURN)
        {
            var done = false;
            var docAttrSets = document.AttributeSets;
            // Inventor collections are 1-based, so the index runs from 1 to Count inclusive.
            for (var i = 1; i <= docAttrSets.Count; i++)
            {
                foreach (Inventor.Attribute atr in docAttrSets[i])
                {
                    if (atr.Name == "FileUrn" && atr.Value.ToString() == fileURN)
                    {
                        docAttrSets[i].Delete();
                        done = true;
                        // Only the first matching set is deleted. Both loops stop right after
                        // Delete instead of enumerating a collection that just changed.
                        break;
                    }
                }

                if (done)
                {
                    break;
                }
            }
        }
    }
}
