/*
 * Loads a cloud data exchange into the active Inventor part or assembly, replacing geometry
 * already loaded for the same exchange. ExecuteAsync is the entry point: it picks placement
 * details, removes earlier geometry and its store entry, fetches the exchange data, and then takes
 * one of two paths. The IFC path applies only to assembly documents and builds a tree of hidden
 * sub-assemblies and parts, using a stack of parent occurrences on the shared model. The standard
 * path hands primitive and BRep/file geometry to separate loaders and caches the imported
 * properties. The work runs in one Inventor transaction, and the static skip lists, parameter
 * lists and placement details are cleared in the finally block so the next load starts empty.
 */
#region Imports

using Autodesk.DataExchange;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Extensions;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.UI.Core;
using InventorConnector.CADFramework.Models;
using Inventor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Media3D;
using InventorConnector.FDXApiService.Models;
using InventorConnector.ParameterSync;
using InventorConnector.ConnectorReadWriteModel;
using System.Reflection;
using InventorConnector.Helper;


#endregion

namespace InventorConnector.Workflows
{
    /// <summary>
    /// Builds no Inventor objects of its own. Every document, occurrence stack, parameter loader
    /// and element data model it touches is reached through the shared ConnectorInventorModel, so
    /// two loads running at once would share that state.
    /// </summary>
    class LoadExchangeWorkflow
    {
        #region Fields

        /// <summary>
        /// Represents model to implement load exchange command functionality
        /// </summary>
        private readonly ConnectorInventorModel _model;

        /// <summary>
        /// Metrics.StartTracking and Metrics.StopTracking calls are paired by key strings built
        /// from these prefixes. The rest of a Start key must match its Stop key exactly, for
        /// example "Start: &lt;method&gt;:GetExchangeDataAsync" and "Stop:
        /// &lt;method&gt;:GetExchangeDataAsync".
        /// </summary>
        const string start = "Start: ";
        const string stop = "Stop: ";
        const string GetExchangeData_Async = "GetExchangeDataAsync";
        /// <summary>
        /// Target unit for the translation cells of every transform. The insert and template
        /// methods convert the asset's length unit to this unit before calling PutMatrixData.
        /// </summary>
        const string centimeter = "centimeter";
        #endregion

        #region Private Properties

        /// <summary>
        /// Returns Inventor Application interface
        /// </summary>
        private Inventor.Application InventorApp => ConnectorInventorModel.InventorApp;

        /// <summary>
        /// Returns Inventor Document interface
        /// </summary>
        private Inventor.Document Document => _model.Document;
        private Autodesk.DataExchange.Interface.IClient Client => _model.Client;

