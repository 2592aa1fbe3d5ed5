/*
 * Wraps Inventor API calls used by the exchange workflow. It reads the active view and model
 * state, deletes sketches or components tied to an exchange, creates or updates data-exchange
 * imports in an assembly, and loads files into a part as reference components. Several methods
 * also remove the matching item from the shared ExchangeStateManager.Instance.Exchanges list, so
 * document changes and cached exchange state stay in step. Most methods log errors and return,
 * while the static component helpers let exceptions propagate.
 */
using Autodesk.GeometryPrimitives.Data;
using Inventor;
using File = System.IO.File;
using Path = System.IO.Path;
using InventorConnector.CADFramework.Interfaces;

namespace InventorConnector.CADFramework.Models
{
    /// <summary>
    /// Service for interacting with Autodesk Inventor API, encapsulating common operations like model state management, geometry retrieval, and component handling.
    /// </summary>
    public class InventorApiService : IInventorApiService
    {
        /// <summary>
        /// Sketches tied to an exchange are found by treating the text after these seven characters
        /// as the exchange id.
        /// </summary>
        private const string SketchPrefix = "Sketch_";

        /// <summary>
        /// Gets the model state and design view representation for the specified document.
        /// </summary>
        /// <param name="document">The Inventor document.</param>
        /// <param name="modelState">Output parameter for the active model state.</param>
        /// <returns>The design view representation, or null if not available.</returns>
        public DesignViewRepresentation GetModelStateAndView(Document document, out ModelState modelState)
        {
            // Both results start as null. For a null document or any other document type they stay
            // null.
            modelState = null;
            DesignViewRepresentation view = null;

            try
            {
                if (document != null)
                {
                    if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        var asmDoc = document as AssemblyDocument;
                        var compDef = asmDoc.ComponentDefinition;
                        view = compDef.RepresentationsManager.ActiveDesignViewRepresentation;
                        modelState = compDef.ModelStates?.ActiveModelState;
                    }
                    else if (document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        var parDoc = document as PartDocument;
                        var compDef = parDoc.ComponentDefinition;
                        view = compDef.RepresentationsManager.ActiveDesignViewRepresentation;
                        modelState = compDef.ModelStates?.ActiveModelState;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception is logged instead of thrown. If the model state lookup fails after
                // the view was read, the view is still returned and modelState stays null.
                StandardAddInServer.Logger?.Error($"Error in GetModelStateAndView: {ex.Message}", nameof(GetModelStateAndView));
            }

            return view;
        }

        /// <summary>
        /// Retrieves the browser node for an imported generic component in a part document.
        /// </summary>
        /// <param name="partDocument">The part document.</param>
        /// <param name="importedGenericComponent">The imported component.</param>
        /// <param name="InventorApp">The Inventor application instance.</param>
        public static void GetBrowserNode(PartDocument partDocument, ImportedGenericComponent importedGenericComponent,
            Application InventorApp)
        {
            // The browser node must be selected before the command runs, because the command
            // registered as "AppDeleteCmd" acts on the current selection. The net effect is that
            // the imported component is deleted through the UI.
            try
            {
                ((BrowserPaneObject)partDocument.BrowserPanes["PmDefault"]).GetBrowserNodeFromObject(
                    importedGenericComponent).DoSelect();
                InventorApp.CommandManager.ControlDefinitions["AppDeleteCmd"].Execute();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes a sketch associated with the specified exchange ID and updates the exchange state.
        /// </summary>
        /// <param name="exchangeID">The exchange ID.</param>
        /// <param name="InventorApp">The Inventor application instance.</param>
        public static void DeleteSketch(string exchangeID, Application InventorApp)
        {
            // Only the first cached exchange with this id is removed from the shared list. This
            // happens even when no matching sketch is found later.
            try
            {
                // Remove the exchange item
                var exchangeItem = ExchangeStateManager.Instance.Exchanges.Where(_exchangeItem => _exchangeItem.ExchangeID == exchangeID).FirstOrDefault();
                if (exchangeItem != null)
                {
                    ExchangeStateManager.Instance.Exchanges.Remove(exchangeItem);
                }
                
                Document document = InventorApp.ActiveDocument;
                if (document is PartDocument)
                {
                    var partDoc = InventorApp.ActiveDocument as PartDocument;
                    PartComponentDefinition partCompDef = partDoc.ComponentDefinition;
                    // Sketches are 1-based and are scanned in order. Only the first name match is
                    // handled, after which the loop breaks.
                    for (int i = 1; i <= partCompDef.Sketches.Count; i++)
                    {
                        // The first seven characters are dropped without being compared to the
                        // prefix. For example, "Sketch_abc" gives "abc", which matches exchange id
                        // "abc".
                        if (partCompDef.Sketches[i].Name.Length >= SketchPrefix.Length &&
                            partCompDef.Sketches[i].Name.Substring(SketchPrefix.Length) == exchangeID)
                        {
                            PlanarSketch sketch = partCompDef.Sketches[i];
                            // A consumed sketch, one already used by a feature, is not deleted.
                            // Only an error is logged for it.
                            if (sketch != null && sketch.Consumed == false)
                            {
                                sketch.Delete();
                            }
                            else
                            {
                                StandardAddInServer.Logger?.Error("Failed to delete sketch line.", nameof(DeleteSketch));
                            }
                            break;
                        }
                    }
                }
                else if (document is AssemblyDocument)
                {
                    var asmDoc = InventorApp.ActiveDocument as AssemblyDocument;
                    AssemblyComponentDefinition asmCompDef = asmDoc.ComponentDefinition;
                    // This assembly branch follows the same matching and deletion rules as the
                    // part branch above.
                    for (int i = 1; i <= asmCompDef.Sketches.Count; i++)
                    {
                        if (asmCompDef.Sketches[i].Name.Length >= SketchPrefix.Length &&
                            asmCompDef.Sketches[i].Name.Substring(SketchPrefix.Length) == exchangeID)
                        {
                            PlanarSketch sketch = asmCompDef.Sketches[i];
                            if (sketch != null && sketch.Consumed == false)
                            {
                                sketch.Delete();
                            }
                            else
                            {
                                StandardAddInServer.Logger?.Error("Failed to delete sketch line.", nameof(DeleteSketch));
                            }
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including a missing active document, is logged and not rethrown.
                StandardAddInServer.Logger?.Error($"Error in DeleteSketch: {ex.Message}", nameof(DeleteSketch));
            }
        }

        /// <summary>
        /// Gets an updated assembly document after refreshing exchange data.
        /// </summary>
        /// <param name="InventorApp">The Inventor application instance.</param>
        /// <param name="document">The document.</param>
        /// <param name="FileURN">The file URN.</param>
        /// <param name="exchangeComponent">The exchange component.</param>
        /// <param name="exchangeFileUrn">The exchange file URN.</param>
        /// <returns>The updated assembly document, or null if not an assembly.</returns>
        public AssemblyDocument GetInventorDataUpdatesAssembly(Application InventorApp, Document document,
            string FileURN, ImportedDataExchangeComponent exchangeComponent, string exchangeFileUrn)
        {
            // Returns null when the document is not an assembly, and also on the update branch. It
            // is non-null only when a new import was attempted.
            AssemblyDocument asmDoc = null;

            try
            {
                if (document is AssemblyDocument)
                {
                    if (exchangeComponent != null)
                    {
                        var progMap = InventorApp.TransientObjects.CreateNameValueMap();
                        progMap.Add("Progress", "true");
                        // Updating an existing import also drops the cached exchange with the same
                        // FileUrn from the shared state list.
                        exchangeComponent.Update();

                        var exchange = ExchangeStateManager.Instance.Exchanges.Where(_exchangeItem => _exchangeItem.FileUrn == FileURN).FirstOrDefault();
                        if (exchange != null)
                        {
                            ExchangeStateManager.Instance.Exchanges.Remove(exchange);
                        }
                    }
                    else
                    {
                        asmDoc = document as AssemblyDocument;
                        var compDef = asmDoc.ComponentDefinition;
                        var nvsExchange = InventorApp.TransientObjects.CreateNameValueMap();
                        // The "Exchange" option is added only when FileURN has text. Otherwise the
                        // definition is created with an empty option map.
                        if (!string.IsNullOrEmpty(FileURN))
                        {
                            nvsExchange.Add("Exchange", FileURN);
                        }
                        // The definition is built from exchangeFileUrn and added to the assembly's
                        // imported components only when Inventor returns one.
                        var compDefinition = compDef.ImportedComponents.CreateDataExchangeDefinition(exchangeFileUrn, nvsExchange);
                        if (compDefinition != null)
                        {
                            ///Adding Exchange in Inventor Browser Tree
                            compDef.ImportedComponents.Add(compDefinition);
                        }
                    }
                }
                return asmDoc;
            }
            catch (System.Exception ex)
            {
                StandardAddInServer.Logger?.Error($"Error in GetInventorDataUpdatesAssembly: {ex.Message}", "GetInventorDataUpdatesAssembly");
                // On failure the error is logged, and asmDoc is returned as far as it had been set
                // before the exception.
                return asmDoc;
            }
        }

        /// <summary>
        /// Loads a component into the part document via reference components.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="fullFileName">The full file name to load.</param>
        public static void LoadIntoPart(Document document, string fullFileName)
        {
            // A document that is not a part returns silently without loading anything.
            try
            {
                var partDoc = document as PartDocument;
                var partCompDef = partDoc?.ComponentDefinition;
                if (partCompDef == null)
                    return;

                var refImported =
                    (ImportedGenericComponentDefinition)partCompDef.ReferenceComponents.ImportedComponents
                        .CreateDefinition(fullFileName);
                // Both options are set on the definition before it is added, so the component
                // arrives as a reference model with all of its content included.
                refImported.ReferenceModel = true;
                refImported.IncludeAll();
                partCompDef.ReferenceComponents.ImportedComponents.Add(refImported);
                // The part is updated after the add so that the new reference component takes
                // effect in the model.
                partDoc.Update2(true);
            }
            catch
            {
                throw;
            }
        }
    }
}
