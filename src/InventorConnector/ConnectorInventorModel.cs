/*
 * Connects an open Inventor document to the Data Exchange SDK client. It validates and saves the
 * document and uploads its content along one of two paths: the external converter for models with
 * components, or sketch primitives packed into a generated element. It then attaches parameters
 * and category groups, syncs the exchange data and finishes the fulfillment. It also keeps the
 * exchange store held by ExchangeStateManager in step with the document for listing, unloading,
 * deleting, visibility and selection. Static members (InventorApp, unitType, OrientationOfModel,
 * the geometry report dictionaries) and the instance's Document and CurrentElementDataModel are
 * shared by every step, so the creation steps must set CurrentElementDataModel before the sync and
 * finish steps read it.
 */
#region "Imports"

using Autodesk.DataExchange;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.Models.Components;
using Autodesk.DataExchange.Resiliency;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.DataExchange.SchemaObjects.Units;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using Inventor;
using InventorConnector.ConnectorReadWriteModel;
using InventorConnector.CADFramework.Models;
using InventorConnector.FDXApiService.Models;
using InventorConnector.Helper;
using InventorConnector.InvUserDetail;
using InventorConnector.ParameterSync;
using InventorConnector.WritePrimitives;
using InventorConnector.Workflows;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using ExchangeReader = InventorConnector.CADFramework.Models.ExchangeReader;
using System.Runtime.CompilerServices;

#endregion

namespace InventorConnector
{
    /// <summary>
    /// Read/write connector model built on the SDK base class. Application, API service and report
    /// state sit in static members, so constructing a second instance replaces the values every
    /// other instance and helper reads.
    /// </summary>
    public class ConnectorInventorModel : BaseReadWriteExchangeModel
    {
#region "Fields and Properties"

        /// <summary>
        /// Process-wide list; readonly fixes only the reference, so any caller can still add or
        /// remove names.
        /// </summary>
        public static readonly List<string> ParameterNameList = new List<string>();

        internal static readonly List<string> SchemaIds = new List<string>();

        internal static readonly List<string> DesignViewList = new List<string>();

        /// <summary>
        /// Not readonly because UploadInvToFDXAsync passes it as an out argument to the converter,
        /// which replaces the whole list on every upload run.
        /// </summary>
        internal static List<string> SkippedElements = new List<string>();

        /// <summary>
        /// Its User value decides in InitializeConstructor whether the load workflow is attached to
        /// GetLatestExchangeDetails, so it must be assigned before that call.
        /// </summary>
        private readonly IUserData loggedInUserData;

        //" *********** READ ***********
        readonly ExchangeReader exchangeManager = new ExchangeReader();
        /// <summary>
        /// One-shot flag: DocumentValidation sets it after auto-saving a dirty document, and
        /// ValidateCanUpdateExchangeAsync uses it to skip a second save, then resets it to false.
        /// </summary>
        private bool isSave;

        public Stack<ComponentOccurrence> assemblyOccurrences = new Stack<ComponentOccurrence>();

        private string applicationBasePath;

        internal ComponentOccurrence derivedAssemblyOccurrence;

        private ExchangeData exchangInfo;

        /// <summary>
        /// Created in InitializeConstructor with this model and attached to
        /// GetLatestExchangeDetails only when a user is logged in.
        /// </summary>
        private LoadExchangeWorkflow _loadExchangeWorkflow;

        /// <summary>
        /// Created in InitializeConstructor; UpdateExchangeAsync hands every create or update
        /// request to it.
        /// </summary>
        internal CreateUpdateExchangeWorkflow _createUpdateExchangeWorkflow;

        /// <summary>
        /// Orientation used by the initial upload workflow and stored with new exchanges when no
        /// earlier store entry exists; RunFinalize resets it to "Y-Up" after each run.
        /// </summary>
        internal static string OrientationOfModel { get; set; } = "Y-Up";

        internal static string SelectedFilterBy { get; set; } = "filter-by-none";

        /// <summary>
        /// Shared cache manager that AddOrUpdateKeyValuePairs fills with a per-document cache and a
        /// persistent cache.
        /// </summary>
        public static DocumentPropertyCacheManager PropertyCacheManager { get; set; } = new DocumentPropertyCacheManager();

        /// <summary>
        /// Stores unsupported element geometry reports keyed by the exact member identity captured during assembly traversal.
        /// </summary>
        public static Dictionary<Element, List<ElementGeometry>> UnsupportedObjectsToRead =
            new Dictionary<Element, List<ElementGeometry>>();

        /// <summary>
        /// Stores failed element geometry reports keyed by the exact member identity captured during assembly traversal.
        /// </summary>
        public static Dictionary<Element, List<ElementGeometry>> FailedToReadObjects =
            new Dictionary<Element, List<ElementGeometry>>();

        public static InteractionEvents InteractionEvent { get; set; }

        public static AssemblyDocument AssemblyDocument { get; set; }

        public MouseEvents MouseEvents { get; set; }

        private SelectEvents SelectEvents { get; set; }

        private SelectSet SelectSet { get; set; }

        private double XPosition { get; set; }

        private double YPosition { get; set; }

        private double ZPosition { get; set; }

        private InteractionGraphics InteractionGraphics { get; set; }

        public static Inventor.Application InventorApp { get; set; }

        public static string FdxAPIBaseURL { get; set; }

        /// <summary>
        /// Set from the active document in the constructor, in GetExchangesAsync and inside
        /// UnloadExchangesAsyncDeleteElement; every other method works on whatever document was
        /// last assigned here, even if the user has since switched documents.
        /// </summary>
        public Document Document { get; set; }

        /// <summary>
        /// Null means no element data model has been built yet, and ProcessExchangeDataAsync then
        /// treats the export as an initial one. The primitive create path and
        /// UpdateExchangeByAddingParameterAsync replace it; the sync, finish and parameter cache
        /// steps read it.
        /// </summary>
        public ElementDataModel CurrentElementDataModel { get; set; }

        internal static bool IsDeleteRefresh { get; set; } = false;

        /// <summary>
        /// UI helper created last in the constructor and used for document checks, auto-save,
        /// exchange filtering and fulfillment requests.
        /// </summary>
        private readonly UIClient clientUI;


        /// <summary>
        /// Prefix for Metrics tracking keys; the matching stop key normally differs only by this
        /// prefix.
        /// </summary>
        internal const string start = "Start: ";
        internal const string stop = "Stop: ";

        private const string GetExchangeData_Async = "GetExchangeDataAsync";

        /// <summary>
        /// Compared with the lowercased target unit in ConvertUnit; the target is matched by the
        /// singular name, while source units are matched by plural names such as "centimeters".
        /// </summary>
        private const string centimeter = "centimeter";

        public static FdxApiServices FDXApiService { get; set; }

        public static InventorApiService InventorAPIService { get; set; }

        /// <summary>
        /// Static copy of the client passed to the constructor, reachable without an instance.
        /// </summary>
        public static Autodesk.DataExchange.Interface.IClient GetClient { get; set; }

        /// <summary>
        /// Replaced on every GetExchangesAsync call with the filtered list; GetCachedExchanges
        /// hands out a copy of it.
        /// </summary>
        public List<Autodesk.DataExchange.Core.Models.DataExchange> LocalStorage = new List<Autodesk.DataExchange.Core.Models.DataExchange>();


        /// <summary>
        /// Gives the workflow classes internal access to the base client.
        /// </summary>
        internal Autodesk.DataExchange.Interface.IClient Client { get { return base.Client; } }

        /// <summary>
        /// Gives the workflow classes internal access to the base SDK options.
        /// </summary>
        internal Autodesk.DataExchange.SDKOptions _sdkOptionsAccessor { get { return _sDKOptions; } }


        /// <summary>
        /// Gets or sets inventor primitives implementation
        /// </summary>
        public InventorPrimitives InventorPrimitives { get; private set; }

        /// <summary>
        /// Reader used by SetModelState to load the stored exchange list.
        /// </summary>
        public ExchangeReader ExchangeReader { get; private set; }

        /// <summary>
        /// Gets or sets process properties implementation
        /// </summary>
        public ProcessProperties ProcessProperties { get; private set; }

        /// <summary>
        /// Gets or sets exchange creator
        /// </summary>
        public ExchangeCreator ExchangeCreator { get; private set; }

        /// <summary>
        /// Gets or sets load parameters into inventor
        /// </summary>
        public LoadParametersIntoInv loadParametersIntoInv { get; set; }

        /// <summary>
        /// Gets or sets unit type used during primitive geometry readout and writeout.
        /// </summary>
        public static UnitsTypeEnum unitType { get; set; }

        /// <summary>
        /// Names of the component occurrences.
        /// </summary>
        internal List<string> componentOccurrenceNames;

#endregion "Fields and Properties"
#region "Constructor"