        /// <summary>
        /// Passes straight through to the model, so the reset in ExecuteAsync and the assignment
        /// after fetching are seen by every other user of _model.CurrentElementDataModel.
        /// </summary>
        private ElementDataModel CurrentElementDataModel
        {
            get => _model.CurrentElementDataModel;
            set => _model.CurrentElementDataModel = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Returns an instance of LoadExchangeWorkflow class
        /// </summary>
        /// <param name="model">Represents model to implement read exchange command functionality</param>
        public LoadExchangeWorkflow(ConnectorInventorModel model)
        {
            _model = model;
        }

        #endregion

        #region Execute
        /// <summary>
        ///  Used to execute all necessary operations for the Execute Command
        /// </summary>
        public async Task ExecuteAsync(GetLatestExchangeDetailsEventArgs args)
        {
            // Declared outside the try block so that the catch block can abort a transaction that
            // was started before the failure.
            Transaction transaction = null;
            try
            {
                // A null exchange item makes the method do nothing except run the finally block,
                // which still clears the static lists.
                if (args.ExchangeItem is not null)
                {
                    Metrics.EnableMetrics(true);
                    StandardAddInServer.Logger.Debug("Initiate Get latest Exchange", nameof(ExecuteAsync));
                    // Clears the previous load's data model first, so a failed fetch cannot leave
                    // old elements visible to the geometry loaders.
                    CurrentElementDataModel = null;
                    var cancellationToken = args.CancellationToken;

                    // This early return still runs the finally block. The placement details and
                    // skip lists are reset even though nothing was loaded.
                    if (!_model.IsActiveDocumentValid())
                        return;

                    var exchangeItem = args.ExchangeItem;

                    // Placement details come from the stored entry for this exchange ID if one
                    // exists. If there is no entry, or the entry has none, the defaults are used.
                    // This lookup has to happen before UnloadGeometry removes the stored entry.
                    ExchangeStoreItem obj = ExchangeStateManager.Instance.Exchanges.FirstOrDefault(ex => ex.ExchangeID == exchangeItem.ExchangeID);
                    if (obj != null)
                    {
                        Helper.Utilities.ExchangePlacementDetails = obj.ExchangeImportDetails;
                    }

                    if (Helper.Utilities.ExchangePlacementDetails == null)
                    {
                        Helper.Utilities.ExchangePlacementDetails = Helper.Utilities.GetDefaultExchangeImportDetails();
                    }

                    // Runs after the placement details are resolved, so the analytics attribute
                    // records the options actually used rather than "Unknown".
                    SendLoadExchangeAnalytics(exchangeItem.ExchangeID);

                    var exchangeIdentifier = ConnectorInventorModel.FDXApiService.CreateExchangeIdentifier(exchangeItem);
                    cancellationToken.ThrowIfCancellationRequested();

                    // Deletes geometry that an earlier load of this exchange left in the document
                    // and removes its store entry. Without this, a reload would add a second copy,
                    // and UpdateLocalStorage would add a duplicate store item.
                    UnloadGeometry(exchangeItem);
                    cancellationToken.ThrowIfCancellationRequested();

                    var isPrimitiveGeometryLoaded = false;

                    // The progress step can be null, which is why it is completed with ?. after
                    // the fetch.
                    IProgressStep fetchExchangeStep = _model.Client.ProgressStepsManager.GetProgressStep(Autodesk.DataExchange.ProgressManager.Enums.ProgressStepId.FetchExchange);
                    Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":" + GetExchangeData_Async, null);

                    CurrentElementDataModel = await _model.GetExchangeDataAsync(exchangeIdentifier);

                    Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":" + GetExchangeData_Async, null);
                    fetchExchangeStep?.MarkAsComplete();
                    cancellationToken.ThrowIfCancellationRequested();

                    // When the exchange holds no data, the transaction is never started and no
                    // geometry loads. Logging, the local-storage update and view fitting still
                    // run.
                    if (CurrentElementDataModel.ExchangeData != null && CurrentElementDataModel.ExchangeData.Count != 0)
                    {
                        var exchangeDetails = (await _model.Client.GetExchangeDetailsAsync(exchangeIdentifier)).Value;

                        var rootElement = CurrentElementDataModel.ExchangeData.RootAsset;
                        var exchangeDataObjectElement = CurrentElementDataModel.TopLevelElements.ToList();

                        // All geometry and parameter edits made by either loader are grouped into
                        // one undoable "Import Exchange" transaction. It is ended after the local
                        // storage update, or aborted in the catch block.
                        transaction = InventorApp.TransactionManager.StartTransaction(InventorApp.ActiveDocument, "Import Exchange");

                        cancellationToken.ThrowIfCancellationRequested();
                        // The IFC path is taken only when the contract type's string form is
                        // exactly "IFC" and the document is an assembly. An IFC exchange opened in
                        // a part document goes through the standard path.
                        if (exchangeDetails.ContractType.ToString() == "IFC" && Document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                        {
                            await LoadIFCExchange(rootElement, exchangeDataObjectElement, exchangeItem, cancellationToken);
                        }
                        else
                        {
                            await LoadStandardExchange(exchangeDataObjectElement, exchangeDetails, exchangeItem, isPrimitiveGeometryLoaded, cancellationToken);
                        }
                    }

                    // These static lists collect elements recorded as "Unsupported Element" or
                    // "Failed Element" during the load. Each list is logged under its own skipped
                    // type.
                    if (ConnectorInventorModel.UnsupportedObjectsToRead.Count > 0 || ConnectorInventorModel.FailedToReadObjects.Count > 0)
                    {
                        LogElementGeometriesByType(ConnectorInventorModel.UnsupportedObjectsToRead, SkippedElementType.Unsupported); // Unsupported Geometry
                        LogElementGeometriesByType(ConnectorInventorModel.FailedToReadObjects, SkippedElementType.Failed); // Failed to Read Geometry
                    }

                    Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":UpdateLocalStorage:", null);
                    // Receives the static placement details before the finally block nulls them,
                    // so the store entry keeps the options this load used.
                    await UpdateLocalStorage(exchangeIdentifier, exchangeItem, Helper.Utilities.ExchangePlacementDetails);
                    Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":UpdateLocalStorage:", null);

                    transaction?.End();

                    exchangeIdentifier = null;
                    fetchExchangeStep = null;

                    // The UI is repositioned only for assembly documents with placement options
                    // set. Part loads skip it.
                    if (ConnectorInventorModel.AssemblyDocument is not null
                     && Helper.Utilities.ExchangePlacementDetails?.ExchangePlacementOptions != null)
                    {
                        UIClient.PositionUI();
                    }
                    // A failure to fit the view is logged and ignored, so it cannot roll back an
                    // import that has already finished.
                    try
                    {
                        InventorApp.ActiveView?.Fit();
                    }
                    catch (Exception fitEx)
                    {
                        StandardAddInServer.Logger?.Error($"Failed to fit view: {fitEx.Message}", nameof(ExecuteAsync));
                    }
                    PerformanceMetricReport metricReport = Metrics.GetMetricsReport();
                    // Metrics files go to a "Metrics" folder under the SDK connector root. The
                    // file name is the exchange name directly followed by its ID, for example
                    // "Bracket" plus "abc123" gives "Bracketabc123".
                    string connectorRootPath = Path.Combine((Client as Autodesk.DataExchange.Client).SDKOptions.ConnectorRootPath, "Metrics");
                    metricReport.WriteAllMetricsToCsv(connectorRootPath, exchangeItem.Name + exchangeItem.ExchangeID);
                    metricReport.WriteAllMetricsToJson(connectorRootPath, exchangeItem.Name + exchangeItem.ExchangeID);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                // Aborting undoes every Inventor change made inside the transaction before the
                // exception is passed on to the caller.
                transaction?.Abort();
                throw ex;
            }
            finally
            {
                // The metrics summary is logged and cleared on every exit, whether the load
                // succeeded, failed or returned early.
                var performance = Metrics.GetString();
                (Client as Autodesk.DataExchange.Client).SDKOptions.Logger.Debug(performance, nameof(ExecuteAsync));
                Metrics.ClearMetrics();

                // Entries in this list are logged as properties duplicated with different data
                // types. The list is cleared right after, so each load reports only its own
                // duplicates.
                if (ConnectorInventorModel.ParameterNameList.Count > 0)
                {
                    StandardAddInServer.Logger.Error("Some properties are duplicated with different data type .", nameof(ExecuteAsync));
                    foreach (string parameter in ConnectorInventorModel.ParameterNameList)
                    {
                        StandardAddInServer.Logger.Error($" {parameter} ", nameof(ExecuteAsync));
                    }
                }
                // Nulling the static placement details forces the next load to look them up again
                // from the store or the defaults.
                Helper.Utilities.ExchangePlacementDetails = null;
                ConnectorInventorModel.ParameterNameList.Clear();
                _model.componentOccurrenceNames.Clear();
                ConnectorInventorModel.UnsupportedObjectsToRead.Clear();
                ConnectorInventorModel.FailedToReadObjects.Clear();
            }
        }

