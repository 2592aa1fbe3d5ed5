/*
 * Wraps Inventor API calls used when working with data exchanges. It reads a document's active
 * design view and model state, deletes an imported component or an exchange sketch, creates or
 * updates a data-exchange import in an assembly, and references a file into a part. DeleteSketch
 * and GetInventorDataUpdatesAssembly also remove the matching entry from the shared
 * ExchangeAttribute.Exchanges collection. GetModelStateAndView and GetInventorDataUpdatesAssembly
 * swallow exceptions and return what they had so far; the other methods rethrow.
 */
using System;
using Inventor;
using System.Linq;
using Inventor24CADUtility.Interfaces;
using Inventor24CADUtility.Models;

namespace Inventor24CADUtility.Modules
{
    public class InventorApiService : IInventorApiService
    {

        /// <summary>
        /// Returns the active design view and sets modelState through ?., so modelState is null
        /// when ModelStates is null. A null document or another document type gives null for both.
        /// On an exception, whatever was already assigned is returned; the design view is set
        /// before the model state.
        /// </summary>
        public Inventor.DesignViewRepresentation GetModelStateAndView(Document document, out Inventor.ModelState modelState)
        {
            modelState = null;
            Inventor.DesignViewRepresentation inventorDesignView = null;
            try
            {
                if (document != null)
                {
                    if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        var compDef = (document as Inventor.AssemblyDocument).ComponentDefinition;

                        inventorDesignView = compDef.RepresentationsManager.ActiveDesignViewRepresentation;
                        modelState = compDef.ModelStates?.ActiveModelState;
                    }
                    else if (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                    {
                        var compDef = (document as Inventor.PartDocument).ComponentDefinition;

                        inventorDesignView = compDef.RepresentationsManager.ActiveDesignViewRepresentation;
                        modelState = compDef.ModelStates?.ActiveModelState;
                    }
                }
            }
            catch
            {
                return inventorDesignView;
            }
            return inventorDesignView;
        }

        /// <summary>
        /// Selects the component's node in the part's "PmDefault" browser pane and then runs the
        /// delete command. The order matters because the command acts on the current selection.
        /// </summary>
        public static void GetBrowserNode(Inventor.PartDocument partDocument, Inventor.ImportedGenericComponent importedGenericComponent, Application InventorApp)
        {
            try
            {
                partDocument.BrowserPanes["PmDefault"].GetBrowserNodeFromObject(importedGenericComponent).DoSelect();
                InventorApp.CommandManager.ControlDefinitions["AppDeleteCmd"].Execute();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the first tracking entry with this ID, then deletes the first sketch in the
        /// active document whose name, from the eighth character on, equals exchangeID. For
        /// example, "Sketch_ABC".Substring(7) is "ABC".
        /// </summary>
        public static void DeleteSketch(string exchangeID, Application InventorApp)
        {
            try
            {
                var item = ExchangeAttribute.Exchanges.Where(_exchangeItem => _exchangeItem.ExchangeID == exchangeID)
                    .FirstOrDefault();
                if (item != null)
                    ExchangeAttribute.Exchanges.Remove(item);

                // Works on the application's active document, not on a document passed in.
                Document doc = InventorApp.ActiveDocument as Document;

                if (doc is PartDocument)
                {
                    var partdef = (InventorApp.ActiveDocument as PartDocument).ComponentDefinition;
                    // Inventor collections are 1-based. The break stops after one deletion, so the
                    // shrinking Count and the shifted indexes are never revisited.
                    for (int index = 1; index <= partdef.Sketches.Count; index++)
                    {
                        if (partdef.Sketches[index].Name.Length >= 7 && partdef.Sketches[index].Name.Substring(7) == exchangeID)
                        {
                            partdef.Sketches[index].Delete();
                            break;
                        }
                    }
                }
                else if (doc is AssemblyDocument)
                {
                    var partdef = (InventorApp.ActiveDocument as AssemblyDocument).ComponentDefinition;
                    for (int index = 1; index <= partdef.Sketches.Count; index++)
                    {
                        if (partdef.Sketches[index].Name.Length >= 7 && partdef.Sketches[index].Name.Substring(7) == exchangeID)
                        {
                            partdef.Sketches[index].Delete();
                            break;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// When exchangeComponent is given, it updates that component, drops the tracking entry for
        /// FileURN and returns null, because asmDoc stays unassigned. Otherwise it adds a new
        /// data-exchange import built from exchangeFileUrn and returns the assembly. A non-assembly
        /// document gives null.
        /// </summary>
        public AssemblyDocument GetInventorDataUpdatesAssembly(Application InventorApp, Document document, string FileURN, ImportedDataExchangeComponent exchangeComponent, string exchangeFileUrn)
        {
            AssemblyDocument asmDoc = null;
            try
            {
                if (document is AssemblyDocument)
                {
                    if (exchangeComponent != null)
                    {
                        InventorApp.TransientObjects.CreateNameValueMap().Add("Progress", "true");
                        exchangeComponent.Update(Type.Missing);
                        var item = ExchangeAttribute.Exchanges.Where(_exchangeItem => _exchangeItem.FileUrn == FileURN)
                            .FirstOrDefault();
                        ExchangeAttribute.Exchanges.Remove(item);
                    }
                    else
                    {
                        asmDoc = document as AssemblyDocument;
                        var curAssemblyDefinition = asmDoc.ComponentDefinition;

                        NameValueMap nvm = InventorApp.TransientObjects.CreateNameValueMap();
                        // The "Exchange" option is added only when FileURN has text; otherwise the
                        // definition is created with an empty map.
                        if (!string.IsNullOrEmpty(FileURN))
                        {
                            nvm.Add("Exchange", FileURN);
                        }

                        ImportedComponentDefinition importedDataExchange = curAssemblyDefinition.ImportedComponents.CreateDataExchangeDefinition(exchangeFileUrn, nvm);

                        if (importedDataExchange != null)
                            curAssemblyDefinition.ImportedComponents.Add(importedDataExchange);
                    }
                }
                return asmDoc;
            }
            catch
            {
                return asmDoc;
            }
        }

        /// <summary>
        /// Creates an imported generic definition from the file, marks it as a reference model that
        /// includes everything, adds it, then forces an update. A non-part document makes
        /// ComponentDefinition access throw, and the exception is rethrown.
        /// </summary>
        public static void LoadIntoPart(Inventor.Document document, string fullFileName)
        {
            try
            {
                PartDocument partDoc = (document as PartDocument);
                PartComponentDefinition partCompDef = (document as PartDocument).ComponentDefinition;

                ImportedGenericComponentDefinition importCompDef = (ImportedGenericComponentDefinition)
                    partCompDef.ReferenceComponents.ImportedComponents.CreateDefinition(fullFileName);

                importCompDef.ReferenceModel = true;
                importCompDef.IncludeAll();
                partCompDef.ReferenceComponents.ImportedComponents.Add((ImportedComponentDefinition)importCompDef);
                partDoc.Update2(true);
            }
            catch
            {
                throw;
            }
        }
    }
}