        /// <summary>
        /// Implements ConnectorInventorModel Constructor
        /// </summary>
        /// <param name="invApp">Inventor Application</param>
        public ConnectorInventorModel(Inventor.Application invApp, Autodesk.DataExchange.Interface.IClient client, IUserData loggedInUser) : base(client)
        {
            // Any exception is logged and swallowed, so construction always completes; steps after
            // the failing one, such as creating clientUI, do not run.
            try
            {
                // Logging goes through the SDK options owned by the base class, so it is skipped
                // when those options or their logger are null.
                _sDKOptions?.Logger?.Debug("Creating Inventor Client Handler", MethodBase.GetCurrentMethod().Name);
                //Initializing the Client Handler.
                InventorApp = invApp;
                GetClient = client;
                loggedInUserData = loggedInUser;

                //Initializing com_application for client and calling the initialize method
                InitializeConstructor();
                _sDKOptions?.Logger?.Debug("Exiting Constructor.", MethodBase.GetCurrentMethod().Name);
                // Built after InitializeConstructor, so clientUI is not yet available while that
                // method runs.
                clientUI = new UIClient(_sDKOptions, loggedInUser, invApp);
            }
            catch (Exception ex)
            {
                _sDKOptions?.Logger?.Debug(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        //****************************************************************
        //ConnectorInventorModel ::InitializeConstructor
        //Initialize the com_application.
        //****************************************************************
        /// <summary>
        /// InitializeConstructor
        /// </summary>
        private void InitializeConstructor()
        {
            // Snapshot of the active document; unitType below is read from it, so a null active
            // document throws here and the constructor only logs it.
            Document = InventorApp.ActiveDocument;
            // Copied from the add-in server so upload code can build request URLs without reaching
            // back into it.
            FdxAPIBaseURL = StandardAddInServer.FdxAPIBaseURL;
            applicationBasePath = _sDKOptions?.ConnectorRootPath;
            FDXApiService = new FdxApiServices();
            InventorAPIService = new InventorApiService();
            InventorPrimitives = new InventorPrimitives();
            ExchangeReader = new ExchangeReader();
            ExchangeCreator = new ExchangeCreator();
            ProcessProperties = new ProcessProperties();
            // Captured once per construction; later changes to the document's length units are not
            // reflected until another instance is built.
            unitType = Document.UnitsOfMeasure.LengthUnits;
            componentOccurrenceNames = new List<string>();
            _loadExchangeWorkflow = new LoadExchangeWorkflow(this);
            _createUpdateExchangeWorkflow = new CreateUpdateExchangeWorkflow(this);
            // Without a logged-in user no load handler is attached by this class, so
            // latest-exchange requests are not answered here.
            if (!string.IsNullOrEmpty(loggedInUserData.User))
            {
                GetLatestExchangeDetails += _loadExchangeWorkflow.ExecuteAsync;
                _sDKOptions?.Logger?.Debug("Logged in User found.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Imports exchange parameters into the document and stores them twice: a cache for the
        /// current document alone, and a persistent cache that merges the entries of all documents.
        /// Example: document A maps "Bolt" to {"L":"5"} and document B maps "Bolt" to {"D":"2"};
        /// the merged cache maps "Bolt" to {"L":"5","D":"2"}.
        /// </summary>
        internal void AddOrUpdateKeyValuePairs(List<Element> allElements, ExchangeItem exchangeItem)
        {
            LoadParametersIntoInv loadParametersIntoInv = new LoadParametersIntoInv();
            Dictionary<Document, Dictionary<string, Dictionary<string, string>>> parameterInfo = loadParametersIntoInv.ImportParameters(allElements, CurrentElementDataModel, Document);

            // Flattens the per-document maps, groups them by outer key and merges the inner maps;
            // if two documents carry the same inner key under the same outer key, the inner
            // ToDictionary throws ArgumentException.
            ExchangePropertyCache persistentCache = ExchangePropertyCache.FromDictionary(
            parameterInfo
                .Values
                .SelectMany(x => x)
                .GroupBy(kvp => kvp.Key)
                .ToDictionary(
                    g => g.Key,
                    g => g.SelectMany(p => p.Value).ToDictionary(p => p.Key, p => p.Value)
                )
                );
            // Part documents key their persistent cache by exchange ID; every other document type
            // keys it by file URN.
            string? filename = Document.DocumentType == DocumentTypeEnum.kPartDocumentObject ? exchangeItem.ExchangeID : exchangeItem.FileURN;

            // The dictionary indexer throws KeyNotFoundException if ImportParameters returned no
            // entry for the current document.
            PropertyCacheManager.StoreDocumentCache(Document, ExchangePropertyCache.FromDictionary(parameterInfo[Document]));
            // Persistent cache is stored under the document's display name together with the key
            // chosen above.
            PropertyCacheManager.StorePersistentCache(Document.DisplayName, filename, persistentCache);
        }

        //****************************************************************
        //ConnectorInventorModel :: GetExchangeDataAsync
        //Get the Element Data Model for the selected exchange to be loaded.
        //****************************************************************
        /// <summary>
        /// GetExchangeDataAsync
        /// </summary>
        /// <param name="exchangeIdentifier">exchange identifier</param>
        /// <returns>Element Data Model </returns>
        internal async Task<ElementDataModel> GetExchangeDataAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            // The Start and Stop keys carry the same suffix, so Metrics can pair the two calls.
            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":" + GetExchangeData_Async, null);
            IResponse<ElementDataModel> getData = await Client.GetElementDataModelAsync(exchangeIdentifier);
            Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":" + GetExchangeData_Async, null);
            // The response's Value is returned as is; no status on the response is checked here.
            return getData.Value;
        }

        /// <summary>
        /// ConvertUnit
        /// Converts the value from one length unit to another (centimeter, millimeter, meter, inch and feet).
        /// </summary>
        /// <param name="fromUnit">fromUnit</param>
        /// <returns>string</returns>
        public static double ConvertUnit(double value, string fromUnit, string toUnit)
        {
            // A null unit on either side returns the input unchanged.
            if (fromUnit == null || toUnit == null)
                return value;

            // Both names are lowercased first, so "Inch" and "INCH" match the "inch" case.
            fromUnit = fromUnit.ToLower();
            toUnit = toUnit.ToLower();
            // Example: 12 inch to centimeter is 12 * 2.54 = 30.48; 50 millimeters to centimeter is
            // 5.
            if (toUnit == centimeter)
            {
                switch (fromUnit.ToLower())
                {
                    case "inch": value = value * 2.54; break;
                    case "feet": value = value * 30.48; break;
                    case "centimeters": value = value * 1; break;
                    case "millimeters": value = value / 10; break;
                    case "meters": value = value * 100; break;
                }
            }
            else if (toUnit == "millimeter")
            {
                switch (fromUnit.ToLower())
                {
                    case "inch": value = value * 25.4; break;
                    case "feet": value = value * 304.8; break;
                    case "centimeters": value = value * 10; break;
                    case "millimeters": value = value * 1; break;
                    case "meters": value = value * 1000; break;
                }
            }
            else if (toUnit == "meter")
            {
                switch (fromUnit.ToLower())
                {
                    case "inch": value = value / 39.37; break;
                    case "feet": value = value / 3.281; break;
                    case "centimeters": value = value / 100; break;
                    case "millimeters": value = value / 1000; break;
                    case "meters": value = value * 1; break;
                }
            }
            else if (toUnit.ToLower() == "inch")
            {
                switch (fromUnit.ToLower())
                {
                    case "inch": value = value * 1; break;
                    case "feet": value = value * 12; break;
                    case "centimeters": value = value / 2.54; break;
                    case "millimeters": value = value / 25.4; break;
                    case "meters": value = value * 39.37; break;
                }
            }
            else if (toUnit.ToLower() == "feet")
            {
                switch (fromUnit.ToLower())
                {
                    case "inch": value = value / 12; break;
                    case "feet": value = value * 1; break;
                    case "centimeters": value = value / 30.48; break;
                    case "millimeters": value = value / 304.8; break;
                    case "meters": value = value * 3.281; break;
                }
            }

            // A source or target name that matches no case, for example the target "centimeters",
            // falls through every branch and returns the value unconverted.
            return value;
        }

#endregion "Constructor"

#region "Public Methods"

        /// <summary>
        /// Compares file names without extensions, so a current file "Bracket.iam" and an active
        /// display name "Bracket.iam" or "Bracket" count as the same document; any other name falls
        /// back to the UI helper's own check.
        /// </summary>
        internal bool IsActiveDocumentValid()
        {
            string extectedValue = System.IO.Path.GetFileNameWithoutExtension(StandardAddInServer.CurrentFile);
            if (System.IO.Path.GetFileNameWithoutExtension(((Document)InventorApp.ActiveDocument).DisplayName) == extectedValue)
            {
                return true;
            }

            return clientUI.ValidActiveDocument();
        }


        /// <summary>
        /// Files geometry reports for an element. The exact text "Unsupported Element" selects the
        /// unsupported map and any other category text selects the failed map. A first report
        /// stores the caller's list object itself, so later reports for the same element append to
        /// that same list.
        /// </summary>
        internal static void AddElementGeometryToCategory(Element element, List<ElementGeometry> geometries, string categoryType)
        {
            try
            {
                Dictionary<Element, List<ElementGeometry>> targetDictionary = categoryType == "Unsupported Element"
                        ? UnsupportedObjectsToRead
                        : FailedToReadObjects;

                // An existing key appends instead of calling Add, which would throw for a
                // duplicate key; errors are logged, not rethrown.
                if (targetDictionary.ContainsKey(element))
                {
                    targetDictionary[element].AddRange(geometries);
                }
                else
                {
                    targetDictionary.Add(element, geometries);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error("AddElementGeometryToCategory: " + ex.Message, nameof(AddElementGeometryToCategory));
            }
        }


        /// <summary>
        /// Tags an occurrence with its exchange ID in an attribute set and attribute both named
        /// "ExchangeID"; UnloadOccurrence later reads this tag to find occurrences to delete. A
        /// null occurrence is ignored.
        /// </summary>
        public static void AddAttributeSetForUnload(string exchangeID, ComponentOccurrence componentOccurrence)
        {
            if (componentOccurrence != null)
            {
                AttributeSets attributeSets = componentOccurrence.AttributeSets;
                string attributeSetName = "ExchangeID";
                AttributeSet attributeSet;
                // Reuses an existing set so repeated tagging never fails on a name already in use.
                if (!attributeSets.get_NameIsUsed(attributeSetName))
                {
                    attributeSet = attributeSets.Add(attributeSetName);
                }
                else
                {
                    attributeSet = attributeSets.get_Item(attributeSetName);
                }

                string setAttribName = "ExchangeID";
                string setAttribValue = exchangeID;

                // Create-or-overwrite keeps exactly one ExchangeID attribute; re-tagging an
                // occurrence replaces the earlier value.
                if (!attributeSet.get_NameIsUsed(setAttribName))
                {
                    attributeSet.Add(setAttribName, Inventor.ValueTypeEnum.kStringType, setAttribValue);
                }
                else
                {
                    attributeSet.get_Item(setAttribName).Value = setAttribValue;
                }
            }
        }

        /// <summary>
        /// Updates local storage with current exchange state
        /// </summary>
        void UpdateLocalStorage()
        {
            try
            {
                StandardAddInServer.Logger.Debug(message: "Received Storage Event",nameof(UpdateLocalStorage));
                ExchangeCreator.CreateExchangeList(Document,InventorApp);
                StandardAddInServer.Logger.Debug(message: "Completed Storage Event", nameof(UpdateLocalStorage));
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Internal pass-through that lets the workflows call the base class's exchange lookup.
        /// </summary>
        internal async Task<Autodesk.DataExchange.Core.Models.DataExchange> GetExchangeAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            return await base.GetExchangeAsync(exchangeIdentifier);
        }

        /// <summary>
        /// Internal entry point so code outside this class can trigger the private storage update.
        /// </summary>
        internal void UpdateLocalStorageInternal()
        {
            UpdateLocalStorage();
        }
        /// <summary>
        /// Validates whether a new exchange can be created
        /// </summary>
        /// <returns>Collection of validation error messages</returns>
        public async override Task<IEnumerable<string>> ValidateCanCreateExchangeAsync()
        {
            List<string> validationErrors = new List<string>();
            DocumentValidation(validationErrors);

            return validationErrors;
        }



        /// <summary>
        /// Fills validationErrors for creation. While a sub-document is being edited, only the
        /// edit-mode error is added and the save and blank checks are skipped. Otherwise a dirty
        /// active document is auto-saved and a blank document is rejected. An exception is logged
        /// and leaves whatever errors were collected so far.
        /// </summary>
        private void DocumentValidation(List<string> validationErrors)
        {
            try
            {
                // A null ActiveEditObject, or one equal to Document, means no in-place edit is
                // active.
                if (Document != InventorApp.ActiveEditObject && InventorApp.ActiveEditObject != null)
                {
                    validationErrors.Add("Document is in editing mode. Please exit the edit mode. \nTry Again..!");
                }
                else
                {
                    // Dirty is read from the active document while the auto-save is given the
                    // Document field; the two match when Document was refreshed from the active
                    // document.
                    if (((Document)InventorApp.ActiveDocument).Dirty)
                    {
                        if (!clientUI.AutoSaveDocument(Document))
                        {
                            validationErrors.Add("Can Not Save the Document");
                        }
                        else
                        {
                            // Remembered so the update validation that follows does not save the
                            // document a second time.
                            isSave = true;
                        }
                    }

                    // Item1 of the returned tuple is false for a document with nothing to export.
                    if (!InventorPrimitives.CheckForBlankDocument(InventorApp).Item1)
                    {
                        validationErrors.Add("Can not Create Exchange of Blank Document!");
                    }
                }

            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name +": " + ex.Message,MethodBase.GetCurrentMethod().Name);

            }

        }

        /// <summary>
        /// Same edit-mode rule as creation validation. A save done by that validation (isSave)
        /// skips the dirty check once, and the flag is reset on every non-edit pass, so the skip
        /// never carries into a later update.
        /// </summary>
        public override async Task<IEnumerable<string>> ValidateCanUpdateExchangeAsync(Dictionary<string, object> parameters)
        {
            List<string> validationErrors = new List<string>();
            if (Document != InventorApp.ActiveEditObject && InventorApp.ActiveEditObject != null)
            {
                validationErrors.Add("Document is in editing mode. Please exit the edit mode. \nTry Again..!");
            }
            else
            {
                if (!isSave)
                {
                    if (((Document)InventorApp.ActiveDocument).Dirty)
                    {
                        // Auto-save runs on a pool thread; with ConfigureAwait(false) the rest of
                        // this method may continue off the calling thread.
                        if (!await Task.Run(() => clientUI.AutoSaveDocument(Document)).ConfigureAwait(false))
                            validationErrors.Add("Cannot save the Document");
                    }

                }

                // Reset here, not in edit mode, so a flag set before an edit-mode rejection
                // survives until the next non-edit validation.
                isSave = false;

            }
            return validationErrors;
        }

        /// <summary>
        /// Create and update requests both go through the create/update workflow, which owns the
        /// sequencing.
        /// </summary>
        public override async Task UpdateExchangeAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken)
        {
            await _createUpdateExchangeWorkflow.ExecuteAsync(exchangeItem, cancellationToken);
        }
        /// <summary>
        /// Picks the upload path. Sketch content with no components goes to the primitive path;
        /// everything else goes to the converter path. Both use CurrentElementDataModel being
        /// non-null to decide between update and initial. Example: a part with two sketch lines and
        /// no components takes the primitive path, while an assembly with occurrences takes the
        /// converter path even if it also has sketches. Errors are logged and rethrown.
        /// </summary>
        internal async Task ProcessExchangeDataAsync(ExchangeItem exchangeItem, ElementDataModel currentElementDataModel, CancellationToken cancellationToken)
        {
            try
            {
                Metrics.StartTracking(start + "Method:ProcessExchangeDataAsync()", null);
                // Only Item2, the sketch content, is used here; componentCount is read from the
                // same InventorPrimitives instance right after this call.
                SketchContent sketchContent = InventorPrimitives.CheckForBlankDocument(InventorApp).Item2;

                // Cancellation is checked between stages, so a cancelled request stops before the
                // next upload step starts.
                cancellationToken.ThrowIfCancellationRequested();

                if (sketchContent.HasAny && InventorPrimitives.componentCount == 0)
                {
                    bool isUpdate = CurrentElementDataModel != null;
                    await HandlePrimitiveExchangeAsync(exchangeItem, sketchContent, isUpdate, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                else
                {
                    string workflow = CurrentElementDataModel != null ? "update" : "initial";
                    await UploadInvToFDXAsync(exchangeItem, workflow, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                Metrics.StopTracking("Stop: Method:ProcessExchangeDataAsync()", null);

            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error while processing the Inventor geometries: {0}", ex.Message), nameof(ProcessExchangeDataAsync));
                throw;
            }
        }


        /// <summary>
        /// Refreshes an exchange's version and modified time from the server, then replaces the
        /// store entry for the same file URN with a new one. The new entry keeps the earlier
        /// entry's orientation, or the current OrientationOfModel when there was none. Finally it
        /// persists the store and saves the document. A null item does nothing.
        /// </summary>
        public virtual async Task UpdateLocalStorageAfterCreate(ExchangeItem exchangeItem, string viewName, string modelState)
        {
            if (exchangeItem == null)
                return;

            DataExchangeIdentifier exchangeIdentifier = new DataExchangeIdentifier()
            {
                ExchangeId = exchangeItem.ExchangeID,
                CollectionId = exchangeItem.ContainerID,
                HubId = exchangeItem.HubId,
            };

            IResponse<ExchangeDetails> exchangeDetails = await Client.GetExchangeDetailsAsync(exchangeIdentifier);
            // Only a null response is guarded; the response's Value is then read directly.
            if (exchangeDetails != null)
            {
                exchangeItem.FileVersion = exchangeDetails.Value.FileVersionUrn;
                exchangeItem.LastModified = exchangeDetails.Value.LastModifiedTime;
            }
            // First store entry for the same file URN, looked up before it is replaced so its
            // orientation can be carried over.
            ExchangeStoreItem invExchangeObject = ExchangeStateManager.Instance.Exchanges.Where(_exchangeItem => _exchangeItem.FileUrn == exchangeItem.FileURN).FirstOrDefault();

            ExchangeStoreItem exchange = new ExchangeStoreItem()
            {
                CollectionID = exchangeItem.ContainerID,
                ExchangeID = exchangeItem.ExchangeID,
                FileUrn = exchangeItem.FileURN,
                FileVersionUrn = exchangeItem.FileVersionURN,
                ProjectUrn = exchangeItem.ProjectURN,
                FolderUrn = exchangeItem.FolderURN,
                IsExchangeFromRead = false,
                HubId = exchangeItem.HubId,
                HubRegion = exchangeItem.HubRegion,
                ViewID = viewName,
                ModelState = modelState,
                SchemaNamespace = exchangeItem.SchemaNamespace,
                ModelOrientation = invExchangeObject == null ? OrientationOfModel : invExchangeObject.ModelOrientation,
                CreatedDateTime = exchangeItem.CreatedDateTime,
                ModifiedDateTime = exchangeItem.LastModified.ToString()
            };

            // Removing before adding leaves one entry for this file URN from this method, with the
            // view name and model state passed in.
            if (invExchangeObject != null)
            {
                ExchangeStateManager.Instance.Exchanges.Remove(invExchangeObject);
            }
            ExchangeStateManager.Instance.Exchanges.Add(exchange);
            // The store is written into the document before the save, so the saved file contains
            // the updated exchange list.
            UpdateLocalStorage();
            // Save2 with true also asks Inventor to save dependent documents.
            Document.Save2(true, Type.Missing);
        }
        /// <summary>
        /// Sets the Design View that was in use at the time of model export.
        /// </summary>
        /// <param name="exchangeItem">exchangeItem</param>
        /// <returns>View name to display</returns>
        public string SetView(Document doc, ExchangeItem exchangeItem, out string viewName)
        {
            viewName = null;
            Cursor.Current = Cursors.WaitCursor;
            DesignViewRepresentations? designViews = null;
            if (doc is not null)
            {
                if (doc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    designViews = (doc as AssemblyDocument)?.ComponentDefinition?.RepresentationsManager?.DesignViewRepresentations;
                }
                else if (doc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    designViews = (doc as PartDocument)?.ComponentDefinition?.RepresentationsManager?.DesignViewRepresentations;
                }
            }
            // Reader is called even for a null or non-model document, and its result is only used
            // when it is not null.
            List<ExchangeStoreItem> invExchangeList = exchangeManager.ReadAssemblyExchange(doc);
            if (invExchangeList != null)
            {
                viewName = GetViewName(invExchangeList, exchangeItem, designViews);
            }

            return viewName;
        }
        /// <summary>
        /// Gets the name of the view
        /// </summary>
        /// <param name="localExchangeList">localExchangeList</param>
        /// <param name="exchangeItem">exchangeItem</param>
        /// <param name="views">views</param>
        /// <returns>Returns the name of the view</returns>
        public string GetViewName(List<ExchangeStoreItem> localExchangeList, ExchangeItem exchangeItem, DesignViewRepresentations views)
        {
            string viewRepresentation = null;
            if (localExchangeList == null || exchangeItem == null)
                return viewRepresentation;

            foreach (ExchangeStoreItem invExchangeElement in localExchangeList)
            {
                if (invExchangeElement.FileUrn == exchangeItem.FileURN)
                {
                    if (views != null)
                    {
                        foreach (DesignViewRepresentation view in views)
                        {
                            if (invExchangeElement.ViewID == view.Name)
                            {
                                view.Activate();
                                // Saves the Document field, not the views' own document; the two
                                // are the same when SetView is called with Document.
                                Document.Save2(true, Type.Missing);
                                viewRepresentation = view.Name;
                                return viewRepresentation;
                            }
                        }
                    }
                }
            }
            return viewRepresentation;
        }

        /// <summary>
        /// Three outcomes: with a stored entry for this file URN and readable model states, the
        /// stored state is activated and returned; with a stored list but no usable entry, the
        /// current active state is returned; with no stored list, an empty string. The out
        /// parameter always holds the state that was active before, or null.
        /// </summary>
        public string SetModelState(Document doc, ExchangeItem exchangeItem, out string activeModelState)
        {
            Cursor.Current = Cursors.WaitCursor;
            ModelStates modelStates = InventorGetModels.GetModelStates(doc);
            activeModelState = modelStates?.ActiveModelState?.Name;
            List<ExchangeStoreItem> localExchange = ExchangeReader.ReadAssemblyExchange(doc);
            if (localExchange != null)
            {
                ExchangeStoreItem invExchangeObj = localExchange.FirstOrDefault(item => item.FileUrn == exchangeItem.FileURN);
                if (invExchangeObj != null && modelStates != null)
                {
                    InventorGetModels.ActivateModelState(modelStates, invExchangeObj.ModelState);
                    return invExchangeObj.ModelState;
                }
                else
                {
                    return activeModelState;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Ends a run: the orientation goes back to "Y-Up" so the next initial export starts from
        /// the default, the collected metrics are logged through the SDK logger, and the metrics
        /// are cleared.
        /// </summary>
        internal void RunFinalize()
        {
            OrientationOfModel = "Y-Up";
            string metricsReport = Metrics.GetString();
            ((Client)Client).SDKOptions.Logger.Debug(metricsReport, nameof(RunFinalize));
            Metrics.ClearMetrics();
        }


        /// <summary>
        /// Rebuilds the exchange list shown to the user from the store. Each store entry becomes a
        /// DataExchange with only its non-null fields copied, the UI helper filters the list, and
        /// the result replaces LocalStorage. An empty store yields an empty list and clears
        /// LocalStorage.
        /// </summary>
        public override async Task<List<Autodesk.DataExchange.Core.Models.DataExchange>> GetExchangesAsync(ExchangeSearchFilter exchangeSearchFilter)
        {
            // Refreshed so later operations act on the document the user is looking at.
            Document = InventorApp.ActiveDocument;
            List<ExchangeStoreItem> exchangeStoreItems = ExchangeStateManager.Instance.Exchanges.ToList();
            List<Autodesk.DataExchange.Core.Models.DataExchange> exchanges = new List<Autodesk.DataExchange.Core.Models.DataExchange>();
            List<Autodesk.DataExchange.Core.Models.DataExchange> validExchanges = new List<Autodesk.DataExchange.Core.Models.DataExchange>();
            if (exchangeStoreItems.Count > 0)
            {
                foreach (ExchangeStoreItem Exchange in exchangeStoreItems)
                {
                    Autodesk.DataExchange.Core.Models.DataExchange exchange = new Autodesk.DataExchange.Core.Models.DataExchange();
                    if (Exchange.CollectionID != null)
                    {
                        exchange.CollectionID = Exchange.CollectionID;
                    }
                    if (Exchange.ExchangeID != null)
                    {
                        exchange.ExchangeID = Exchange.ExchangeID;
                    }
                    if (Exchange.FileUrn != null)
                    {
                        exchange.FileURN = Exchange.FileUrn;
                    }
                    if (Exchange.FileVersionUrn != null)
                    {
                        exchange.FileVersionId = Exchange.FileVersionUrn;
                    }
                    if (Exchange.ProjectUrn != null)
                    {
                        exchange.ProjectURN = Exchange.ProjectUrn;
                    }
                    if (Exchange.FolderUrn != null)
                    {
                        exchange.FolderURN = Exchange.FolderUrn;
                    }
                    exchange.IsExchangeFromRead = Exchange.IsExchangeFromRead;
                    exchange.ExternalGuid = Exchange.ExternalGuid;
                    if (Exchange.HubId != null)
                    {
                        exchange.HubId = Exchange.HubId;
                    }
                    if (Exchange.HubRegion != null)
                    {
                        exchange.HubRegion = Exchange.HubRegion;
                    }
                    exchange.IsExchangeVisible = Exchange.IsExchangeVisible;

                    // An unparseable or empty creation time falls back to the current time.
                    exchange.CreateTime = !string.IsNullOrEmpty(Exchange.CreatedDateTime) && DateTime.TryParse(Exchange.CreatedDateTime, out DateTime createdTime) ? createdTime : DateTime.Now;
                    // Update time prefers the modified time. An empty modified time falls back to
                    // the parsed creation time, then to now. A modified time that is present but
                    // unparseable goes straight to now, without trying the creation time.
                    exchange.Updated = !string.IsNullOrEmpty(Exchange.ModifiedDateTime) ? (DateTime.TryParse(Exchange.ModifiedDateTime, out DateTime updatedTime) ? updatedTime : DateTime.Now) : !string.IsNullOrEmpty(Exchange.CreatedDateTime) && DateTime.TryParse(Exchange.CreatedDateTime, out DateTime createdtime) ? createdtime : DateTime.Now;

                    exchanges.Add(exchange);
                }
                // The empty validExchanges list is passed in and replaced by the helper's result.
                validExchanges = await clientUI.GetValidExchangesAsync(exchangeSearchFilter, validExchanges, exchanges, exchangeStoreItems);
            }
            LocalStorage = validExchanges;
            return validExchanges;
        }


        /// <summary>
        /// Removes matching entries from the store and deletes the assembly-level attribute set for
        /// each file URN, but leaves sketches and geometry in place. A null list returns at once
        /// without a storage update. After an exception the IDs removed so far are still returned
        /// and the storage update still runs.
        /// </summary>
        public async Task<IEnumerable<string>> UnloadExchangesAsyncDeleteElement(List<ExchangeItem> exchanges)
        {
            List<string> unloadedExchanges = new List<string>();
            try
            {
                if (exchanges == null)
                    return unloadedExchanges;


                foreach (ExchangeItem exchangesItem in exchanges)
                {
                    ExchangeStoreItem invExchange = ExchangeStateManager.Instance.Exchanges.FirstOrDefault(x => x.ExchangeID == exchangesItem.ExchangeID);
                    if (invExchange != null)
                    {

                        ExchangeStateManager.Instance.Exchanges.Remove(invExchange);
                        unloadedExchanges.Add(invExchange.ExchangeID);
                        // Refreshed for each exchange so the attribute set is removed from the
                        // document that is active at that moment.
                        Document = InventorApp.ActiveDocument;
                        ExchangeCreator.DeleteAssemblyLevelAttributeSet(this.Document, exchangesItem.FileURN);
                    }
                }

            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, nameof(UnloadExchangesAsyncDeleteElement));
            }
            UpdateLocalStorage();
            // The list is complete before the task starts; Task.Run only wraps the lazy projection
            // into a task.
            return await Task.Run(() => unloadedExchanges.Select(n => n));
        }
        /// <summary>
        ///  Gets the exchanges that are not among the valid exchanges.
        /// </summary>
        internal List<ExchangeItem> GetInvalidExchanges(List<Autodesk.DataExchange.Core.Models.DataExchange> dataExchanges, List<Autodesk.DataExchange.Core.Models.DataExchange> validExchanges)
        {
            List<ExchangeItem> invalidExchanges = new List<ExchangeItem>();
            foreach (Autodesk.DataExchange.Core.Models.DataExchange dataExchange in dataExchanges)
            {
                if (!validExchanges.Exists(ex => ex.ExchangeID == dataExchange.ExchangeID))
                {
                    invalidExchanges.Add(new ExchangeItem()
                    {
                        ExchangeID = dataExchange.ExchangeID,
                        Name = dataExchange.ExchangeTitle,
                        FileURN = dataExchange.FileURN
                    });
                }
            }
            return invalidExchanges;
        }

        /// <summary>
        /// Saves the document
        /// </summary>
        /// <param name="document">Inventor document</param>
        public bool SaveDocument(Document document)
        {
            try
            {
                if (document is null)
                    return false;

                if (string.IsNullOrWhiteSpace(document.FullFileName))
                    return true;

                if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    ComponentOccurrences occurrences = (document as AssemblyDocument).ComponentDefinition.Occurrences;
                    bool allSubDocumentsSaved = true;
                    foreach (ComponentOccurrence item in occurrences)
                    {
                        string occurrenceName = OccurrenceComHelper.SafeDisplayName(item);
                        try
                        {
                            if (OccurrenceComHelper.IsUnresolvedReference(item, out string? referenceFailure))
                            {
                                if (referenceFailure != null)
                                {
                                    StandardAddInServer.Logger?.Error(string.Format("SaveDocument: could not read reference descriptor of '{0}' ({1}). Skipping.", occurrenceName, referenceFailure), nameof(SaveDocument));
                                }
                                else
                                {
                                    StandardAddInServer.Logger?.Warning(string.Format("SaveDocument: skipping unresolved occurrence '{0}' (broken file reference).", occurrenceName), nameof(SaveDocument));
                                }
                                continue;
                            }
                            // A nested assembly that has a file name hands its own occurrences to
                            // SaveOccurrences, whose failures count against this save.
                            if (item.ReferencedDocumentDescriptor?.ReferencedDocument is AssemblyDocument asmDoc && !string.IsNullOrWhiteSpace(asmDoc.FullFileName))
                            {
                                AssemblyComponentDefinition asmDef = asmDoc.ComponentDefinition;
                                if (!SaveOccurrences(asmDef.Occurrences))
                                    allSubDocumentsSaved = false;
                            }

                            if (item.ReferencedDocumentDescriptor?.ReferencedDocument is PartDocument partDoc)
                            {
                                // Only dirty parts that already have a file name are saved.
                                if(partDoc.Dirty && !string.IsNullOrWhiteSpace(partDoc.FullFileName))
                                    partDoc.Save2(true, Type.Missing);
                            }
                        }
                        catch (COMException comEx)
                        {
                            StandardAddInServer.Logger?.Error(string.Format("SaveDocument: COM error saving occurrence '{0}' (HRESULT 0x{1:X8}): {2}.", occurrenceName, comEx.HResult, comEx.Message), nameof(SaveDocument));
                            allSubDocumentsSaved = false;
                        }
                        catch (Exception ex)
                        {
                            StandardAddInServer.Logger?.Error(string.Format("SaveDocument: error saving occurrence '{0}': {1}.", occurrenceName, ex.Message), nameof(SaveDocument));
                            allSubDocumentsSaved = false;
                        }
                    }
                    // Saving the parent after a failed child could store references that are out
                    // of step with its children, so the parent save is skipped.
                    if (!allSubDocumentsSaved)
                    {
                        StandardAddInServer.Logger?.Warning("SaveDocument: one or more referenced documents failed to save; skipping parent save and reporting failure.", nameof(SaveDocument));
                        return false;
                    }
                    // Save2 with true also asks Inventor to save dependents.
                    document.Save2(true, Type.Missing);
                }
                // An assembly cannot match this pattern, so only part documents reach this save,
                // and only when dirty.
                if (document is PartDocument partDocument && partDocument.Dirty)
                {
                    partDocument.Save2(true, Type.Missing);
                }
                return true;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Save nested sub-occurrences of an assembly.
        /// </summary>
        public bool SaveOccurrences(ComponentOccurrences subOccurrences)
        {
            if (subOccurrences is null)
                return true;

            bool allSubDocumentsSaved = true;
            foreach (ComponentOccurrence item in subOccurrences)
            {
                string itemName = OccurrenceComHelper.SafeDisplayName(item);
                try
                {
                    if (OccurrenceComHelper.IsUnresolvedReference(item, out string? referenceFailure))
                    {
                        if (referenceFailure != null)
                        {
                            StandardAddInServer.Logger?.Error(string.Format("SaveOccurrences: could not read reference descriptor of '{0}' ({1}). Skipping.", itemName, referenceFailure), nameof(SaveOccurrences));
                        }
                        else
                        {
                            StandardAddInServer.Logger?.Warning(string.Format("SaveOccurrences: skipping unresolved occurrence '{0}' (broken file reference).", itemName), nameof(SaveOccurrences));
                        }
                        continue;
                    }
                    Document? document = item.ReferencedDocumentDescriptor?.ReferencedDocument as Document;
                    if (document is not null)
                    {
                        if (string.IsNullOrWhiteSpace(document.FullFileName))
                            continue;
                        if (document is AssemblyDocument asmDoc)
                        {
                            AssemblyComponentDefinition asmDef = asmDoc.ComponentDefinition;

                            // Recursion carries failures up from any depth of subassemblies.
                            if (!SaveOccurrences(asmDef.Occurrences))
                                allSubDocumentsSaved = false;
                        }
                        else if (document is PartDocument partDoc && partDoc.Dirty)
                        {
                            partDoc.Save2(true, Type.Missing);
                        }
                    }
                }
                catch (COMException comEx)
                {
                    StandardAddInServer.Logger?.Error(string.Format("SaveOccurrences: COM error saving occurrence '{0}' (HRESULT 0x{1:X8}): {2}.", itemName, comEx.HResult, comEx.Message), nameof(SaveOccurrences));
                    allSubDocumentsSaved = false;
                }
                catch (Exception ex)
                {
                    StandardAddInServer.Logger?.Error(string.Format("SaveOccurrences: error saving occurrence '{0}': {1}.", itemName, ex.Message), nameof(SaveOccurrences));
                    allSubDocumentsSaved = false;
                }
            }
            return allSubDocumentsSaved;
        }

        //****************************************************************
        // ConnectorInventorModel.DeleteExchangeAsync
        //****************************************************************
        /// <summary>
        /// DeleteExchangeAsync.
        /// </summary>
        /// <param name="exchangeItem">exchangeItem</param>
        /// <returns>ResponseOfStatus.</returns>
        public override Task<bool> DeleteExchangeAsync(ExchangeItem exchangeItem)
        {

            try
            {
                // exchangeItem is dereferenced here, before the null check below, so a null item
                // reaches the catch block.
                ExchangeStoreItem invExchange = ExchangeStateManager.Instance.Exchanges.FirstOrDefault(x => x.ExchangeID == exchangeItem.ExchangeID);
                if (invExchange != null && exchangeItem != null)
                {
                    StandardAddInServer.Logger.Debug("Found Exchange in local store. Proceeding to remove", nameof(DeleteExchangeAsync));
                    ExchangeStateManager.Instance.Exchanges.Remove(invExchange);

                    ExchangeCreator.DeleteAssemblyLevelAttributeSet(Document, exchangeItem.FileURN);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                return Task.FromResult<bool>(false);
            }
            return Task.FromResult<bool>(true);
        }

        //****************************************************************
        // ConnectorInventorModel.UnloadExchangesAsync
        //****************************************************************
        /// <summary>
        /// UnloadExchangesAsync
        /// </summary>
        /// <param name="exchanges">List<ExchangeItem></param>
        public override Task<IEnumerable<string>> UnloadExchangesAsync(List<ExchangeItem> exchanges)
        {
            List<string> unloadedExchanges = new List<string>();

            StandardAddInServer.Logger.Debug("Starting Exchange Unloading.",nameof(UnloadExchangesAsync));
            try
            {
                if (exchanges != null)
                {
                    foreach (ExchangeItem exchangeItem in exchanges)
                    {
                        ExchangeStoreItem invExchange = ExchangeStateManager.Instance.Exchanges.FirstOrDefault(x => x.ExchangeID == exchangeItem.ExchangeID);
                        if (invExchange != null)
                        {

                            StandardAddInServer.Logger.Debug("Found Exchange in local store. Proceeding to remove", nameof(UnloadExchangesAsync));
                            // Sketches are deleted by exchange ID before the store entry is
                            // removed.
                            InventorApiService.DeleteSketch(exchangeItem.ExchangeID, InventorApp);
                            ExchangeStateManager.Instance.Exchanges.Remove(invExchange);
                            unloadedExchanges.Add(invExchange.ExchangeID);
                            ExchangeCreator.DeleteAssemblyLevelAttributeSet(Document, exchangeItem.FileURN);
                            UploadExchange(exchangeItem);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
            }
            return Task.Run(() => unloadedExchanges.Select(n => n));
        }
        /// <summary>
        /// Dispatches geometry removal by document type; other types or a null document do nothing,
        /// and the result is always true.
        /// </summary>
        internal bool UploadExchange(ExchangeItem exchangeItem)
        {
            if (this.Document is not null && this.Document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                UploadAssemblyExchange(exchangeItem);
            }
            else if (this.Document is not null && this.Document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                UploadPartExchange(exchangeItem);
            }
            return true;
        }
        /// <summary>
        /// Checks only the top-level occurrences of the assembly; a failure is logged and ends the
        /// loop.
        /// </summary>
        internal void UploadAssemblyExchange(ExchangeItem exchangeItem)
        {
            try
            {
                AssemblyDocument invDocument = this.Document as AssemblyDocument;
                foreach (ComponentOccurrence compOcc in invDocument.ComponentDefinition.Occurrences)
                {
                    UnloadOccurrence(exchangeItem, compOcc);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error in unloading geometry: {0}", ex.Message), nameof(UploadAssemblyExchange));
            }
        }
        /// <summary>
        /// Deletes an occurrence that matches the exchange by either rule: its ExchangeID attribute
        /// equals the exchange ID, or it is an associatively imported data exchange component whose
        /// URN tail equals the file URN. Both rules are tested on every occurrence, and errors are
        /// logged only.
        /// </summary>
        internal static void UnloadOccurrence(ExchangeItem exchangeItem, ComponentOccurrence compOcc)
        {
            try
            {
                if (compOcc.AttributeSets.NameIsUsed["ExchangeID"] && compOcc.AttributeSets["ExchangeID"]["ExchangeID"].Value.ToString() == exchangeItem.ExchangeID)
                {
                    compOcc.Delete();
                }
                if (compOcc.IsAssociativelyImported && compOcc.HasAssociativeImportedComponent)
                {
                    ImportedDataExchangeComponent? component = compOcc.ImportedComponent as ImportedDataExchangeComponent;
                    // The URN tail is the text after the last "=="; for example "a==b==c" gives
                    // "c", which is compared with the exchange's file URN.
                    if (component is not null && !string.IsNullOrEmpty(component.Urn) && component.Urn.ToString().Split(SplitByEquals, System.StringSplitOptions.None).LastOrDefault() == exchangeItem.FileURN)
                    {
                        compOcc.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in " + MethodBase.GetCurrentMethod().Name + ": " + ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Deletes imported components whose name, with ".stp" removed, appears inside the exchange
        /// ID. Each match is selected through the "PmDefault" browser pane and then the delete
        /// command runs. Example: "abc.stp" matches the ID "xyzabc". A component named only ".stp"
        /// becomes empty and matches every ID.
        /// </summary>
        private void UploadPartExchange(ExchangeItem exchangeItem)
        {
            try
            {
                PartDocument invDoc = this.Document as PartDocument;
                foreach (ImportedGenericComponent component in invDoc.ComponentDefinition.ReferenceComponents.ImportedComponents)
                {

                    string componentName = component.Name.Replace(".stp", string.Empty);
                    if (exchangeItem.ExchangeID.Contains(componentName))
                    {
                        invDoc.BrowserPanes["PmDefault"].GetBrowserNodeFromObject(component).DoSelect();
                        InventorApp.CommandManager.ControlDefinitions["AppDeleteCmd"].Execute();
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error in unloading the part geometry: {0}", ex.Message), nameof(UploadPartExchange));
            }
        }

        /// <summary>
        /// Builds a fresh element data model for a document with only sketch content. It adds one
        /// generic element with the document's base name and the ID "&lt;base name&gt;_Primitive",
        /// then attaches the converted sketch geometry with lengths in centimeters. Example:
        /// "Plate.ipt" gives the ID "Plate_Primitive" and the name "Plate". There is no await
        /// inside, so the method runs synchronously; errors are logged and rethrown.
        /// </summary>
        private async Task CreateExchangeOfPrimitiveGeometryAsync(SketchContent sketchContent, string description)
        {
            string docName = ((Document)InventorApp.ActiveDocument).DisplayName;
            string RootElementName = System.IO.Path.GetFileNameWithoutExtension(docName);
            string ElementName = System.IO.Path.GetFileNameWithoutExtension(docName)
                + "_Primitive";

            try
            {
                // Replacing CurrentElementDataModel here is what SyncPrimitivesAsync later
                // uploads.
                CurrentElementDataModel = ElementDataModel.Create(Client);
                List<ElementGeometry> newBRepGeometry = new List<ElementGeometry>();
                Element newElement;
                newElement = CurrentElementDataModel.AddElement(new ElementProperties(
                    elementId: ElementName,
                    name: RootElementName,
                    type: "_Generic",
                    family: "_Generic",
                    category: "_Generic",
                    transformation: null,
                    lengthUnit: UnitFactory.Centimeter,
                    displayLengthUnit: UnitFactory.Centimeter));
                newBRepGeometry = CreatePrimitiveElement(newBRepGeometry, sketchContent);
                int numGeom = newBRepGeometry.Count();
                // Every geometry is forced to centimeters to match the element's declared length
                // unit.
                for (int i = 0; i < numGeom; i++)
                {
                    newBRepGeometry[i].LengthUnit = UnitFactory.Centimeter;
                    newBRepGeometry[i].DisplayLengthUnit = UnitFactory.Centimeter;
                }

                CurrentElementDataModel.SetElementGeometry(newElement, newBRepGeometry);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error in adding primitive geometry: {0}", ex.Message), nameof(CreateExchangeOfPrimitiveGeometryAsync));
                throw;
            }
        }

        /// <summary>
        /// Replaces the primitive element in an existing model: every element whose ID contains
        /// "Primitive" is deleted, and a new element with fresh sketch geometry is added. The
        /// geometry is attached through CurrentElementDataModel, which is the model
        /// HandlePrimitiveExchangeAsync passes in. Unlike the create path, errors are logged and
        /// not rethrown.
        /// </summary>
        private async Task UpdateExchangeOfPrimitiveGeometryAsync(ElementDataModel currentElementDataModel, SketchContent sketchContent)
        {
            int deleteElement;
            try
            {
                string docName = ((Document)InventorApp.ActiveDocument).DisplayName;
                string RootElementName = System.IO.Path.GetFileNameWithoutExtension(docName);
                string ElementName = System.IO.Path.GetFileNameWithoutExtension(docName) + "_Primitive";
                deleteElement = 0;
                // ToList takes a snapshot, so deleting elements does not change the sequence being
                // iterated.
                currentElementDataModel.Elements.ToList().ForEach(element =>
                {
                    // Any ID containing "Primitive" is removed, including the "_Primitive" element
                    // added on earlier runs.
                    if (element.Id.Contains("Primitive"))
                    {
                        currentElementDataModel.DeleteElement(element.Id);
                        deleteElement++;
                    }
                });
                List<ElementGeometry> newBRepGeometry = new List<ElementGeometry>();
                Element newElement;
                newElement = currentElementDataModel.AddElement(new ElementProperties(
                    elementId: ElementName,
                    name: RootElementName,
                    type: "_Generic",
                    family: "_Generic",
                    category: "_Generic",
                    transformation: null,
                    lengthUnit: UnitFactory.Centimeter,
                    displayLengthUnit: UnitFactory.Centimeter));
                newBRepGeometry = CreatePrimitiveElement(newBRepGeometry, sketchContent);
                int numGeom = newBRepGeometry.Count();
                for (int i = 0; i < numGeom; i++)
                {
                    newBRepGeometry[i].LengthUnit = UnitFactory.Centimeter;
                    newBRepGeometry[i].DisplayLengthUnit = UnitFactory.Centimeter;
                }

                CurrentElementDataModel.SetElementGeometry(newElement, newBRepGeometry);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Converts sketch content into primitive geometries and appends them to the given list.
        /// All lines form one geometry, circles, ellipses and arcs form a second, and each point
        /// becomes its own geometry. Example: three lines, one circle and two points give four
        /// geometries. An error inside the try is logged and the partial list is returned.
        /// </summary>
        public List<ElementGeometry> CreatePrimitiveElement(List<ElementGeometry> newBRepGeometryLocal, SketchContent sketchContent, Autodesk.DataExchange.DataModels.RenderStyle renderStyle = null)
        {

            Autodesk.DataExchange.DataModels.RenderStyle newStyle = new Autodesk.DataExchange.DataModels.RenderStyle
            {
                Name = "Common Render Style",
                RGBA = new Autodesk.DataExchange.DataModels.RGBA() { Red = 255, Blue = 0, Green = 0, Alpha = 255 },
                Transparency = 1
            };

            WritePrimitives.WritePrimitives writePrimitives = new WritePrimitives.WritePrimitives();

            GeometryContainer GeomContainerLine2d = new GeometryContainer();
            // Built before the try block, so a failure while converting curves propagates to the
            // caller.
            GeometryContainer GeomContainerArc2d = CreateGeometryWithGeometryContainer(sketchContent.Circles, sketchContent.Arcs, sketchContent.Ellipses);
            // Geometry
            try
            {
                ElementGeometry newTransientBrepGeometry;
                foreach (SketchLine oSketchLine in sketchContent.Lines)
                {
                    Autodesk.GeometryPrimitives.Data.Line Line = WritePrimitives.WritePrimitives.CreateLine(oSketchLine);
                    GeomContainerLine2d.Curves.Add(Line);
                }

                // An empty line container adds no geometry, so no empty curve set is sent.
                if (GeomContainerLine2d.Curves.Count > 0 && sketchContent.Lines.Any())
                {
                    newTransientBrepGeometry = ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(GeomContainerLine2d, newStyle));
                    newBRepGeometryLocal.Add(newTransientBrepGeometry);
                }

                if (GeomContainerArc2d.Curves.Count > 0)
                    newBRepGeometryLocal.Add(ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(GeomContainerArc2d, newStyle)));
                foreach (SketchPoint oSketchPoint in sketchContent.Points)
                {
                    newTransientBrepGeometry = WritePrimitives.WritePrimitives.CreatePoint(oSketchPoint, newStyle);
                    newBRepGeometryLocal.Add(newTransientBrepGeometry);
                }

            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
            }
            return newBRepGeometryLocal;
        }

        /// <summary>
        /// Collects circles, then ellipses, then arcs into one container; empty inputs give an
        /// empty container, which the caller skips.
        /// </summary>
        private static GeometryContainer CreateGeometryWithGeometryContainer(IEnumerable<SketchCircle> list_SketchCircle, IEnumerable<SketchArc> list_SketchArc, IEnumerable<SketchEllipse> list_SketchEllipses)
        {
            GeometryContainer oGeometryContainer = new GeometryContainer();
            foreach (SketchCircle oSketchCircle in list_SketchCircle)
            {
                oGeometryContainer.Curves.Add(WritePrimitives.WritePrimitives.CreateCircle(oSketchCircle));
            }
            foreach (SketchEllipse oSketchEllipse in list_SketchEllipses)
            {
                Autodesk.GeometryPrimitives.Data.Ellipse selectedEllipse = WritePrimitives.WritePrimitives.CreateEllipse(oSketchEllipse);
                oGeometryContainer.Curves.Add(selectedEllipse);
            }
            foreach (SketchArc oSketchArc in list_SketchArc)
            {
                Autodesk.GeometryPrimitives.Data.Curve selectedArc = WritePrimitives.WritePrimitives.CreateCurve(oSketchArc);
                oGeometryContainer.Curves.Add(selectedArc);
            }
            return oGeometryContainer;
        }

        /// <summary>
        /// Gets the occurence list recursive
        /// </summary>
        /// <param name="occurrences">occurences</param>
        public void GetOccurrencesRecursive(
    ComponentOccurrences occurrences,
    ConcurrentDictionary<string, NameValueCollection> componentData,
    ConcurrentBag<ComponentOccurrence> allOccurrences)
        {
            // Converts the COM collection to a list and hands it to the private walk.
            GetOccurrencesRecursive(OccurrenceComHelper.ToList(occurrences), componentData, allOccurrences);
        }

        /// <summary>
        /// Depth-first walk that records every visible, unsuppressed and resolved occurrence in
        /// allOccurrences. For the first occurrence of each document display name it reads
        /// parameters into componentData. A suppressed or hidden occurrence is skipped together
        /// with its whole subtree. Errors on one occurrence are logged and the walk continues with
        /// its siblings.
        /// </summary>
        private void GetOccurrencesRecursive(
            List<ComponentOccurrence>? occurrences,
            ConcurrentDictionary<string, NameValueCollection> componentData,
            ConcurrentBag<ComponentOccurrence> allOccurrences)
        {
            if (occurrences is null)
                return;
            foreach (ComponentOccurrence occurrence in occurrences)
            {
                string safeName = OccurrenceComHelper.SafeDisplayName(occurrence);
                try
                {
                    if (occurrence.Suppressed || !occurrence.Visible)
                        continue;
                    // A broken-file reference cannot be walked or have its properties
                    // read. Record an error or a warning, then skip it.
                    if (OccurrenceComHelper.IsUnresolvedReference(occurrence, out string? referenceFailure))
                    {
                        if (referenceFailure != null)
                        {
                            StandardAddInServer.Logger?.Error(string.Format("ConnectorInventorModel: could not read reference descriptor of '{0}' ({1}). Skipping.", safeName, referenceFailure), nameof(GetOccurrencesRecursive));
                        }
                        else
                        {
                            StandardAddInServer.Logger?.Warning(string.Format("ConnectorInventorModel: skipping unresolved occurrence '{0}' (broken file reference).", safeName), nameof(GetOccurrencesRecursive));
                        }
                        continue;
                    }
                    // Added before the document is read, so an occurrence whose definition
                    // document cannot be read still appears in the bag.
                    allOccurrences.Add(occurrence);
                    Document? childDocument = null;
                    try
                    {
                        childDocument = occurrence.Definition?.Document as Document;
                    }
                    catch (COMException comEx)
                    {
                        StandardAddInServer.Logger?.Warning(string.Format("Error in recursive process: could not read Definition.Document of '{0}' (HRESULT 0x{1:X8}): {2}. Skipping properties for this occurrence.", safeName, comEx.HResult, comEx.Message), nameof(GetOccurrencesRecursive));
                    }
                    if (childDocument is not null)
                    {
                        // GetOrAdd keeps the first reading per document. Example: "Bolt:1" and
                        // "Bolt:2" of "Bolt.ipt" produce one entry, "Bolt.ipt", read from
                        // "Bolt:1".
                        componentData.GetOrAdd(childDocument.DisplayName, _ =>
                        {
                            NameValueCollection parameterList = new NameValueCollection();
                            NameValueCollection instParameterList = ProcessProperties.InvParameterList(occurrence);
                            parameterList.Add(instParameterList);
                            return parameterList;
                        });
                    }
                    // A failed sub-occurrence read skips only that subtree; the occurrence itself
                    // is already recorded.
                    if (OccurrenceComHelper.TryGetSubOccurrences(occurrence, out ComponentOccurrencesEnumerator? subOccurrencesCom, out int subCount, out string? subFailure))
                    {
                        if (subCount > 0)
                        {
                            GetOccurrencesRecursive(OccurrenceComHelper.ToList(subOccurrencesCom), componentData, allOccurrences);
                        }
                    }
                    else
                    {
                        StandardAddInServer.Logger?.Warning(
                            string.Format("Error in recursive process: could not read SubOccurrences of '{0}' ({1}). Skipping subtree.", safeName, subFailure), nameof(GetOccurrencesRecursive));
                    }
                }
                catch (COMException comEx)
                {
                    StandardAddInServer.Logger?.Error(string.Format("Error in recursive process: COM error walking occurrence '{0}' (HRESULT 0x{1:X8}): {2}. Skipping.", safeName, comEx.HResult, comEx.Message), nameof(GetOccurrencesRecursive));
                }
                catch (Exception ex)
                {
                    StandardAddInServer.Logger?.Error(string.Format("Error in recursive process: error walking occurrence '{0}': {1}. Skipping.", safeName, ex.Message), nameof(GetOccurrencesRecursive));
                }
            }
        }

        /// <summary>
        /// Makes nested occurrences transparent when their names contain any of the given names.
        /// Only sub-occurrences are tested, at every depth below the given occurrences, never the
        /// given occurrences themselves. Screen updating is switched on at the end of every call,
        /// including recursive ones. Errors outside the per-occurrence handler are logged and
        /// rethrown.
        /// </summary>
        public void CheckSubOccurrences(IEnumerable<ComponentOccurrence> occurrences, List<string> occuranceName)
        {
            try
            {
                if (occurrences is null)
                    return;
                foreach (ComponentOccurrence occurrence in occurrences)
                {
                    if (!OccurrenceComHelper.TryGetSubOccurrences(occurrence, out ComponentOccurrencesEnumerator? subOccurrencesCom, out int subCount, out string? subFailure))
                    {
                        StandardAddInServer.Logger?.Warning(string.Format("CheckSubOccurrences: could not read SubOccurrences of '{0}' ({1}). Skipping subtree.", OccurrenceComHelper.SafeDisplayName(occurrence), subFailure), nameof(CheckSubOccurrences));
                        continue;
                    }
                    if (subCount != 0)
                    {
                        foreach (ComponentOccurrence subOccurrence in subOccurrencesCom)
                        {
                        string subName = OccurrenceComHelper.SafeDisplayName(subOccurrence);
                        try
                        {
                                if (OccurrenceComHelper.IsUnresolvedReference(subOccurrence, out string? referenceFailure))
                                {
                                    if (referenceFailure != null)
                                    {
                                        StandardAddInServer.Logger?.Error(string.Format("CheckSubOccurrences: could not read reference descriptor of '{0}' ({1}). Skipping.", subName, referenceFailure), nameof(CheckSubOccurrences));
                                    }
                                    else
                                    {
                                        StandardAddInServer.Logger?.Warning(string.Format("CheckSubOccurrences: skipping unresolved occurrence '{0}' (broken file reference).", subName), nameof(CheckSubOccurrences));
                                    }
                                    continue;
                                }
                                // Substring test: "Bolt" matches "Bolt:1" and "AnchorBolt:2"; an
                                // empty name list matches nothing.
                                if (occuranceName.Any(name => subName.Contains(name)))
                                {
                                    subOccurrence.Transparent = true;
                                }
                                if (OccurrenceComHelper.TryGetSubOccurrences(subOccurrence, out ComponentOccurrencesEnumerator? subSubOccurrences, out int subSubCount, out string? subSubFailure) && subSubCount > 0)
                                {
                                    // A null enumerator is passed through as null, and the
                                    // recursive call then returns at once.
                                    CheckSubOccurrences(subSubOccurrences != null ? subSubOccurrences.Cast<ComponentOccurrence>() : null!, occuranceName);
                                }
                            }
                            catch (COMException comEx)
                            {
                                StandardAddInServer.Logger?.Error(string.Format("CheckSubOccurrences: COM error on occurrence '{0}' (HRESULT 0x{1:X8}): {2}. Skipping.", subName, comEx.HResult, comEx.Message), nameof(CheckSubOccurrences));
                            }
                            catch (Exception ex)
                            {
                                StandardAddInServer.Logger?.Error(string.Format("CheckSubOccurrences: error on occurrence '{0}': {1}. Skipping.", subName, ex.Message), nameof(CheckSubOccurrences));
                            }
                        }
                    }
                }
                InventorApp.ScreenUpdating = true;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message,nameof(CheckSubOccurrences));
                throw;
            }
        }

        /// <summary>
        /// Shared separator for taking the file URN tail of imported component URNs.
        /// </summary>
        private readonly static string[] SplitByEquals = new string[] { "==" };

        /// <summary>
        /// Returns a name not yet used by the assembly's top-level occurrences. A free name is
        /// returned unchanged; otherwise ":1", ":2" and so on are tried in turn. Example: with
        /// "Bolt" and "Bolt:1" taken, the result is "Bolt:2". A null document or occurrence
        /// collection returns the name unchanged.
        /// </summary>
        public static string IncreaseOccurrenceNumber(string elementName, AssemblyDocument assemblyDocument)
        {
            ComponentOccurrences? occurrences = assemblyDocument?.ComponentDefinition?.Occurrences;
            if (occurrences == null)
            {
                return elementName;
            }

            HashSet<string> names = new HashSet<string>(occurrences.Cast<ComponentOccurrence>().Select(o => o.Name));

            if (!names.Contains(elementName))
            {
                return elementName;
            }

            int counter = 1;
            string candidateName;
            do
            {
                candidateName = $"{elementName}:{counter++}";

            } while (names.Contains(candidateName));

            return candidateName;
        }

        /// <summary>
        /// Returns a copy so callers cannot change LocalStorage through the result; it is null only
        /// when LocalStorage was set to null.
        /// </summary>
        public override List<Autodesk.DataExchange.Core.Models.DataExchange> GetCachedExchanges()
        {
            List<Autodesk.DataExchange.Core.Models.DataExchange> list = LocalStorage;
            if (list == null)
            {
                return null;
            }
            return list.ToList();
        }

        /// <summary>
        /// Shows or hides each stored exchange's content inside one transaction named "Import
        /// Exchange", so the change can be undone as one step. Each matching exchange gets the
        /// visible flag, and its assembly occurrences and sketches, and its part sketches, get the
        /// same visibility. IDs not in the store are ignored. On error the transaction is aborted
        /// and the exception rethrown.
        /// </summary>
        public override Task<bool> SetExchangeVisibilityAsync(List<string> exchangeIds, bool visible)
        {
            const string transactionName = "Import Exchange";

            Transaction inTransaction = InventorApp.TransactionManager.StartTransaction(InventorApp.ActiveDocument, transactionName);
            try
            {
                foreach (string exchangeId in exchangeIds)
                {
                    ExchangeStoreItem currentExchange = ExchangeStateManager.Instance.Exchanges.Find(n => n.ExchangeID == exchangeId);
                    if (currentExchange != null)
                    {
                        currentExchange.IsExchangeVisible = visible;
                        (List<ImportedComponent>, List<Sketch>) partModelResult = GetPartFromExchange(currentExchange);
                        (List<ComponentOccurrence>, List<Sketch>) assemModelResult = GetAssemblyFromExchange(currentExchange);
                        if (assemModelResult.Item1 is List<ComponentOccurrence> )
                        {
                            foreach (var occurrences in assemModelResult.Item1)
                            {
                                occurrences.Visible = visible;
                            }
                        }
                        if (assemModelResult.Item2 is List<Sketch> partSketches) 
                        {
                            foreach (var sketches in partSketches)
                            {
                                sketches.Visible = visible;
                            }
                        }

                        if (partModelResult.Item2 is List<Sketch> assemblySketches) 
                        {
                            foreach (var sketches in assemblySketches)
                            {
                                sketches.Visible = visible;
                            }
                        }
                    }
                }

                // The transaction ends before the store is written, and the written store includes
                // the changed visibility flags.
                inTransaction.End();
                UpdateLocalStorage();
            }
            catch (Exception ex)
            {
                inTransaction.Abort();
                throw ex;
            }

            return Task.FromResult<bool>(true);
        }
#endregion  // "Public Methods"
#region"Upload 2.0"

        /// <summary>
        /// Converter upload path. It requests a fulfillment, gathers the token, query URL,
        /// orientation, template transform and proxy, and runs the converter. When the converter
        /// succeeds it parses the converter's output, attaches parameters (which rebuilds
        /// CurrentElementDataModel), syncs and finishes the fulfillment. A null item returns at
        /// once; when the converter reports failure the method ends without further steps. Every
        /// exception is logged and rethrown.
        /// </summary>
        public async Task UploadInvToFDXAsync(ExchangeItem exchangeItem, string workflow, CancellationToken cancellationToken)
        {
            try
            {
                if (exchangeItem is null)
                    return;

                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() +
                                                         ":UploadInvToFDX", null);
                // The identifier is built once and reused for the fulfillment, parsing, sync and
                // finish calls.
                DataExchangeIdentifier exchangeIdentifier = FDXApiService.CreateExchangeIdentifier(exchangeItem);

                cancellationToken.ThrowIfCancellationRequested();

                // The fulfillment must exist before the converter runs, since its ID is the first
                // converter argument and is later finished.
                var fulfillmentId = await clientUI.GetFulfillmentAsync(exchangeIdentifier);

                cancellationToken.ThrowIfCancellationRequested();

                Cursor.Current = Cursors.WaitCursor;
                var authToken = AddinNETFramework.A360LoginManager.GetInstance().GetOAuth2AccessToken();
                // Query URL that filters exchanges by this exchange's file URN.
                var url = FdxAPIBaseURL + "v1/exchanges?filters=attribute.exchangeFileUrn==" + exchangeItem.FileURN;
                var document = Document.FullFileName;
                // Initial workflows use the current OrientationOfModel; update workflows reuse the
                // orientation stored for the file URN.
                var geomType = GetModelOrientation(workflow, exchangeItem);
                string templatePath;
                // Template values are rounded to six decimals and joined with ", "; for example 1
                // and 0.1234567 give "1, 0.123457". An empty sequence makes Aggregate throw
                // InvalidOperationException.
                var transform = InventorGetModels.ReadTemplate(out templatePath, Document, geomType, InventorApp).Select(n => Math.Round(n, 6).ToString()).Aggregate((a, b) => a + ", " + b);

                cancellationToken.ThrowIfCancellationRequested();

                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() +
                                                         ":InvokeInvConverter", null);                  
                // A proxy URL is passed only when a system proxy exists, the base URL parses as
                // absolute and the proxy does not bypass it; otherwise an empty string is passed.
                var system = SystemProxyResolver.GetProxy();
                string? proxyUrl = string.Empty;
                if (system != null && Uri.TryCreate(FdxAPIBaseURL, UriKind.Absolute, out var api_uri) && !system.IsBypassed(api_uri))
                {
                    proxyUrl = system.GetProxy(api_uri)?.ToString();
                }
                else
                {
                    proxyUrl = string.Empty;
                }
                StandardAddInServer.Logger?.Information($"proxyUrl -> {proxyUrl}", nameof(UploadInvToFDXAsync));
                // Positional argument array for the converter: fulfillment ID, token, URL,
                // workflow, transform, template path, orientation, proxy.
                var params_array = new string[] { fulfillmentId, authToken, url, workflow, transform, templatePath, geomType, proxyUrl };

                // The converter also replaces the static SkippedElements list with the elements it
                // skipped in this run.
                bool paramsValues = InventorExternalApp.InvokeInvConverter(InventorApp, Document, params_array, out SkippedElements);

                Metrics.StopTracking(start + MethodBase.GetCurrentMethod()?.ToString() +
                                                         ":InvokeInvConverter", null);

                cancellationToken.ThrowIfCancellationRequested();

                if (paramsValues)
                {
                    // A null result skips parameters, sync and finish, but the stop metric below
                    // is still recorded.
                    ExchangeData? responseExchange = await ParseExchangeDataAsync(workflow, exchangeIdentifier, exchangeItem.HubRegion, cancellationToken);

                    cancellationToken.ThrowIfCancellationRequested();

                    if (responseExchange != null)
                    {
                        await UpdateExchangeByAddingParameterAsync(responseExchange, exchangeItem);

                        cancellationToken.ThrowIfCancellationRequested();

                        // Guards against the case where UpdateExchangeByAddingParameterAsync
                        // returned early and no model exists to sync.
                        if (CurrentElementDataModel == null)
                        {
                            StandardAddInServer.Logger.Error("CurrentElementDataModel is null after UpdateExchangeByAddingParameterAsync. Skipping sync.", nameof(UploadInvToFDXAsync));
                            return;
                        }

                        bool syncExchangeDataAsync = await SyncDataExchangeAsync(exchangeIdentifier, CurrentElementDataModel, fulfillmentId, cancellationToken);

                        cancellationToken.ThrowIfCancellationRequested();

                        // Outcomes: sync succeeded means finish; sync failed on a part document
                        // still means finish; sync failed on an assembly means throw; any other
                        // document type with a failed sync does neither.
                        if (syncExchangeDataAsync
                            || (!syncExchangeDataAsync && Document.DocumentType == DocumentTypeEnum.kPartDocumentObject))
                        {
                            await FinishFulfillmentAsync(exchangeIdentifier, fulfillmentId);

                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        else if (!syncExchangeDataAsync && Document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                        {
                            throw new System.InvalidOperationException("Failed In Sync");
                        }
                    }
                    Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":UploadInvToFDX", null);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Retrieves the model orientation for a given exchange item.
        /// </summary>
        internal static string GetModelOrientation(string workflow, ExchangeItem exchangeItem)
        {
            string orientationValue = string.Empty;

            if (workflow == "initial")
            {
                orientationValue = OrientationOfModel;
            }
            else
            {
                ExchangeStoreItem exchangeObj = ExchangeStateManager
                    .Instance
                    .Exchanges
                    .Where(_exchangeItem => _exchangeItem.FileUrn == exchangeItem.FileURN)
                    .FirstOrDefault();

                if (exchangeObj != null)
                {
                    orientationValue = exchangeObj.ModelOrientation;
                }
            }
            return orientationValue;
        }
        /// <summary>
        /// Reads the converter's log output next to the document and turns it into exchange data.
        /// "update" starts from the exchange data cached in SDK storage under the exchange ID and
        /// applies "&lt;full file name&gt;.fdxUpdateConsumer.log" to it. Every other workflow
        /// parses "&lt;full file name&gt;.fdxConsumer.log" from scratch. A null identifier returns
        /// null.
        /// </summary>
        internal async Task<ExchangeData?> ParseExchangeDataAsync(string workflow, DataExchangeIdentifier exchangeIdentifier, string region,
            CancellationToken cancellationToken)
        {
            if (exchangeIdentifier is null)
                return null;

            // An empty region only logs a warning; parsing still goes ahead.
            if (string.IsNullOrEmpty(region))
            {
                StandardAddInServer.Logger?.Warning(
                    "ParseExchangeDataAsync: HubRegion is empty for exchange " + exchangeIdentifier.ExchangeId +
                    "; the SDK will fall back to its default, non-region-routed client.",
                    nameof(ParseExchangeDataAsync));
            }

            Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":ParseExchangeData", null);
            ExchangeData? exchangeData = null;
            ExchangeDataHelper exchange = new ExchangeDataHelper();
            string updateExchangeFile;

            if (workflow == "update")
            {
                updateExchangeFile = Document.FullFileName + ".fdxUpdateConsumer.log";
                try
                {
                    // The cache read here is the entry FinishFulfillmentAsync writes after a
                    // successful upload; a failed read is logged and parsing continues with null
                    // data.
                    exchangeData = ((Client)Client).SDKOptions.Storage.Get<ExchangeData?>(exchangeIdentifier.ExchangeId,true);

                    cancellationToken.ThrowIfCancellationRequested();
                }
                catch (Exception ex)
                {
                    StandardAddInServer.Logger.Error(ex);
                }
                exchangeData = await exchange.ParseUpdateATFJSON(updateExchangeFile, exchangeData, region, cancellationToken);

                cancellationToken.ThrowIfCancellationRequested();
            }
            else
            {
                updateExchangeFile = Document.FullFileName + ".fdxConsumer.log";
                exchangeData = await exchange.ParseATFJSON(updateExchangeFile, region, cancellationToken);

                cancellationToken.ThrowIfCancellationRequested();
            }

            Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":ParseExchangeData", null);
            return exchangeData;
        }
        /// <summary>
        /// Sends the model's exchange data to the service under the fulfillment. It returns true
        /// only when the sync completes and no cancellation is pending. Every exception, including
        /// the cancellation thrown after the sync, is logged and reported as false.
        /// </summary>
        internal async Task<bool> SyncDataExchangeAsync(DataExchangeIdentifier exchangeIdentifier, ElementDataModel elementDataModel, string fulfillmentId, CancellationToken cancellationToken)
        {
            try
            {
                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":SyncDataExchange", null);

                await ((Client)Client).SyncExchangeDataAsync(exchangeIdentifier, elementDataModel.ExchangeData, fulfillmentId, cancellationToken);

                Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":SyncDataExchange", null);

                cancellationToken.ThrowIfCancellationRequested();

                return true;
            }
            catch (Exception ex)
            {
                _sDKOptions?.Logger?.Error("Error for Sync Exchange Data: " + ex.Message, nameof(SyncDataExchangeAsync));
                StandardAddInServer.Logger?.Error(
                    $"SyncExchangeDataAsync failed. Exception type: {ex.GetType().Name}, " +
                    $"Method: {ex.TargetSite?.Name}, Message: {ex.Message}",
                    nameof(SyncDataExchangeAsync));
                return false;
            }

        }
        /// <summary>
        /// Completes an upload: it finishes the fulfillment, polls until it completes and reads the
        /// exchange revisions. It then marks CurrentElementDataModel's exchange data as being at
        /// the first listed revision and stores that data in SDK storage under the exchange ID for
        /// the next update parse. A null identifier returns at once; errors are logged and
        /// rethrown.
        /// </summary>
        public async Task FinishFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId)
        {
            try
            {
                if (exchangeIdentifier is null) 
                    return;
                    
                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":FinishFulfillment", null);

                await ((Client)Client).FinishFulfillmentAsync(exchangeIdentifier, fulfillmentId);
                
                Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":FinishFulfillment", null);

                await ((Client)Client).PollForFulfillment(exchangeIdentifier, fulfillmentId).ConfigureAwait(false);
                IResponse<IEnumerable<ExchangeRevision>> exchangeRevision = await Client.GetExchangeRevisionsAsync(exchangeIdentifier).ConfigureAwait(false);
                // First() throws when the service lists no revisions, which ends the method
                // through the catch block.
                string exchangeRevisionId = exchangeRevision.Value.First().Id;
                // Local change states are cleared against the new revision so the next update
                // starts from what was just uploaded.
                CurrentElementDataModel.ExchangeData.ClearLocalStates(exchangeRevisionId);
                CurrentElementDataModel.ExchangeData.RootAsset.SetRevision(exchangeRevisionId);
                // Data parsed from the converter output may lack an identifier; it is set so the
                // stored copy can be matched to this exchange later.
                if (CurrentElementDataModel.ExchangeData.ExchangeIdentifier == null)
                { 
                    CurrentElementDataModel.ExchangeData.ExchangeIdentifier = exchangeIdentifier;
                }
                ((Client)Client).SDKOptions.Storage.Add(exchangeIdentifier.ExchangeId, CurrentElementDataModel.ExchangeData, null, true);
                ((Client)Client).SDKOptions.Storage.Save();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds CurrentElementDataModel from the parsed exchange data and attaches Inventor
        /// parameters in three stages. Document-level parameters come first. Type parameters
        /// follow, once per referenced document, and record each element type's category. Instance
        /// parameters come last, added in parallel tasks once per occurrence name together with a
        /// category group for the matching instance asset. Missing inputs return early; any other
        /// failure is rethrown as InvalidOperationException.
        /// </summary>
        internal async Task UpdateExchangeByAddingParameterAsync(ExchangeData exchangeData, ExchangeItem exchangeItem)
        {
            SemaphoreSlim elementDataModelSemaphore = new SemaphoreSlim(1, 1);

            try
            {
                List<Task> tasks = new List<Task>();
                int progressCount = 0;

                // Returning here leaves CurrentElementDataModel as it was, which
                // UploadInvToFDXAsync checks next.
                if (exchangeData?.RootAsset == null || exchangeItem == null || Document == null)
                {
                    StandardAddInServer.Logger.Warning("Missing required parameters for UpdateExchangeByAddingParameterAsync", nameof(UpdateExchangeByAddingParameterAsync));
                    return;
                }

                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":ExportParameter", null);
                // Instance assets are listed once up front and matched by name in the tasks below.
                var instanceAssets = exchangeData.RootAsset.GetChildrenByType<InstanceAsset>().ToList();
                // Every element, parameter and group asset below is added to this new model, which
                // is the one later synced and finished.
                CurrentElementDataModel = ElementDataModel.Create(Client, exchangeData);
                List<Element> exchangeDataObjectElement = CurrentElementDataModel.Elements.ToList();

                ConcurrentBag<ComponentOccurrence> allOccurrences = new ConcurrentBag<ComponentOccurrence>();
                ConcurrentDictionary<string, NameValueCollection> componentData = new ConcurrentDictionary<string, NameValueCollection>();

                // Collect all ComponentOccurrences to process
                if (Document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    AssemblyDocument assemblyDoc = Document as AssemblyDocument;
                    await ProcessProperties.AddParameterAsync(assemblyDoc, CurrentElementDataModel).ConfigureAwait(false);
                    // Walking the occurrences fills allOccurrences and the per-document parameter
                    // map used by both passes below.
                    GetOccurrencesRecursive(assemblyDoc.ComponentDefinition.Occurrences, componentData, allOccurrences);
                }
                else if (Document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    PartDocument partDoc = Document as PartDocument;
                    await ProcessProperties.AddParameterAsync(partDoc, CurrentElementDataModel).ConfigureAwait(false);
                }
                
                // Build fast lookup dictionaries (O(1) instead of O(n) searches)
                var elementLookup = exchangeDataObjectElement.ToLookup(e => e.Name);
                var elementNameHashSet = new HashSet<string>();

                // Process component occurrences in parallel
                List<Task> processingTasks = new List<Task>();
                Dictionary<string, string> typeCategoryMap = new Dictionary<string, string>();

                // Process each document's type parameters once to avoid duplicate updates
                var processedDocuments = new HashSet<string>();
                // Sequential pass: processedDocuments lets only the first occurrence of each
                // document supply type parameters. Example: "Bolt:1" and "Bolt:2" of "Bolt.ipt"
                // add type parameters once, using the element named "Bolt:1", and map that
                // element's Type to the category returned.
                foreach (ComponentOccurrence compOccurrence in allOccurrences)
                {
                    try
                    {
                        // Stub/placeholder occurrences have a null Definition.Document; skip them.
                        if ((compOccurrence.Definition.Document as Document) is not { } placeholderDocument
                            || !processedDocuments.Add(placeholderDocument.DisplayName))
                            continue;

                        // Documents without recorded parameters contribute no type parameters.
                        if (!componentData.TryGetValue(placeholderDocument.DisplayName, out NameValueCollection? data) || data == null || data.Count == 0)
                            continue;

                        // Match by the occurrence name to the typed element.
                        Element? typeElement = elementLookup[compOccurrence.Name].FirstOrDefault();
                        if (typeElement is null || string.IsNullOrEmpty(typeElement.Type))
                        {
                            StandardAddInServer.Logger?.Warning($"No typed element for document '{placeholderDocument.DisplayName}' (occurrence '{compOccurrence.Name}'); skipping type parameters.", nameof(UpdateExchangeByAddingParameterAsync));
                            continue;
                        }

                        string? category = await ProcessProperties.AddTypeParameterAsync(typeElement.Type, data, typeElement, CurrentElementDataModel).ConfigureAwait(false);
                        if (!string.IsNullOrEmpty(category))
                        {
                            // A later document with the same element type replaces the earlier
                            // category.
                            typeCategoryMap[typeElement.Type] = category;
                        }
                    }
                    catch (Exception ex)
                    {
                        StandardAddInServer.Logger?.Error("Error adding type parameters for occurrence '" + compOccurrence?.Name + "': " + ex.Message, nameof(UpdateExchangeByAddingParameterAsync));
                    }
                }

                // Second pass: one task per occurrence, all awaited together after the loop.
                foreach (ComponentOccurrence compOccurrence in allOccurrences)
                {
                    try
                    {
                        string compName = compOccurrence.Name;
                        string? docDisplayName = (compOccurrence.Definition.Document as Document)?.DisplayName;
                        
                        // Collect instance parameters for this specific occurrence
                        NameValueCollection? instanceParamsForThisOccurrence = ProcessProperties.InvInstanceParameterList(compOccurrence);
                        
                        processingTasks.Add(Task.Run(async () =>
                        {
                            try
                            {
                                // All elements that carry this occurrence name
                                IEnumerable<Element> foundElements = elementLookup[compName];
                                if (!foundElements.Any())
                                    return;

                                // Each occurrence name is processed only once
                                lock (elementNameHashSet)
                                {
                                    if (elementNameHashSet.Contains(compName))
                                        return;
                                    elementNameHashSet.Add(compName);
                                }

                                foreach (Element foundElement in foundElements)
                                {
                                    // Find corresponding element in exchange data
                                    InstanceAsset? foundObject = instanceAssets.FirstOrDefault(a => a.ObjectInfo.Name == compName);

                                    string typeCategory = string.Empty;
                                    if (foundElement != null && docDisplayName != null)
                                    {
                                        // Add instance-level parameters ONLY for this specific occurrence
                                        if (instanceParamsForThisOccurrence != null && instanceParamsForThisOccurrence.Count > 0)
                                        {
                                            await ProcessProperties.AddInstanceParameterAsync(instanceParamsForThisOccurrence, foundElement);
                                        }

                                        // The category map was completely filled in the first pass
                                        // before any task started, so the tasks only read it.
                                        typeCategoryMap.TryGetValue(foundElement.Type, out typeCategory);
                                    }

                                    // Thread-safe group asset creation (CreateGroupAsset may not be thread-safe)
                                    if (foundObject != null)
                                    {
                                        // The lock on the model serializes group creation across
                                        // the parallel tasks.
                                        lock (CurrentElementDataModel)
                                        {
                                            CreateGroupAsset(CurrentElementDataModel, foundObject, typeCategory);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                StandardAddInServer.Logger?.Error("Error processing component '" + compName + "': " + ex.Message, nameof(UpdateExchangeByAddingParameterAsync));
                            }
                        }));
                        
                        progressCount++;
                    }
                    catch (Exception ex)
                    {
                        StandardAddInServer.Logger.Error("Error processing component occurrence " + compOccurrence?.Name + ": " + ex.Message, nameof(UpdateExchangeByAddingParameterAsync));
                    }
                }

                // Wait for all parallel processing to complete
                await Task.WhenAll(processingTasks);

                Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":ExportParameter", null);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                throw new InvalidOperationException("Failed to update parameters: " + ex.Message, ex);
            }
            finally
            {
                elementDataModelSemaphore?.Dispose();
            }
        }


        /// <summary>
        /// Puts an instance asset under a new group asset created from "Category" and the category
        /// text, or "Generic" when the category is empty. The root contains the group and the group
        /// references the instance, so each call adds another group. Example: "Fasteners" gives a
        /// Fasteners group; "" gives a Generic group. Errors are logged only.
        /// </summary>
        internal static void CreateGroupAsset(ElementDataModel elementDataModel, InstanceAsset assetInfo, string category)
        {
            try
            {
                ExchangeDataHelper xdHelper = new ExchangeDataHelper();
                if (elementDataModel.ExchangeData != null && assetInfo != null && !string.IsNullOrEmpty(category))
                {
                    GroupAsset groupAsset = xdHelper.CreateGroupAsset(elementDataModel.ExchangeData, "Category", category);
                    elementDataModel.ExchangeData.RootAsset.AddChild(groupAsset, new ContainmentRelationship());
                    groupAsset.AddChild(assetInfo, new ReferenceRelationship());
                }
                else if (elementDataModel.ExchangeData != null && assetInfo != null)
                {
                    GroupAsset groupAsset = xdHelper.CreateGroupAsset(elementDataModel.ExchangeData, "Category", "Generic");
                    elementDataModel.ExchangeData.RootAsset.AddChild(groupAsset, new ContainmentRelationship());
                    groupAsset.AddChild(assetInfo, new ReferenceRelationship());
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error while adding the group assets: {0}", ex.Message), nameof(CreateGroupAsset));
            }
        }
#endregion

#region "Upload Primitive"

        /// <summary>
        /// Uploads the whole current model for an exchange, then copies the file version from the
        /// exchange details into both version fields of the item. A null item does nothing; errors
        /// are logged and rethrown.
        /// </summary>
        public async Task SyncPrimitivesAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken)
        {
            if (exchangeItem is null)
                return;
            DataExchangeIdentifier exchangeIdentifier = new DataExchangeIdentifier()
            {
                ExchangeId = exchangeItem.ExchangeID,
                CollectionId = exchangeItem.ContainerID,
                HubId = exchangeItem.HubId,
            };
            try
            {
                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + ":SyncExchangeDataAsync", null);

                await Client.SyncExchangeDataAsync(exchangeIdentifier, CurrentElementDataModel, cancellationToken);

                Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + ":SyncExchangeDataAsync", null);

                IResponse<ExchangeDetails> exchangeDetails = await Client.GetExchangeDetailsAsync(exchangeIdentifier);
                if (exchangeDetails != null)
                {
                    exchangeItem.FileVersion = exchangeDetails.Value.FileVersionUrn;
                    exchangeItem.FileVersionURN = exchangeDetails.Value.FileVersionUrn;
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Primitive upload path: it updates or creates the primitive element, then syncs. The
        /// Metrics key names the chosen step. Failures from the create step and the sync are logged
        /// and rethrown; the update step logs its own errors and does not rethrow them.
        /// </summary>
        public async Task HandlePrimitiveExchangeAsync(ExchangeItem exchangeItem, SketchContent sketchContent, bool isUpdate, CancellationToken cancellationToken)
        {
            try
            {
                string methodName = isUpdate ? nameof(UpdateExchangeOfPrimitiveGeometryAsync) : nameof(CreateExchangeOfPrimitiveGeometryAsync);
                Metrics.StartTracking(start + MethodBase.GetCurrentMethod()?.ToString() + $":{methodName}", null);

                if (isUpdate)
                {
                    await UpdateExchangeOfPrimitiveGeometryAsync(CurrentElementDataModel, sketchContent);

                    cancellationToken.ThrowIfCancellationRequested();
                }
                else
                {
                    await CreateExchangeOfPrimitiveGeometryAsync(sketchContent, exchangeItem.Description);

                    cancellationToken.ThrowIfCancellationRequested();
                }

                Metrics.StopTracking(stop + MethodBase.GetCurrentMethod()?.ToString() + $":{methodName}", null);

                await SyncPrimitivesAsync(exchangeItem, cancellationToken);

                cancellationToken.ThrowIfCancellationRequested();
               
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in HandlePrimitiveExchangeAsync: " + ex.Message,nameof(HandlePrimitiveExchangeAsync));
                throw;
            }
        }

#endregion  // "Upload Primitive"

#region "Select Elements"

        /// <summary>
        /// Clears the selection, then uses only the first requested ID. Exchanges read into this
        /// document select their imported content. Everything else, including an ID not found in
        /// the store, goes to ActivateAndSelectElements, which returns at once for a missing
        /// exchange. The result is always true.
        /// </summary>
        public override Task<bool> SelectElementsAsync(List<string> exchangeIds)
        {

            Document.SelectSet.Clear();
            ExchangeStoreItem exchange = ExchangeStateManager.Instance.Exchanges.FirstOrDefault(x => x.ExchangeID == exchangeIds.FirstOrDefault());

            if(exchange != null && exchange.IsExchangeFromRead)
            {
                if(Document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    SelectElementsAssembly(exchange);
                }
                else if(Document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    SelectElementsPart(exchange);
                }
            }
            else
            {
                ActivateAndSelectElements(exchange);
            }

            return Task.FromResult<bool>(true);
        }

        /// <summary>
        /// For an exchange created from this document it restores the stored model state and design
        /// view, then selects the document's own content. For an assembly that is each top-level
        /// occurrence that is neither imported nor suppressed. For a part it is the imported
        /// components named in the exchange ID plus the part's top-level unsuppressed features.
        /// </summary>
        public void ActivateAndSelectElements(ExchangeStoreItem? exchange)
        {
            if (exchange is null)
                return;
            if (Document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                string modelState = exchange.ModelState;
                string viewName = exchange.ViewID;

                if ((Document as AssemblyDocument)?.ComponentDefinition is not AssemblyComponentDefinition oAsmCompDef)
                    return;

                var oModelStates = oAsmCompDef.ModelStates;
                // The model state is activated before the design view, and both before the
                // occurrences are collected for selection.
                ActivateModelStates(oModelStates, modelState);

                var oDesignViewRepresentations = oAsmCompDef.RepresentationsManager?.DesignViewRepresentations;
                ActivateDesignViewRepresentation(oDesignViewRepresentations, viewName);

                ObjectCollection occurrences = InventorApp.TransientObjects.CreateObjectCollection();
                FillAssemblyOccurrences(oAsmCompDef, ref occurrences);

                Document.SelectSet.SelectMultiple(occurrences);
            }
            else if (Document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                if ((Document as PartDocument)?.ComponentDefinition is not PartComponentDefinition oPartCompDef)
                    return;

                ReferenceComponents? referenceComponents = oPartCompDef.ReferenceComponents;

                ObjectCollection occurrences = InventorApp.TransientObjects.CreateObjectCollection();
                FillPartOccurrences(referenceComponents, exchange, ref occurrences, oPartCompDef);

                Document.SelectSet.SelectMultiple(occurrences);
            }
        }

        /// <summary>
        /// Selects the top-level imported data exchange occurrences whose URN tail equals the
        /// exchange's file URN, plus every sketch whose name contains the exchange ID. Components
        /// without version data are skipped. A failing sketch is logged and the loop moves on.
        /// </summary>
        internal void SelectElementsAssembly(ExchangeStoreItem exchange)
        {
            try
            {
                AssemblyDocument doc = Document as AssemblyDocument;
                AssemblyComponentDefinition? asmDef = doc.ComponentDefinition;
                foreach (ComponentOccurrence componentOccurrence in asmDef.Occurrences)
                {
                    if (componentOccurrence.IsAssociativelyImported && componentOccurrence.HasAssociativeImportedComponent)
                    {
                        ImportedDataExchangeComponent? component = componentOccurrence.ImportedComponent as ImportedDataExchangeComponent;
                        // Computed before the null check below; the null-conditional operators
                        // keep it null when there is no component or URN.
                        string? urn = component?.Urn?.ToString().Split(SplitByEquals, StringSplitOptions.None).LastOrDefault();//get the filename from urn

                        if (component == null || component.VersionData == null)
                        {
                            continue;
                        }

                        if (urn == exchange.FileUrn)
                        {
                            doc.SelectSet.Select(componentOccurrence);
                        }
                    }
                }

                foreach (Sketch sketch in asmDef.Sketches)
                {
                    try
                    {
                        if (sketch.Name.Contains(exchange.ExchangeID))
                        {
                            doc.SelectSet.Select(sketch);
                        }
                    }
                    catch (Exception ex)
                    {
                        StandardAddInServer.Logger?.Error(string.Format("Failed to select sketch {0}: {1}", sketch.Name, ex.Message), nameof(SelectElementsAssembly));
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error selecting elements in assembly: {0}", ex.Message), nameof(SelectElementsAssembly));
            }
        }

        /// <summary>
        /// Selects each imported component whose name, without ".stp", appears in the exchange ID
        /// and that has a definition, together with its browser node and each child node's object.
        /// It also selects every sketch whose name contains the ID. No handler here, so errors
        /// reach SelectElementsAsync's caller.
        /// </summary>
        internal void SelectElementsPart(ExchangeStoreItem exchange)
        {
            PartDocument doc = Document as PartDocument;
            PartComponentDefinition tempPartCompDef = doc.ComponentDefinition;

            foreach (ImportedComponent component in tempPartCompDef.ReferenceComponents.ImportedComponents)
            {
                string componentName = component.Name.Replace(".stp", string.Empty);  //trimming the stp extension
                if (exchange.ExchangeID.Contains(componentName) && component.Definition != null)
                {
                    doc.SelectSet.Select(component);
                    BrowserNode compBNode = doc.BrowserPanes["PmDefault"].GetBrowserNodeFromObject(component);
                    compBNode.DoSelect();

                    foreach (BrowserNode node in compBNode.BrowserNodes)
                    {
                        doc.SelectSet.Select(node.NativeObject);
                    }
                }
            }

            foreach (Sketch sketch in tempPartCompDef.Sketches)
            {
                if (sketch.Name.Contains(exchange.ExchangeID))
                {
                    doc.SelectSet.Select(sketch);
                }
            }
        }

        //fetch selected assembly model
        internal (List<ComponentOccurrence>, List<Sketch>) GetAssemblyFromExchange(ExchangeStoreItem exchange)
        {
            try
            {
                if (exchange is null || Document is not AssemblyDocument assemblyDocument)
                    return (null, null)!;

                AssemblyComponentDefinition? asmDef = assemblyDocument.ComponentDefinition;
                ComponentOccurrences? occurrences = asmDef.Occurrences;

                List<ComponentOccurrence> assembliesToSelect = new List<ComponentOccurrence>();
                List<Sketch> sketchesToSelect = new List<Sketch>();

                foreach (ComponentOccurrence componentOccurrence in occurrences)
                {
                    if (componentOccurrence.IsAssociativelyImported && componentOccurrence.HasAssociativeImportedComponent)
                    {
                        ImportedDataExchangeComponent? component = componentOccurrence.ImportedComponent as ImportedDataExchangeComponent;
                        string? urn = component?.Urn?.ToString().Split(SplitByEquals, StringSplitOptions.None).LastOrDefault();

                        if (component == null || component.VersionData == null)
                            continue;

                        if (urn == exchange.FileUrn)
                        {
                            assembliesToSelect.Add(componentOccurrence);
                        }
                    }
                }

                foreach (Sketch sketch in asmDef.Sketches)
                {
                    try
                    {
                        if (sketch.Name.Contains(exchange.ExchangeID))
                        {
                            sketchesToSelect.Add(sketch);
                        }
                    }
                    catch (Exception ex)
                    {
                        StandardAddInServer.Logger?.Error(string.Format("Failed to get sketch {0}: {1}", sketch.Name, ex.Message), nameof(GetAssemblyFromExchange));
                    }
                }

                return (assembliesToSelect, sketchesToSelect);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error getting assembly from exchange: {0}", ex.Message),nameof(GetAssemblyFromExchange));
                return (null, null)!;
            }
        }

        //fetch selected part model
        internal (List<ImportedComponent>, List<Sketch>) GetPartFromExchange(ExchangeStoreItem exchange)
        {
            try
            {
                if (exchange is null || Document is not PartDocument partDocument)
                    return (null, null)!;

                PartComponentDefinition? partDef = partDocument.ComponentDefinition;
                ReferenceComponents? refComps = partDef.ReferenceComponents;

                List<ImportedComponent> importedToSelect = new List<ImportedComponent>();
                List<Sketch> partSketches = new List<Sketch>();

                foreach (ImportedComponent component in refComps.ImportedComponents)
                {
                    string componentName = component.Name.Replace(".stp", string.Empty);
                    if (exchange.ExchangeID.Contains(componentName) && component.Definition != null)
                    {
                        importedToSelect.Add(component);
                    }
                }
                foreach (Sketch sketch in partDef.Sketches)
                {
                    if (sketch.Name.Contains(exchange.ExchangeID))
                    {
                        partSketches.Add(sketch);
                    }
                }

                return (importedToSelect, partSketches);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(string.Format("Error getting part from exchange: {0}", ex.Message), nameof(GetPartFromExchange));
                return (null, null)!;
            }
        }

        /// <summary>
        /// Activates each model state whose name equals the given one; a null collection or an
        /// unknown name leaves the active state unchanged.
        /// </summary>
        public void ActivateModelStates(ModelStates modelStates, string modelState)
        {
            if (modelStates is null)
                return;

            foreach (ModelState item in modelStates)
            {
                if (item.Name == modelState)
                {
                    item.Activate();
                }
            }
        }

        /// <summary>
        /// Activates the view with the given name; each view has its own handler, so one failing
        /// activation does not stop the loop.
        /// </summary>
        public void ActivateDesignViewRepresentation(DesignViewRepresentations views, string designView)
        {
            if (views is null)
                return;

            foreach (DesignViewRepresentation oDesignView in views)
            {
                try
                {
                    if (designView == oDesignView.Name)
                    {
                        oDesignView.Activate();
                    }
                }
                catch (Exception ex)
                {
                    StandardAddInServer.Logger.Error(string.Format("Duplicated primary view is set: {0}", ex.Message), nameof(ActivateDesignViewRepresentation));
                }
            }
        }

        /// <summary>
        /// Adds the assembly's own top-level occurrences, those that are neither imported nor
        /// suppressed, to the selection collection; nested occurrences are not visited.
        /// </summary>
        public void FillAssemblyOccurrences(AssemblyComponentDefinition oAsmCompDef, ref ObjectCollection occurrences)
        {
            if (oAsmCompDef is null || occurrences is null)
                return;

            //iterate through every occurenc in the oAsmCompDef
            foreach (ComponentOccurrence componentOccurrence in oAsmCompDef.Occurrences)
            {
                if (!componentOccurrence.IsAssociativelyImported && !componentOccurrence.HasAssociativeImportedComponent && !componentOccurrence.Suppressed)
                {
                    occurrences.Add(componentOccurrence);
                }
            }
        }

        /// <summary>
        /// Adds imported components whose name, without ".stp", appears in the exchange ID, then
        /// every top-level unsuppressed feature of the part, whatever exchange it came from. Errors
        /// are logged and leave the collection partly filled.
        /// </summary>
        public void FillPartOccurrences(ReferenceComponents referenceComponents, ExchangeStoreItem exchange, ref ObjectCollection occurrences, PartComponentDefinition oPartCompDef)
        {
            try
            {
                if (referenceComponents != null && occurrences != null)
                {
                    foreach (ImportedComponent component in referenceComponents.ImportedComponents)
                    {
                        string componentName = component.Name.Replace(".stp", string.Empty);
                        if (exchange.ExchangeID.Contains(componentName))
                        {
                            occurrences.Add(component);
                        }
                    }
                }
                if (oPartCompDef != null && occurrences != null)
                {
                    foreach (PartFeature partfeature in oPartCompDef.Features)
                    {
                        if (!partfeature.IsOwnedByFeature && !partfeature.Suppressed)
                        {
                            occurrences.Add(partfeature);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
            }
        }


#endregion  // "Select Elements"
    }
}