        /// <summary>
        /// Wraps the IFC loader with metrics tracking. It then passes the top-level occurrences of
        /// the active assembly to CheckSubOccurrences, along with the names of occurrences that
        /// were made transparent during insertion.
        /// </summary>
        private async Task LoadIFCExchange(BaseAsset rootElement, List<Element> exchangeDataObjectElement, ExchangeItem exchangeItem, CancellationToken cancellationToken)
        {
            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":LoadIFCBasedExchange", null);
            await LoadIFCBasedExchange(rootElement.ObjectInfo.Name, exchangeDataObjectElement, exchangeItem.ExchangeID, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            AssemblyDocument assemblyDocument = InventorApp.ActiveDocument as AssemblyDocument;
            _model.CheckSubOccurrences(assemblyDocument.ComponentDefinition.Occurrences.Cast<ComponentOccurrence>(), _model.componentOccurrenceNames);
            Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":LoadIFCBasedExchange", null);
            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Builds the IFC tree under a new root occurrence. Top-level elements with geometry become
        /// parts directly under the root. Elements without geometry become sub-assemblies whose
        /// children are inserted recursively. Child inserts are placed under whatever occurrence is
        /// on top of _model.assemblyOccurrences.
        /// </summary>
        internal async Task LoadIFCBasedExchange(string rootElementName, List<Element> exchangeDataObjectElement, string exchangeID, CancellationToken cancellationToken)
        {
            try
            {
                AssemblyDocument assemblyDocument = Document as AssemblyDocument;
                AssemblyComponentDefinition asmDef = assemblyDocument.ComponentDefinition;
                // The construction environment is turned off and sketches are made visible in the
                // host assembly before any occurrences are added.
                InventorApp.PartOptions.EnableConstructionEnvironment = false;
                assemblyDocument.ObjectVisibility.Sketches = true;

                // A fresh parameter loader with an empty property set is shared through _model.
                // Every insert below points its property-set fields at the document it has just
                // created before importing parameters.
                _model.loadParametersIntoInv = new LoadParametersIntoInv();
                _model.loadParametersIntoInv.propertySet = [];
                InventorApp.TransientObjects.CreateObjectCollection();
                Inventor.Matrix matrix = InventorApp.TransientGeometry.CreateMatrix();

                string partLocationPath = string.Empty;
                // An empty path with fVisible false creates an unsaved, hidden assembly document.
                // It exists only as the definition of the root occurrence.
                var assemblyOccurance = InventorApp.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, partLocationPath, fVisible: false) as AssemblyDocument;

                // The identity matrix places the root occurrence at the host assembly's origin.
                // The occurrence is renamed after the exchange's root asset.
                _model.derivedAssemblyOccurrence = asmDef.Occurrences.AddByComponentDefinition(assemblyOccurance.ComponentDefinition as ComponentDefinition, matrix);
                _model.derivedAssemblyOccurrence.Name = rootElementName;

                // Tags the root occurrence with the exchange ID. UnloadGeometryInAssembly looks
                // for an "ExchangeID" attribute set to find and delete occurrences on a later
                // reload of the same exchange.
                ConnectorInventorModel.AddAttributeSetForUnload(exchangeID, _model.derivedAssemblyOccurrence);
                cancellationToken.ThrowIfCancellationRequested();
                // The root goes on the stack before any child is inserted, so every top-level
                // insert uses it as the parent.
                _model.assemblyOccurrences.Push(_model.derivedAssemblyOccurrence);
                // With no elements the method returns after a warning. The empty root occurrence
                // stays in the assembly.
                var elements = CurrentElementDataModel?.Elements?.ToList() ?? new List<Element>();
                if (elements.Count == 0)
                {
                    StandardAddInServer.Logger?.Warning("No elements found for geometry download", nameof(LoadIFCBasedExchange));
                    return;
                }

                var geometries = await CurrentElementDataModel.GetElementGeometriesAsync(
                    elements,
                    cancellationToken);
                {
                    // Iterates only the top-level elements. Deeper elements are reached through
                    // ProcessChildElementsAsync.
                    foreach (var element in exchangeDataObjectElement)
                    {
                        if (element.HasGeometry)
                        {
                            await DownloadGeometriesAsync(element, false, false, cancellationToken);
                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        else
                        {
                            // The template push must come before the children are processed.
                            // ProcessChildElementsAsync inserts under the pushed occurrence and
                            // pops it when it finishes.
                            await AddAssemblyTemplateAsync(element);
                            await ProcessChildElementsAsync(element, assemblyDocument, cancellationToken);
                            cancellationToken.ThrowIfCancellationRequested();
                        }
                    }
                    assemblyDocument = null;
                }
            }
            catch (GeometryDownloadException gx)
            {
                StandardAddInServer.Logger?.Error($"Geometry download failed: {gx.Message}", nameof(LoadIFCBasedExchange));
                throw;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error($"Exchange loading failed: {ex.Message}", nameof(LoadIFCBasedExchange));
                throw;
            }
        }

        /// <summary>
        /// Chooses loaders from per-filter geometry counts over all elements. Primitive geometry is
        /// loaded when its count is above zero. BRep loading runs when BRep or File counts are
        /// above zero, or when there are no elements but the root asset has GeometryAsset children.
        /// The unsupported-geometry scan always runs last.
        /// </summary>
        private async Task LoadStandardExchange(List<Element> exchangeDataObjectElement, ExchangeDetails exchangeDetails, ExchangeItem exchangeItem, bool loadedPrimitive, CancellationToken cancellationToken)
        {
            List<Element> allElements = CurrentElementDataModel.Elements.ToList();
            IEnumerable<GeometryAsset> geometryAsset = null;
            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":GetGeometries:", null);
            Dictionary<GeometryFilters, long> geometryCounts;
            try
            {
                // If the counts cannot be read, the method returns after logging. No geometry
                // loads, and ExecuteAsync continues as if the load had succeeded.
                geometryCounts = CurrentElementDataModel.GetElementGeometryCounts(allElements);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Failed to get geometry counts: {ex.Message}", nameof(LoadStandardExchange));
                return;
            }
            // Root-level geometry assets are looked up only when there are no elements. They are
            // the only thing that can trigger BRep loading in an exchange without elements.
            if (allElements.Count == 0)
            {
                geometryAsset = CurrentElementDataModel.ExchangeData.RootAsset.GetChildrenByType<GeometryAsset>();
            }
            Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":GetGeometries:", null);

            if (geometryCounts.TryGetValue(GeometryFilters.Primitive, out long primitiveCount) && primitiveCount > 0)
            {
                await LoadPrimitiveGeometry(allElements, cancellationToken);
                loadedPrimitive = true;
            }
            // For example, counts of Primitive 0, BRep 0 and File 2 still trigger BRep loading,
            // because file geometry counts too.
            if ((geometryCounts.TryGetValue(GeometryFilters.BRep, out long brepCount) && brepCount > 0) ||
                    (geometryAsset != null && geometryAsset.Count() > 0) ||
                        (geometryCounts.TryGetValue(GeometryFilters.File, out long fileCount) && fileCount > 0))
            {
                await LoadBRepGeometry(allElements, exchangeDetails, exchangeItem, cancellationToken);
            }
            // Runs after both loaders so that geometry neither loader handled gets recorded as
            // unsupported.
            await ScanForUnsupportedGeometriesAsync(allElements, cancellationToken);
        }

        /// <summary>
        /// Fetches processed geometries for all elements and deletes the sketch previously created
        /// for this exchange ID. It then draws the new primitives, so a reload replaces the old
        /// sketch instead of adding a second one.
        /// </summary>
        private async Task LoadPrimitiveGeometry(List<Element> allElements, CancellationToken cancellationToken)
        {
            var processedElementGeoms = await FdxApiServices.GetGeometriesAsync(allElements, CurrentElementDataModel, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":ProcessPrimitiveGeometry:" + "", null);
            CADFramework.Models.InventorApiService.DeleteSketch(CurrentElementDataModel.ExchangeData.ExchangeID, InventorApp);
            cancellationToken.ThrowIfCancellationRequested();
            LoadPrimitivesIntoInv primitivesIntoInv = new LoadPrimitivesIntoInv();
            primitivesIntoInv.ProcessPrimitiveGeometry(processedElementGeoms, CurrentElementDataModel.ExchangeData.ExchangeID);
            Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":ProcessPrimitiveGeometry:", null);
            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Loads the exchange's geometry into the document through LoadIntoAssembly. For non-IFC
        /// contracts it then imports element parameters and stores them in both a per-document
        /// cache and a persistent cache.
        /// </summary>
        private async Task LoadBRepGeometry(List<Element> allElements, ExchangeDetails exchangeDetails, ExchangeItem exchangeItem, CancellationToken cancellationToken)
        {
            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":LoadGeometry:", null);
            LoadIntoAssembly loadIntoAssembly = new LoadIntoAssembly();
            await loadIntoAssembly.LoadGeometryAsync(exchangeItem, Document);
            Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":LoadGeometry:", null);
            cancellationToken.ThrowIfCancellationRequested();

            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":ImportParameters:" + "", null);
            LoadParametersIntoInv param = new LoadParametersIntoInv();

            if (exchangeDetails.ContractType.ToString() != "IFC")
            {
                Dictionary<Document, Dictionary<string, Dictionary<string, string>>> extractedProperties = param.ImportParameters(allElements, CurrentElementDataModel, Document);

                // Merges the per-document property dictionaries into one group-to-properties map.
                // Outer keys from every document are grouped together. Within a group, a repeated
                // property name keeps the last value enumerated. For example, "Pset":{W=1} and
                // "Pset":{W=2,H=3} merge into "Pset":{W=2,H=3}.
                var cache = CADFramework.Models.ExchangePropertyCache.FromDictionary(
                    extractedProperties.Values
                        .SelectMany(x => x) // This automatically flattens nested dictionaries
                        .GroupBy(kvp => kvp.Key) // Group by key to avoid duplicates
                        .ToDictionary(
                            g => g.Key, // Group key
                            g => g.SelectMany(p => p.Value) // Flatten inner dictionaries
                                  .GroupBy(p => p.Key)
                                  .ToDictionary(pg => pg.Key, pg => pg.Last().Value) // Finalize flattened dictionary
                        )
                );

                // The persistent cache is keyed by exchange ID in part documents and by file URN
                // in assemblies.
                string exchangeID = Document.DocumentType == DocumentTypeEnum.kPartDocumentObject ? exchangeItem.ExchangeID : exchangeItem.FileURN;
                // The document cache holds only the active document's own properties, while the
                // persistent cache holds the merged map.
                ConnectorInventorModel.PropertyCacheManager.StoreDocumentCache(Document, CADFramework.Models.ExchangePropertyCache.FromDictionary(extractedProperties[Document]));
                ConnectorInventorModel.PropertyCacheManager.StorePersistentCache(Document.DisplayName, exchangeID, cache);
                Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":ImportParameters:" + "", null);
                cancellationToken.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Inserts the children of an element whose sub-assembly is on top of the occurrence stack,
        /// then pops that sub-assembly when done. Each AddAssemblyTemplateAsync push inside the
        /// loop is matched by a pop, either directly or in the recursive call, so the stack is
        /// balanced on return.
        /// </summary>
        internal async Task ProcessChildElementsAsync(Element element, AssemblyDocument assemblyDocument, CancellationToken cancellationToken)
        {
            var childElements = element.GetChildElements();
            foreach (var childElement in childElements)
            {
                bool haveGeometry = childElement.HasGeometry;
                // A child with both geometry and children gets its own sub-assembly. Its geometry
                // goes in with the identity transform, because the sub-assembly already carries
                // the element's transform. Its children are then inserted into the sub-assembly.
                if (haveGeometry && childElement.GetChildElements().Any())
                {
                    await AddAssemblyTemplateAsync(childElement);
                    cancellationToken.ThrowIfCancellationRequested();
                    await DownloadGeometriesAsync(childElement, true, false, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                    foreach (var gc in childElement.GetChildElements())
                    {
                        await DownloadGeometriesAsync(gc, false, true, cancellationToken);
                    }
                    cancellationToken.ThrowIfCancellationRequested();
                    // Pops the sub-assembly pushed for this geometry-bearing child. The next
                    // sibling is inserted into the current parent again.
                    _model.assemblyOccurrences.Pop();
                }
                else if (haveGeometry)
                {
                    // A leaf child with geometry is inserted under the current stack top, using
                    // its own transform.
                    await DownloadGeometriesAsync(childElement, false, false, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                else if (!haveGeometry && element.GetChildElements().Any())
                {
                    await AddAssemblyTemplateAsync(childElement);
                    // The recursive call receives the document of the sub-assembly just pushed.
                    // The pop at the end of that call removes the push.
                    AssemblyDocument _doc = _model.assemblyOccurrences.Peek().Definition.Document as AssemblyDocument; ;
                    await ProcessChildElementsAsync(childElement, _doc, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
            // Pops the occurrence pushed for this element by the caller's
            // AddAssemblyTemplateAsync.
            _model.assemblyOccurrences.Pop();
        }
        /// <summary>
        /// Fetches one element's geometries and chooses how to insert them. With more than one
        /// geometry, a single part is built holding every STEP file. With zero or one, the geometry
        /// is placed as a direct occurrence. Any error is logged and rethrown.
        /// </summary>
        private async Task DownloadGeometriesAsync(Element element, bool hasGeometryAndChildren, bool isChildOfGeometryElement, CancellationToken cancellationToken)
        {
            try
            {
                var getGeometry = await CurrentElementDataModel.GetElementGeometriesAsync(new[] { element }, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                // The request contains only this element, so the first dictionary entry is its
                // geometry list.
                IEnumerable<ElementGeometry> getGeo = getGeometry.First().Value;
                if (getGeo.Count() > 1)
                {
                    InsertElementIntoDocument(element, getGeo.ToList(), hasGeometryAndChildren, isChildOfGeometryElement);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                else
                {
                    // With no geometry, FirstOrDefault yields null and the insert returns without
                    // recording anything.
                    await InsertElementAsPartDocumentAsync(element, getGeo.FirstOrDefault(), hasGeometryAndChildren);
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in InsertElementAsPartDocumentAsync: " + ex.Message, "InsertElementAsPartDocumentAsync");
                throw;
            }
        }

        /// <summary>
        /// Creates a hidden, unsaved part document and imports each STEP file into it as a
        /// referenced component. It places the part under the occurrence on top of the stack and
        /// copies the element's instance and type parameters into the part's property sets. A
        /// failure on one geometry is recorded as "Failed Element" and does not stop the others.
        /// </summary>
        internal void InsertElementIntoDocument(Element element, IEnumerable<ElementGeometry> getGeometry, bool hasGeometryAndChildren, bool isChildOfGeometryElement)
        {
            // Counts the file geometries handled so far. The part's display name is set only when
            // the first file geometry seen is a STEP file.
            int uniqueMemberName = 0;
            string partLocationPath = string.Empty;

            var part = InventorApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject, partLocationPath, fVisible: false) as PartDocument;
            PartComponentDefinition compDef = part.ComponentDefinition;
            Inventor.Matrix matrix = InventorApp.TransientGeometry.CreateMatrix();
            double[] cells = new double[16];
            string unitType = centimeter;
            // When the element also has children, the matrix stays identity because the enclosing
            // sub-assembly already applies the element's transform.
            if (!hasGeometryAndChildren)
            {
                for (int i = 0; i < 16; i++)
                {
                    var Data = element.Asset.Transformation.MatrixRepresentation.Elements[i];
                    cells[i] = Data;
                }

                // Cells 3, 7 and 11 hold the x, y and z translation of the row-major 4x4 matrix.
                // Only these carry lengths, so only these go through unit conversion.
                cells[3] = ConnectorInventorModel.ConvertUnit(cells[3], element.Asset.LengthUnit.Name, unitType);
                cells[7] = ConnectorInventorModel.ConvertUnit(cells[7], element.Asset.LengthUnit.Name, unitType);
                cells[11] = ConnectorInventorModel.ConvertUnit(cells[11], element.Asset.LengthUnit.Name, unitType);

                // An invalid transform leaves the matrix as created, so the part is placed at the
                // parent's origin, as the warning says.
                if (IsValidMatrix(cells, element))
                {
                    matrix.PutMatrixData(ref cells);
                }
            }

            foreach (ElementGeometry geo in getGeometry)
            {
                try
                {
                    // Geometry that is not file-based is recorded as unsupported. It skips the
                    // counter, so it never affects which file names the part.
                    if (geo is not FileGeometry file)
                    {
                        ConnectorInventorModel.AddElementGeometryToCategory(element, new List<ElementGeometry> { geo }, "Unsupported Element");
                        continue;
                    }

                    string filePath = file.FilePath;

                    // The extension check is exact and case-sensitive. Only ".stp" is imported,
                    // and every other extension is recorded as unsupported.
                    if (Path.GetExtension(filePath) == ".stp")
                    {
                        // ReferenceModel set to true with IncludeAll brings in every body of the
                        // STEP file as a referenced import rather than a converted copy.
                        ImportedGenericComponentDefinition importedComponentDefinition = (ImportedGenericComponentDefinition)compDef.ReferenceComponents.ImportedComponents.CreateDefinition(filePath);
                        importedComponentDefinition.ReferenceModel = true;
                        importedComponentDefinition.IncludeAll();

                        compDef.ReferenceComponents.ImportedComponents.Add(importedComponentDefinition);
                        // For geometries [primitive, .stp, .stp] the counter is still 0 at the
                        // first STEP file, so the part takes the element's name. For [.obj, .stp]
                        // the .obj has already raised it to 1, so the name is left unchanged.
                        if (uniqueMemberName == 0)
                            part.DisplayName = element.Asset.ObjectInfo.Name;
                    }
                    else
                    {
                        ConnectorInventorModel.AddElementGeometryToCategory(element, new List<ElementGeometry> { geo }, "Unsupported Element");
                    }

                    uniqueMemberName++;
                }
                catch (Exception ex)
                {
                    // The geometry is recorded as failed, and the loop moves on to the next
                    // geometry.
                    ConnectorInventorModel.AddElementGeometryToCategory(element, new List<ElementGeometry> { geo }, "Failed Element");
                    StandardAddInServer.Logger.Error(string.Format("Error in adding geometry: {0}", ex.Message), "InsertElementIntoDocument");
                }
            }
            // The part is added under the stack top without being pushed. Parts never become
            // parents.
            var assemblyOccurrences = _model.assemblyOccurrences.Peek();
            _model.derivedAssemblyOccurrence = assemblyOccurrences.Definition.Occurrences.AddByComponentDefinition(part.ComponentDefinition as ComponentDefinition, matrix);
            IEnumerable<Autodesk.DataExchange.Interface.IParameter> assemblyInstanceParameters = element.InstanceParameters;
            IEnumerable<Autodesk.DataExchange.Interface.IParameter> assemblyTypeParameters = element.TypeParameters;
            // Instance parameters are enumerated before type parameters in the sequence handed to
            // the parameter importer.
            IEnumerable<Autodesk.DataExchange.Interface.IParameter> FDXParameters = assemblyInstanceParameters.Concat(assemblyTypeParameters);

            // These four standard Inventor property sets are pointed at the new part before
            // importing, so parameters land in this part rather than a previously inserted
            // document.
            _model.loadParametersIntoInv.DocumentSummaryPropertySet = part.PropertySets["Inventor Document Summary Information"];
            _model.loadParametersIntoInv.DesignTrackingPropertySet = part.PropertySets["Design Tracking Properties"];
            _model.loadParametersIntoInv.CustomPropertySet = part.PropertySets["Inventor User Defined Properties"];
            _model.loadParametersIntoInv.SummaryInformationPropertySet = part.PropertySets["Inventor Summary Information"];

            _model.loadParametersIntoInv.ImportParametersIntoPart(FDXParameters, null, part);

        }

        /// <summary>
        /// Places a single STEP geometry directly as an occurrence under the stack top and copies
        /// the element's parameters into the occurrence's document. Unlike the multi-geometry path,
        /// an exception here is recorded and rethrown, which ends the whole IFC load.
        /// </summary>
        private async Task InsertElementAsPartDocumentAsync(Element element, ElementGeometry getGeometry, bool hasGeometryAndChildren)
        {
            var assemblyOccurrences = _model.assemblyOccurrences.Peek();
            var assemblyDocument = assemblyOccurrences.Definition.Document as AssemblyDocument;
            string filePath = string.Empty;
            Inventor.Matrix matrix = InventorApp.TransientGeometry.CreateMatrix();
            string unitType = centimeter;
            double[] cells = new double[16];
            // When the element also has children, the identity matrix is kept because the
            // enclosing sub-assembly already carries the element's transform.
            if (!hasGeometryAndChildren)
            {
                for (int i = 0; i < 16; i++)
                {
                    var Data = element.Asset.Transformation.MatrixRepresentation.Elements[i];
                    cells[i] = Data;
                }

                cells[3] = ConnectorInventorModel.ConvertUnit(cells[3], element.Asset.LengthUnit.Name, unitType);
                cells[7] = ConnectorInventorModel.ConvertUnit(cells[7], element.Asset.LengthUnit.Name, unitType);
                cells[11] = ConnectorInventorModel.ConvertUnit(cells[11], element.Asset.LengthUnit.Name, unitType);

                if (IsValidMatrix(cells, element))
                {
                    matrix.PutMatrixData(ref cells);
                }
            }
            try
            {
                if (getGeometry is not FileGeometry file)
                {
                    // A null geometry, meaning the element had none, returns without being
                    // recorded as unsupported.
                    if (getGeometry != null)
                    {
                        ConnectorInventorModel.AddElementGeometryToCategory(element, new List<ElementGeometry> { getGeometry }, "Unsupported Element");
                    }
                    return;
                }
                filePath = file.FilePath;

                if (Path.GetExtension(filePath) == ".stp")
                {
                    // Occurrences.Add opens the STEP file and places it with the converted
                    // transform.
                    ComponentOccurrence compOccurrence = assemblyDocument.ComponentDefinition.Occurrences.Add(filePath, matrix);
                    // The name is made unique within the parent assembly through
                    // IncreaseOccurrenceNumber, starting from the element's asset name.
                    compOccurrence.Name = ConnectorInventorModel.IncreaseOccurrenceNumber(element.Asset.ObjectInfo.Name, assemblyDocument);
                    // Don't make the occurrence visible if it has no RenderStyles, because this means it has no appearance properties
                    // In this case it might not be possible to set any appearance on the component and we can at least see it transparently
                    if (file.RenderStyles.Count <= 0)
                    {
                        // The display name is recorded so that CheckSubOccurrences receives the
                        // names of the occurrences made transparent here.
                        _model.componentOccurrenceNames.Add(compOccurrence._DisplayName);
                        compOccurrence.Transparent = true;
                    }
                    IEnumerable<Autodesk.DataExchange.Interface.IParameter> assemblyInstanceParameters = element.InstanceParameters;
                    IEnumerable<Autodesk.DataExchange.Interface.IParameter> assemblyTypeParameters = element.TypeParameters;
                    IEnumerable<Autodesk.DataExchange.Interface.IParameter> FDXParameters = assemblyInstanceParameters.Concat(assemblyTypeParameters);

                    // Parameters go into the document behind the new occurrence, not into the
                    // parent assembly.
                    Document partDoc = compOccurrence.Definition.Document as Document;
                    _model.loadParametersIntoInv.DocumentSummaryPropertySet = partDoc.PropertySets["Inventor Document Summary Information"];
                    _model.loadParametersIntoInv.DesignTrackingPropertySet = partDoc.PropertySets["Design Tracking Properties"];
                    _model.loadParametersIntoInv.CustomPropertySet = partDoc.PropertySets["Inventor User Defined Properties"];
                    _model.loadParametersIntoInv.SummaryInformationPropertySet = partDoc.PropertySets["Inventor Summary Information"];

                    _model.loadParametersIntoInv.ImportParametersIntoPart(FDXParameters, null, compOccurrence.Definition.Document as PartDocument);
                    return;
                }
                // Reached only for file geometry without a ".stp" extension.
                ConnectorInventorModel.AddElementGeometryToCategory(element, new List<ElementGeometry> { getGeometry }, "Unsupported Element");
            }
            catch (Exception ex)
            {
                // A geometry that failed while being inserted is recorded as failed even though
                // the exception is also rethrown.
                if (getGeometry != null)
                {
                    ConnectorInventorModel.AddElementGeometryToCategory(element, new List<ElementGeometry> { getGeometry }, "Failed Element");
                }
                StandardAddInServer.Logger.Error(string.Format("Error in adding geometry: {0}", ex.Message), "InsertElementAsPartDocumentAsync");
                throw;
            }
        }

        /// <summary>
        /// Creates a hidden, unsaved assembly for an element, places it under the stack top with
        /// the element's transform, imports its parameters and pushes it. Later inserts go inside
        /// it until ProcessChildElementsAsync or the caller pops it.
        /// </summary>
        private async Task AddAssemblyTemplateAsync(Element element)
        {
            try
            {
                Inventor.Matrix matrix = InventorApp.TransientGeometry.CreateMatrix();
                string partLocationPath = string.Empty;

                var assemblyOccurance = InventorApp.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, partLocationPath, fVisible: false) as AssemblyDocument;
                var assemblyOccurrences = _model.assemblyOccurrences.Peek();

                double[] cells = new double[16];
                string unitType = centimeter;
                // Unlike the geometry inserts, a template always applies the element's own
                // transform. The templates alone carry the element's transform in a
                // geometry-plus-children case.
                for (int i = 0; i < 16; i++)
                {
                    var Data = element.Asset.Transformation.MatrixRepresentation.Elements[i];
                    cells[i] = Data;
                }

                cells[3] = ConnectorInventorModel.ConvertUnit(cells[3], element.Asset.LengthUnit.Name, unitType);
                cells[7] = ConnectorInventorModel.ConvertUnit(cells[7], element.Asset.LengthUnit.Name, unitType);
                cells[11] = ConnectorInventorModel.ConvertUnit(cells[11], element.Asset.LengthUnit.Name, unitType);

                if (IsValidMatrix(cells, element))
                {
                    matrix.PutMatrixData(ref cells);
                }

                // The new occurrence is stored on the model and becomes the parent for later
                // inserts only after the push below.
                _model.derivedAssemblyOccurrence = assemblyOccurrences.Definition.Occurrences.AddByComponentDefinition(assemblyOccurance.ComponentDefinition as ComponentDefinition, matrix);

                _model.derivedAssemblyOccurrence.Name = ConnectorInventorModel.IncreaseOccurrenceNumber(element.Asset.ObjectInfo.Name, assemblyOccurance);

                IEnumerable<Autodesk.DataExchange.Interface.IParameter> assemblyInstanceParameters = element.InstanceParameters;
                IEnumerable<Autodesk.DataExchange.Interface.IParameter> assemblyTypeParameters = element.TypeParameters;
                IEnumerable<Autodesk.DataExchange.Interface.IParameter> FDXParameters = assemblyInstanceParameters.Concat(assemblyTypeParameters);

                _model.loadParametersIntoInv.DocumentSummaryPropertySet = assemblyOccurance.PropertySets["Inventor Document Summary Information"];
                _model.loadParametersIntoInv.DesignTrackingPropertySet = assemblyOccurance.PropertySets["Design Tracking Properties"];
                _model.loadParametersIntoInv.CustomPropertySet = assemblyOccurance.PropertySets["Inventor User Defined Properties"];
                _model.loadParametersIntoInv.SummaryInformationPropertySet = assemblyOccurance.PropertySets["Inventor Summary Information"];

                // Parameters are imported into the template assembly's own document through the
                // assembly variant of the importer.
                _model.loadParametersIntoInv.ImportParametersIntoAsm(FDXParameters, null, assemblyOccurance);
                // The push comes last. If any step above throws, the stack is left unchanged and
                // the exception propagates.
                _model.assemblyOccurrences.Push(_model.derivedAssemblyOccurrence);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error in adding assembly template: {0}", ex.Message), "AddAssemblyTemplateAsync");
                throw;
            }
        }

        /// <summary>
        /// Rejects a transform when any of its 16 cells is NaN or infinite, or when the determinant
        /// of the upper-left 3x3 rotation and scale block is below 1e-9 in magnitude. A rejected
        /// matrix is never written, so the caller's identity matrix is used instead.
        /// </summary>
        private static bool IsValidMatrix(double[] cells, Element element)
        {
            for (int i = 0; i < 16; i++)
            {
                if (double.IsNaN(cells[i]) || double.IsInfinity(cells[i]))
                {
                    StandardAddInServer.Logger?.Warning($"Skipping invalid transform for '{element?.Asset?.ObjectInfo?.Name}': non-finite value in cell[{i}]. Loading at origin.", nameof(IsValidMatrix));
                    return false;
                }
            }
            // Cofactor expansion along the first row of the 3x3 block formed by cells 0–2, 4–6 and
            // 8–10. For an identity rotation it gives 1. A uniform scale of 0.01 gives 1e-6 and
            // passes. A scale of 0.0005 gives 1.25e-10 and is rejected.
            double det =
                cells[0] * (cells[5] * cells[10] - cells[6] * cells[9]) -
                cells[1] * (cells[4] * cells[10] - cells[6] * cells[8]) +
                cells[2] * (cells[4] * cells[9] - cells[5] * cells[8]);
            if (Math.Abs(det) < 1e-9)
            {
                StandardAddInServer.Logger?.Warning($"Skipping invalid transform for '{element?.Asset?.ObjectInfo?.Name}': singular rotation/scale block (det={det:E2}). Loading at origin.", nameof(IsValidMatrix));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the store entry for this exchange and then deletes its geometry, choosing the
        /// helper by document type. Every error is logged and swallowed, so a failed unload never
        /// stops the load that follows.
        /// </summary>
        internal void UnloadGeometry(ExchangeItem exchangeItem)
        {
            try
            {
                ExchangeStoreItem exchangeObj = ExchangeStateManager.Instance.Exchanges
                .Where(_exchangeItem => _exchangeItem.ExchangeID == exchangeItem.ExchangeID)
                .FirstOrDefault();

                // Only the first matching store entry is removed.
                if (exchangeObj != null)
                    ExchangeStateManager.Instance.Exchanges.Remove(exchangeObj);

                if (Document?.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                    UnloadGeometryInPart(exchangeItem);

                if (Document?.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    UnloadGeometryInAssembly(exchangeItem);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Matches imported components whose names, with ".stp" removed, appear inside the exchange
        /// ID. Each match is passed to InventorApiService.GetBrowserNode. An error on one component
        /// is logged and the loop continues.
        /// </summary>
        private void UnloadGeometryInPart(ExchangeItem exchangeItem)
        {
            try
            {
                PartDocument partDocument = Document as PartDocument;
                ComponentDefinition compDefinition = partDocument.ComponentDefinition;
                foreach (ImportedComponent importedComponent in compDefinition.ReferenceComponents.ImportedComponents)
                {
                    try
                    {
                        ImportedGenericComponent component = importedComponent as ImportedGenericComponent;
                        if (component != null)
                        {
                            string name = component.Name.Replace(".stp", "");
                            if (exchangeItem.ExchangeID.Contains(name))
                            {
                                InventorConnector.CADFramework.Models.InventorApiService.GetBrowserNode(partDocument, component, InventorApp);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Deletes top-level occurrences whose "ExchangeID" attribute equals the exchange ID. These
        /// are the occurrences tagged with AddAttributeSetForUnload. Occurrences without that
        /// attribute set are skipped.
        /// </summary>
        internal void UnloadGeometryInAssembly(ExchangeItem exchangeItem)
        {
            try
            {
                AssemblyDocument assemblyDocument = Document as AssemblyDocument;
                foreach (ComponentOccurrence componentOccurrence in assemblyDocument.ComponentDefinition.Occurrences)
                {
                    try
                    {
                        if (componentOccurrence.AttributeSets.NameIsUsed["ExchangeID"])
                        {
                            if (componentOccurrence.AttributeSets["ExchangeID"]["ExchangeID"].Value.ToString() == exchangeItem.ExchangeID)
                                componentOccurrence.Delete();
                        }

                    }
                    catch (Exception ex)
                    {
                        StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Requests every geometry type for all elements. It records file geometry without a ".stp"
        /// extension, and any geometry that is neither file nor primitive, as "Unsupported
        /// Element". Errors are logged and not rethrown.
        /// </summary>
        private async Task ScanForUnsupportedGeometriesAsync(List<Element> allElements, CancellationToken cancellationToken)
        {
            try
            {
                // ConfigureAwait(false) means the rest of this method need not resume on the
                // captured synchronization context.
                var allGeos = await CurrentElementDataModel.GetElementGeometriesAsync(
                    allElements,
                    cancellationToken,
                    new GeometryOutputOptions { GeometryFilters = GeometryFilters.All }
                ).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();

                foreach (var kvp in allGeos)
                {
                    var element = kvp.Key;
                    var geometries = kvp.Value;
                    var unsupported = new List<ElementGeometry>();
                    foreach (var geo in geometries)
                    {
                        if (geo is FileGeometry file)
                        {
                            if (Path.GetExtension(file.FilePath) != ".stp")
                                unsupported.Add(geo);
                        }
                        else if (geo is not PrimitiveGeometry)
                        {
                            unsupported.Add(geo);
                        }
                    }
                    // Each element is recorded at most once per scan, with all of its unsupported
                    // geometries in one list.
                    if (unsupported.Count > 0)
                        ConnectorInventorModel.AddElementGeometryToCategory(element, unsupported, "Unsupported Element");
                }
            }
            catch (Exception ex)
            {
                // Swallowing the error keeps a failed scan from aborting a load whose geometry has
                // already been placed.
                StandardAddInServer.Logger?.Error("ScanForUnsupportedGeometriesAsync: " + ex.Message, nameof(ScanForUnsupportedGeometriesAsync));
            }
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Refreshes the item's file version and last-modified time from the server when the
        /// exchange can be fetched again. It then adds a new store entry marked as read, with the
        /// placement details, and persists it. UnloadGeometry removed the old entry for this ID
        /// earlier in ExecuteAsync.
        /// </summary>
        private async Task UpdateLocalStorage(DataExchangeIdentifier exchangeIdentifier, ExchangeItem exchangeItem, ExchangeImportDetails exchangeImportDetails)
        {
            var updatedPromptExchange = await _model.GetExchangeAsync(exchangeIdentifier);
            if (updatedPromptExchange != null)
            {
                exchangeItem.FileVersion = updatedPromptExchange.FileVersionId;
                exchangeItem.LastModified = updatedPromptExchange.Updated;
            }

            //Save the new details (file version, last updated) to local store.
            ExchangeStoreItem exchange = new ExchangeStoreItem()
            {
                FileUrn = exchangeItem.FileURN,
                CollectionID = exchangeItem.ContainerID,
                ExchangeID = exchangeItem.ExchangeID,
                ExternalGuid = exchangeItem.ExternalGuid,
                FileVersionUrn = exchangeItem.FileVersionURN,
                FolderUrn = exchangeItem.FolderURN,
                IsExchangeFromRead = true,
                ProjectUrn = exchangeItem.ProjectURN,
                HubId = exchangeItem.HubId,
                HubRegion = exchangeItem.HubRegion,
                SchemaNamespace = exchangeItem.SchemaNamespace,
                ModelOrientation = ConnectorInventorModel.OrientationOfModel,
                CreatedDateTime = exchangeItem.CreatedDateTime,
                ModifiedDateTime = exchangeItem.LastModified.ToString(),
                ExchangeImportDetails = exchangeImportDetails
            };

            // Adding without a lookup relies on UnloadGeometry having removed the earlier entry.
            // Otherwise the same exchange ID would appear twice.
            ExchangeStateManager.Instance.Exchanges.Add(exchange);
            _model.UpdateLocalStorageInternal();
        }


        #endregion
        /// <summary>
        /// Records the placement options, or "Unknown" when none are set, together with the
        /// document type as session attributes for the exchange. Any failure instead records an
        /// error attribute and logs the exception.
        /// </summary>
        private void SendLoadExchangeAnalytics(string exchangeId)
        {
            SessionManager sessionManager = SessionManager.GetInstance();
            try
            {
                var exchangePlacementDetails = Helper.Utilities.ExchangePlacementDetails?.ExchangePlacementOptions.ToString() ?? "Unknown";
                sessionManager.AddExchangeWorkflowAttribute(exchangeId, "Inv.Attr.DXSDK.Connector.ExchangePlacementDetails", exchangePlacementDetails);
                sessionManager.AddExchangeWorkflowAttribute(exchangeId, "Inv.Attr.DXSDK.Connector.DocumentType", Document.DocumentType.ToString());

            }
            catch (Exception ex)
            {
                sessionManager.AddExchangeWorkflowAttribute(exchangeId, "Inv.Connector.DXSDK.ConnectorADPAnalyticsError", "Failed to send Connector ADP Analytics");
                StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Sends one skipped-element log entry per geometry to the SDK logger, labeled with the
        /// given skipped type. A null or empty dictionary logs nothing.
        /// </summary>
        private void LogElementGeometriesByType(
          Dictionary<Element, List<ElementGeometry>> elementGeometries,
          SkippedElementType skippedType)
        {
            if (elementGeometries == null || elementGeometries.Count == 0)
                return;

            foreach (var kvp in elementGeometries)
            {
                var element = kvp.Key;
                // A null name falls back to "Unnamed Object", and a null or empty category falls
                // back to "Generic".
                string assetName = element.Name ?? "Unnamed Object";
                string category = !string.IsNullOrEmpty(element.Category) ? element.Category : "Generic";

                foreach (var geo in kvp.Value)
                {
                    // The label is "FileGeometry (<format>)" for file geometry,
                    // "PrimitiveGeometry" for primitives, the runtime type name for anything else,
                    // and "Unknown" for a null entry.
                    string type;
                    if (geo is FileGeometry fileGeo)
                        type = $"FileGeometry ({fileGeo.Format})";
                    else if (geo is PrimitiveGeometry)
                        type = nameof(PrimitiveGeometry);
                    else
                        type = geo?.GetType().Name ?? "Unknown";

                    // Nothing is logged when the SDK options accessor or its logger is null.
                    _model._sdkOptionsAccessor?.Logger?.LogSkippedElement(skippedType, assetName, category, type);
                }
            }
        }
    }
}
