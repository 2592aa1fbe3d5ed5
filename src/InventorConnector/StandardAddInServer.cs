/*
 * Loads the Data Exchange connector into Inventor as an add-in. Activate hooks the application and
 * user-input events and puts one button on the Assembly and Part ribbons, and Deactivate reverses
 * those steps. Clicking the button logs the user in, then builds the SDK client, options, exchange
 * model and connector UI; later document activations reuse and refresh that UI rather than
 * building a second one. Static members such as InventorApp, Logger, ClientObj, ConnectorInvModel
 * and UiManagerNew carry this state to the rest of the program, and Logger stays null until a
 * client is built. Saving a document stores cached parameter data in a document attribute set,
 * which the properties-command hook reads back before showing imported exchange parameters.
 */
#region USING DIRECTIVES

using Autodesk.DataExchange;
using Autodesk.DataExchange.ADPAnalytics;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Extensions.HostingProvider;
using Autodesk.DataExchange.Extensions.Logging.File;
using Autodesk.DataExchange.Extensions.Storage.File;
using Autodesk.DataExchange.UI.Core.Enums;
using InventorConnector.CADFramework.Models;
using InventorConnector.Helper;
using InventorConnector.InvUserDetail;
using InventorConnector.ParameterSync;
using InventorConnector.UI;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Inventor;
using Application = Inventor.Application;
using ApplicationMode = Autodesk.DataExchange.Core.Models.ApplicationMode;
using Document = Inventor.Document;
using ExchangeReader = InventorConnector.CADFramework.Models.ExchangeReader;
using View = Inventor.View;
using Environment = System.Environment;
using File = System.IO.File;
using Path = System.IO.Path;
using Process = System.Diagnostics.Process;

#endregion

namespace InventorConnector
{
    /// <summary>
    /// The COM class id Inventor uses to create this add-in. AddInGuid repeats the same text as the
    /// client id of the button definition and ribbon panels, so the two must be changed together.
    /// </summary>
    [Guid("3A1D4827-B6D7-4D22-A784-D2F512C93E4A")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class StandardAddInServer : ApplicationAddInServer
    {
        #region INTERNAL VARIABLES
        private const string AddInGuid = "3A1D4827-B6D7-4D22-A784-D2F512C93E4A";
        public static Dispatcher UIDispatcher;
        // Inventor application object.
        public static Application InventorApp;        //Inventor Application as Inventor.Application;

        /// <summary>
        /// Login data for the button command. ButtonDefinition_OnExecute creates it on the first
        /// click, and GetIClient replaces it. LoginData and GetLoginData expose this same instance.
        /// </summary>
        private IUserData userDataImpl;

        public IUserData LoginData => userDataImpl;
        /// <summary>
        /// Set by ShowConnectorUI only when it builds a new UI manager, and also by GetIClient; it
        /// stays null until one of them runs.
        /// </summary>
        public static Client ClientObj { get; set; }
        /// <summary>
        /// The model that GetSDKOptions builds, cast from baseExchangeModel after that call
        /// returns. OnActivateDocument refreshes exchanges only when this is non-null.
        /// </summary>
        internal static ConnectorInventorModel ConnectorInvModel { get; set; }
        /// <summary>
        /// Created in Activate. ShowConnectorUI and the document-change refresh use it to list the
        /// exchanges stored in the active document.
        /// </summary>
        public static ExchangeReader exchangeReader { get; set; }
        /// <summary>
        /// The initial value is only a default. SetBaseLogPath, ShowConnectorUI and the SDK option
        /// builders overwrite it with '&lt;data path&gt;\&lt;application name&gt; - Connector', and
        /// the startup analytics reporter is rooted wherever it points when that reporter is first
        /// created.
        /// </summary>
        private string applicationBasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Inventor-Connector");
        /// <summary>
        /// The last document seen after an activation. OnActivateDocument compares each newly
        /// activated document against it to decide whether exchanges need refreshing.
        /// </summary>
        private Document currentDocument;
        /// <summary>
        /// GetSdkOptionsConnectorDefaults writes this before GetSDKOptions reads it, so
        /// ShowConnectorUI must keep those two calls in that order.
        /// </summary>
        private SDKOptions sdkOptions;
        /// <summary>
        /// Created on the first startup failure and reused for any later ones.
        /// </summary>
        private InventorConnectorAdp startupAdpAnalytics;
        /// <summary>
        /// Filled by GetDataExchangeApiBaseUrl from the 'stg' or 'prod' app setting.
        /// </summary>
        internal static string FdxAPIBaseURL;
        private ButtonDefinition buttonDefinition;
        private RibbonPanel ribbonPanel;
        private RibbonPanel ribbonPanel_p;
        private ApplicationEvents applicationEvents;

        /// <summary>
        /// These flags stop the button handlers from being attached twice if Activate runs more
        /// than once on this instance. Deactivate clears them as it detaches the handlers.
        /// </summary>
        private bool onExecuteHandlerAttached = false;
        private bool onHelpHandlerAttached = false;
        /// <summary>
        /// The connector UI manager for this instance. UiManagerNew holds the same object so that
        /// the static HideUI and ShowUI can reach it.
        /// </summary>
        private IConnectorUiManager uiManager;
        /// <summary>
        /// Assigned in GetSDKOptions and passed to the UI. ConnectorInvModel is this same object
        /// cast to its concrete type.
        /// </summary>
        internal static BaseExchangeModel baseExchangeModel;
        /// <summary>
        /// Taken from the client's SDK options in ShowConnectorUI.
        /// </summary>
        public static IStorage Storage;
        internal static IConnectorUiManager UiManagerNew;
        private UserInputEvents _userInputEvents;
        /// <summary>
        /// The last ComponentOccurrence reported by OnSelect. The assembly branch of
        /// OnActivateCommand selects it again before reopening the properties dialog.
        /// </summary>
        private static ComponentOccurrence selectedOccurrence;
        private Application m_inventorApplication;
        /// <summary>
        /// Separator used to take the part of an imported component's URN that follows the last
        /// '=='.
        /// </summary>
        private static readonly string[] SplitByEquals = { "==" };
        /// <summary>
        /// Set just before the add-in re-executes a properties command itself. The
        /// OnActivateCommand call triggered by that re-execution sees the flag, clears it and
        /// returns at once instead of intercepting again.
        /// </summary>
        private static bool _reexecutingPropertiesCommand;
        #endregion


        /// <summary>
        /// Assigned only when an SDK client or its options are built, in ShowConnectorUI,
        /// GetIClient or GetSDKOptionsForClient. Until then it is null, which is why log calls use
        /// the null-conditional operator.
        /// </summary>
        public static ILogger Logger { get; set; }

        /// <summary>
        /// ShowConnectorUI stores the active document's display name with its extension; GetIClient
        /// stores it without the extension.
        /// </summary>
        public static string CurrentFile { get; set; }

        public IUserData GetLoginData()
        {
            return LoginData;
        }

        #region CONSTRUCTOR
        /// <summary>
        /// Inventor creates the add-in through this parameterless constructor, and all setup waits
        /// for Activate.
        /// </summary>
        public StandardAddInServer()
        {
        }
        #endregion


        #region Helpers
        /// <summary>
        /// Generic lookup for an existing <see cref="ButtonDefinition"/> by internal name.
        /// Returns null when no matching definition exists, so the caller can decide whether
        /// to Add a new one.
        /// </summary>
        private static ButtonDefinition GetExistingButtonDefinition(ControlDefinitions controlDefs, string internalName)
        {
            // The ControlDefinitions indexer throws when the name is not registered, so any
            // exception is read as 'not found'. A definition of another kind also yields null
            // through the as-cast.
            try
            {
                return controlDefs[internalName] as ButtonDefinition;
            }
            catch
            {
                // No definition with this name yet — caller will Add one.
                return null;
            }
        }

        /// <summary>
        /// Matches panels by internal name, so reactivating the add-in reuses the panel already on
        /// the tab instead of adding a second 'Data Exchange' panel. A new panel is registered with
        /// the add-in GUID as its client id.
        /// </summary>
        private RibbonPanel GetOrAddRibbonPanel(RibbonTab ribbonTab, string internalName)
        {
            foreach (RibbonPanel existing in ribbonTab.RibbonPanels)
            {
                if (existing.InternalName == internalName)
                {
                    return existing;
                }
            }

            return ribbonTab.RibbonPanels.Add(
                "Data Exchange",
                internalName,
                AddInGuid,
                string.Empty,
                false);
        }

        /// <summary>
        /// A null panel or button means an earlier step failed, and then nothing is added.
        /// Otherwise the button is skipped when any control on the panel already points at a
        /// definition with the same internal name, which keeps repeated Activate calls from
        /// stacking duplicate buttons.
        /// </summary>
        private static void AddButtonIfMissing(RibbonPanel ribbonPanel, ButtonDefinition button)
        {
            if (ribbonPanel == null || button == null)
            {
                return;
            }

            foreach (CommandControl existing in ribbonPanel.CommandControls)
            {
                try
                {
                    if (existing.ControlDefinition != null
                        && existing.ControlDefinition.InternalName == button.InternalName)
                    {
                        return;
                    }
                }
                catch
                {
                    // Some command controls may not expose ControlDefinition; keep scanning.
                }
            }

            ribbonPanel.CommandControls.AddButton(button, true, true, "", false);
        }

        /// <summary>
        /// Writes a tiny log to %TEMP% when startup fails before the SDK logger exists.
        /// Useful since OnExecute crashes don’t propagate to Inventor’s UI.
        /// </summary>
        private static void TryWriteStartupCrashFile(string stage, Exception ex)
        {
            try
            {
                // Writes one file per stage; for example, stage 'activate' gives
                // InventorConnector-activate-error.log. AppendAllText adds to an existing file, so
                // repeated failures accumulate in it.
                var logPath = Path.Combine(Path.GetTempPath(), $"InventorConnector-{stage}-error.log");
                // A round-trip time stamp followed by the exception's full ToString text, which
                // includes its stack trace and inner exceptions.
                var content = $"[{DateTime.Now:O}] {ex}\r\n\r\n";
                File.AppendAllText(logPath, content);
            }
            catch
            {
                // If even this fails, nothing to do. We tried.
            }
        }

        /// <summary>
        /// Builds a connector context from host, SDK and .NET details and sends a startup-failure
        /// event. The catch blocks of Activate, ButtonDefinition_OnExecute and ShowConnectorUI call
        /// it.
        /// </summary>
        private void ReportStartupFailureToAdp(Exception exception, string additionalContext)
        {
            try
            {
                // Without the application there are no host details, and
                // InventorConnectorAdp.Create is given InventorApp, so the event is dropped and
                // only a warning is logged.
                if (InventorApp == null)
                {
                    Logger?.Warning("Cannot report startup failure to ADP: Inventor application is not available yet.", nameof(ReportStartupFailureToAdp));
                    return;
                }

                // Each host detail is read in its own try block, so one failing COM read leaves
                // its fallback value instead of losing the whole report.
                string hostAppName = "Inventor";
                try
                {
                    hostAppName = GetApplicationName();
                }
                catch
                {
                    // use fallback host app name
                }

                string hostAppVersion = string.Empty;
                try
                {
                    hostAppVersion = InventorApp.SoftwareVersion.DisplayVersion;
                }
                catch
                {
                    // host app version is optional
                }

                string sdkVersion;
                try
                {
                    // The version of the SDK assembly that defines Client, or 'unknown' when it
                    // has no version or cannot be read.
                    sdkVersion = typeof(Client).Assembly.GetName().Version?.ToString() ?? "unknown";
                }
                catch
                {
                    sdkVersion = "unknown";
                }

                var context = new ConnectorContext
                {
                    ConnectorName = "Autodesk Data Exchange Connector for Inventor" + BuildConfiguration.GetDisplayTag(),
                    ConnectorVersion = Utilities.GetCurrentDllVersion3Part() + BuildConfiguration.GetVersionSuffix(),
                    HostAppName = hostAppName,
                    HostAppVersion = hostAppVersion,
                    HostAppId = "Inventor2027",
                    SdkVersion = sdkVersion,
                    DotNetVersion = RuntimeInformation.FrameworkDescription
                };

                // Created lazily on the first failure and kept, rooted at whatever
                // applicationBasePath holds at that moment, such as the folder SetBaseLogPath
                // chose during Activate.
                startupAdpAnalytics ??= InventorConnectorAdp.Create(InventorApp, applicationBasePath);
                // The exception's category comes from ClassifyFailureType, and the caller's
                // context string, such as 'Plugin failed during Activate', is sent along with it.
                startupAdpAnalytics.ReportStartupFailure(context, ClassifyFailureType(exception), exception, null, additionalContext);
            }
            catch (Exception exAdp)
            {
                // Failures while reporting are only logged, so reporting never adds a second
                // exception to the startup path.
                Logger?.Error($"Failed to send startup failure ADP event: {exAdp.Message}", nameof(ReportStartupFailureToAdp));
            }
        }

        /// <summary>
        /// Chooses a failure category from the innermost cause of the exception; a null exception
        /// gives Unknown.
        /// </summary>
        private static StartupFailureType ClassifyFailureType(Exception ex)
        {
            if (ex == null)
            {
                return StartupFailureType.Unknown;
            }

            Exception root = ex;
            if (root is AggregateException aggregateException)
            {
                // An AggregateException is first reduced to the first of its flattened inner
                // exceptions, falling back to the aggregate itself when it has none.
                root = aggregateException.Flatten().InnerExceptions.FirstOrDefault() ?? ex;
            }

            // The InnerException chain is then followed to its end, so the deepest cause decides
            // the category. For example, a TargetInvocationException wrapping a
            // FileNotFoundException is classed as MissingDependency.
            while (root.InnerException != null)
            {
                root = root.InnerException;
            }

            // Type patterns also match derived types, and any type not listed maps to Other.
            return root switch
            {
                UnauthorizedAccessException or SecurityException => StartupFailureType.FileAccessDenied,
                FileNotFoundException or FileLoadException or DllNotFoundException or TypeLoadException => StartupFailureType.MissingDependency,
                ConfigurationErrorsException => StartupFailureType.ConfigurationError,
                TimeoutException => StartupFailureType.Timeout,
                WebException or HttpRequestException => StartupFailureType.NetworkError,
                _ => StartupFailureType.Other
            };
        }
        #endregion


        #region UI Events        
        /// <summary>
        /// OnHelp.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="HandlingCode"></param>
        private void ButtonDefinition_OnHelp(NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            // Leaves the event marked as not handled and opens the connector help page through the
            // shell, which uses the default browser.
            HandlingCode = HandlingCodeEnum.kEventNotHandled;
            Process.Start(new System.Diagnostics.ProcessStartInfo("https://help.autodesk.com/view/DATAEXCHANGE/ENU/?guid=inventor_connector_overview") { UseShellExecute = true });
        }
        /// <summary>
        /// UiApplication OnCloseDocument
        /// </summary>
        /// <param name="DocumentObject"></param>
        /// <param name="FullDocumentName"></param>
        /// <param name="BeforeOrAfter"></param>
        /// <param name="Context"></param>
        /// <param name="HandlingCode"></param>
        private void UiApplication_OnCloseDocument(_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            // Work happens only in the before-close phase, while the COM document is still valid:
            // the document's entry is dropped from the property cache. The after phase reports the
            // event as not handled.
            HandlingCode = HandlingCodeEnum.kEventHandled;
            if (BeforeOrAfter != EventTimingEnum.kAfter)
            {
                try
                {
                    ConnectorInventorModel.PropertyCacheManager.RemoveDocument(DocumentObject);
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex);
                }
                return;
            }
            HandlingCode = HandlingCodeEnum.kEventNotHandled;

        }

        /// <summary>
        /// UiApplicaion OnSaveDocument.
        /// </summary>
        /// <param name="DocumentObject"></param>
        /// <param name="BeforeOrAfter"></param>
        /// <param name="Context"></param>
        /// <param name="HandlingCode"></param>
        private void UiApplication_OnSaveDocument(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            // The before-save phase writes the cache into the document's attributes so that it is
            // stored with this save. The after phase reports the event as not handled.
            HandlingCode = HandlingCodeEnum.kEventHandled;
            if (BeforeOrAfter != EventTimingEnum.kAfter)
            {
                try
                {
                    DocumentPropertyCacheManager pmgr = ConnectorInventorModel.PropertyCacheManager;
                    // With no persistent caches there is nothing to store, and this early return
                    // also skips removing the cache.
                    if (!pmgr.HasAnyPersistentCaches()) return;

                    // Only cache entries whose name equals this document's display name are
                    // written.
                    foreach (string docName in pmgr.GetPersistentCacheDocumentNames().Where(name => name == ((Document)DocumentObject).DisplayName))
                    {
                        string urn = pmgr.GetFirstFileUrn(docName);
                        string guidSetName;
                        // The characters ':', '/' and '.' in the URN become '_' to form the
                        // attribute set name; for example, 'a:b/c.d' gives 'DXSDKParam_a_b_c_d'.
                        // OnActivateCommand builds the same name to read the data back.
                        var sanitizedFileUrn = urn.Replace(":", "_").Replace("/", "_").Replace(".", "_");
                        guidSetName = "DXSDKParam_" + sanitizedFileUrn;

                        // The serialized caches are stored as one string attribute,
                        // 'DXSDKParameters', which is created on the first save and overwritten on
                        // later saves.
                        var serializedData = pmgr.SerializePersistentCaches();
                        AttributeSets docSets = ((Document)DocumentObject).AttributeSets;
                        AttributeSet guidSet = docSets.get_NameIsUsed(guidSetName) ? docSets.get_Item(guidSetName) : docSets.Add(guidSetName);
                        if (guidSet.get_NameIsUsed("DXSDKParameters"))
                            guidSet.get_Item("DXSDKParameters").Value = serializedData;
                        else
                            guidSet.Add("DXSDKParameters",
                                ValueTypeEnum.kStringType, serializedData);
                    }

                    // Once the data is written into the document, this document's in-memory
                    // persistent cache is removed.
                    pmgr.RemovePersistentCache(((Document)DocumentObject).DisplayName);
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex);
                }
                return;
            }
            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        private void UserInputEvents_OnSelect(ObjectsEnumerator JustSelectedEntities, ref ObjectCollection MoreSelectedEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View)
        {
            // When several occurrences are selected at once, the last one in the enumeration is
            // the one kept.
            foreach (object item in JustSelectedEntities)
            {
                if (item is ComponentOccurrence temp)
                {
                    selectedOccurrence = temp;
                }
            }
        }

        /// <summary>
        /// Intercepts the properties commands when the active document holds data exchange imports,
        /// loads stored parameters into them, and then reopens a properties command under the guard
        /// flag.
        /// </summary>
        private static void UserInputEvents_OnActivateCommand(string CommandName, NameValueMap Context)
        {
            if (CommandName != "AssemblyPropertiesCmd" && CommandName != "PartiPropertiesCmd")
            {
                return;
            }

            // This call was triggered by the add-in's own Execute2, so the flag is consumed and
            // Inventor runs the command normally.
            if (_reexecutingPropertiesCommand)
            {
                _reexecutingPropertiesCommand = false;
                return;
            }

            try
            {
                Document activeDoc = InventorApp.ActiveDocument;
                ExchangeReader _exchangeReader = new ExchangeReader();
                // Reads the exchanges stored in the active document. Their FileUrn and ExchangeID
                // values decide which imported components get the parameter handling.
                List<ExchangeStoreItem> exStoreItemList = _exchangeReader.ReadAssemblyExchange(activeDoc);
                if (activeDoc != null && activeDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    foreach (ComponentOccurrence occ in (((AssemblyDocument)activeDoc).ComponentDefinition.Occurrences))
                    {
                        // Unresolved references are skipped. A warning is logged only when their
                        // reference descriptor could not be read.
                        if (OccurrenceComHelper.IsUnresolvedReference(occ, out var skipReason))
                        {
                            if (skipReason != null)
                            {
                                Logger?.Warning($"OnActivateCommand: could not read reference descriptor of '{OccurrenceComHelper.SafeDisplayName(occ)}' ({skipReason}). Skipping.", nameof(UserInputEvents_OnActivateCommand));
                            }

                            continue;
                        }

                        ImportedDataExchangeComponent comp;
                        // Reading ImportedComponent can throw a COMException for an occurrence;
                        // that occurrence is skipped instead of ending the loop.
                        try
                        {
                            comp = occ.ImportedComponent as ImportedDataExchangeComponent;
                        }
                        catch (COMException comEx)
                        {
                            Logger?.Warning($"OnActivateCommand: skipping occurrence '{OccurrenceComHelper.SafeDisplayName(occ)}' (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}.", nameof(UserInputEvents_OnActivateCommand));
                            continue;
                        }

                        if (comp != null && !string.IsNullOrEmpty(comp.Urn))
                        {
                            // Keeps the text after the last '=='; for example, 'x==y' gives 'y',
                            // and a URN without '==' is used whole.
                            var split = comp.Urn.ToString().Split(SplitByEquals, StringSplitOptions.None);
                            var urn = split.LastOrDefault();
                            // Only occurrences whose URN matches an exchange stored in this
                            // document take over the command.
                            if (exStoreItemList.Any(ex => ex.FileUrn == urn))
                            {
                                // Stops the properties command Inventor just started, so that
                                // parameters can be loaded before the command is run again.
                                InventorApp.CommandManager.StopActiveCommand();

                                try
                                {
                                    // With nothing selected, no parameters are loaded and the loop
                                    // moves on to the next occurrence while the command stays
                                    // stopped.
                                    if (activeDoc.SelectSet.Count > 0)
                                    {
                                        AttributeSets attributeSets = activeDoc.AttributeSets;
                                        var sanitizedFileUrn = urn.Replace(":", "_").Replace("/", "_").Replace(".", "_");
                                        string guidSetName = "DXSDKParam_" + sanitizedFileUrn;
                                        // A saved attribute set for this URN restores the caches
                                        // that OnSaveDocument wrote.
                                        if (attributeSets.get_NameIsUsed(guidSetName))
                                        {
                                            foreach (Inventor.Attribute attr in attributeSets.get_Item(guidSetName))
                                            {
                                                string json = attr.Value as string;
                                                if (!string.IsNullOrEmpty(json))
                                                {
                                                    ConnectorInventorModel.PropertyCacheManager.RestoreFromSerialized(json);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no saved attribute set and no cached documents
                                            // there are no parameters to load, so the original
                                            // command is re-executed under the guard flag and
                                            // Inventor shows its own dialog.
                                            if (ConnectorInventorModel.PropertyCacheManager.DocumentCacheCount == 0)
                                            {
                                                _reexecutingPropertiesCommand = true;
                                                InventorApp.CommandManager.ControlDefinitions[CommandName].Execute2(false);
                                                return;
                                            }
                                        }

                                        // SelectSet is 1-based, so this is the first selected
                                        // object; the as-cast gives null when that object is not
                                        // an occurrence.
                                        ComponentOccurrence selectedComponent1 = activeDoc.SelectSet[1] as ComponentOccurrence;

                                        LoadParametersIntoInv prntParam = new LoadParametersIntoInv();

                                        // After the parameters are assigned, the selection is
                                        // reset to the occurrence remembered by OnSelect, and
                                        // AssemblyPropertiesCmd is re-run under the guard flag so
                                        // the dialog opens on the updated data.
                                        prntParam.AssignParameterToSelectedComponent(activeDoc, selectedComponent1);
                                        ((Document)InventorApp.ActiveDocument).SelectSet.Clear();
                                        ((Document)InventorApp.ActiveDocument).SelectSet.Select(selectedOccurrence);
                                        _reexecutingPropertiesCommand = true;
                                        InventorApp.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute2(false);
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger?.Error(ex.Message, nameof(UserInputEvents_OnActivateCommand));
                                }
                            }
                        }
                    }
                }
                else if (activeDoc != null && activeDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    // Part documents take the same path, but they match imported components by
                    // name against ExchangeID rather than by URN against FileUrn.
                    PartDocument activeDocument = (PartDocument)activeDoc;

                    foreach (ImportedComponent item in activeDocument.ComponentDefinition.ReferenceComponents.ImportedComponents)
                    {
                        try
                        {
                            // A direct cast, so an imported component of another kind throws; the
                            // catch for that item logs the error, and the loop goes on to the next
                            // component.
                            ImportedGenericComponent importedComponent = (ImportedGenericComponent)item;
                            if (importedComponent != null)
                            {
                                // Removes every '.stp' from the component name; for example,
                                // 'abc.stp' gives 'abc', which is then compared with each
                                // ExchangeID.
                                var fileUrn = importedComponent.Name.Replace(".stp", "");
                                if (exStoreItemList.Any((ExchangeStoreItem ex) => ex.ExchangeID == fileUrn))
                                {
                                    InventorApp.CommandManager.StopActiveCommand();

                                    try
                                    {
                                        if (activeDoc.SelectSet.Count > 0)
                                        {
                                            AttributeSets attributeSets = activeDoc.AttributeSets;
                                            var sanitizedFileUrn = fileUrn.Replace(":", "_").Replace("/", "_").Replace(".", "_");
                                            string guidSetName = "DXSDKParam_" + sanitizedFileUrn;
                                            if (attributeSets.get_NameIsUsed(guidSetName))
                                            {
                                                foreach (Inventor.Attribute attr in attributeSets.get_Item(guidSetName))
                                                {
                                                    string json = attr.Value as string;
                                                    if (!string.IsNullOrEmpty(json))
                                                    {
                                                        ConnectorInventorModel.PropertyCacheManager.RestoreFromSerialized(json);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (ConnectorInventorModel.PropertyCacheManager.DocumentCacheCount == 0)
                                                {
                                                    _reexecutingPropertiesCommand = true;
                                                    InventorApp.CommandManager.ControlDefinitions[CommandName].Execute2(false);
                                                    return;
                                                }
                                            }

                                            LoadParametersIntoInv prntParam = new LoadParametersIntoInv();

                                            // Assigns parameters to the part's imported
                                            // components, then re-executes AssemblyPropertiesCmd
                                            // under the guard flag, the same command name the
                                            // assembly branch uses.
                                            prntParam.AssignParameterToSelectedImpComponent(activeDocument);
                                            _reexecutingPropertiesCommand = true;
                                            InventorApp.CommandManager.ControlDefinitions["AssemblyPropertiesCmd"].Execute2(false);
                                            return;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger?.Error(ex.Message, nameof(UserInputEvents_OnActivateCommand));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger?.Error("Error in " + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        }
                    }
                }
            }
            catch (COMException comEx)
            {
                Logger?.Error($"Error in OnActivateCommand (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}.", nameof(UserInputEvents_OnActivateCommand));
            }
            catch (Exception e)
            {
                Logger?.Error($"Error in OnActivateCommand: {e.Message}.", nameof(UserInputEvents_OnActivateCommand));
            }
        }


        /// <summary>
        /// UiApplcation OnDocumentChange.
        /// </summary>
        /// <param name="documentObject"></param>
        /// <param name="beforeOrAfter"></param>
        /// <param name="reasonsForChange"></param>
        /// <param name="context"></param>
        /// <param name="handlingCode"></param>
        private void UiApplication_OnDocumentChange(_Document documentObject, EventTimingEnum beforeOrAfter, CommandTypesEnum reasonsForChange, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            // Does no work beyond marking each document change as handled.
            handlingCode = HandlingCodeEnum.kEventHandled;
        }

        /// <summary>
        /// A per-thread flag. Assembly.Load can raise AssemblyResolve again for the same name, and
        /// returning null on that nested call stops the recursion instead of looping.
        /// </summary>
        [ThreadStatic]
        private static bool _resolvingAssembly;

        /// <summary>
        /// Resolves assembly dependencies at runtime.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (_resolvingAssembly) return null;

            // Only the simple name is used, so the version, culture and public key in the request
            // are ignored, and whichever assembly of that name the loader finds is returned.
            var assemblyName = new AssemblyName(args.Name);
            _resolvingAssembly = true;

            try
            {
                // Let the loader find it next to the plugin automatically
                return Assembly.Load(assemblyName.Name);
            }
            catch
            {
                // We cant locate that assembly ourselves, so just let Inventor/CLR do its thing
                return null;
            }
            finally
            {
                // Cleared in finally, so a failed load does not block later resolves on this
                // thread.
                _resolvingAssembly = false;
            }
        }
        /// <summary>
        /// UiApplication activate document eventhandler
        /// </summary>
        /// <param name="DocumentObject"></param>
        /// <param name="BeforeOrAfter"></param>
        /// <param name="Context"></param>
        /// <param name="HandlingCode"></param>
        private void UiApplication_OnActivateDocument(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            HandlingCode = HandlingCodeEnum.kEventHandled;
            // Read up front, so every log line below can name the document even if it later
            // becomes unreadable.
            string docLabelBefore = TryGetDocumentDisplayName(DocumentObject);

            // In the before phase, every control that references the FDX import command is hidden;
            // Deactivate makes them visible again.
            if (BeforeOrAfter != EventTimingEnum.kAfter)
            {
                ControlDefinition FDXS3ControlDefinition = FindControlDefinition("Autodesk:MFGInterop:FdxImportCmd");
                // Returns quietly when that command is not registered in this session.
                if (FDXS3ControlDefinition == null) return;

                // Per-control try/catch: Inventor retains COM references to "referenced
                // controls" from other ribbons and those COM objects can go stale, throwing
                // RPC_E_SERVER_DIED (0x800706BE) when we flip Visible = false. One stale
                // reference must not block the caller's Activate event.
                try
                {
                    ControlDefinitionsEnumerator controlDefinitions = InventorApp.UserInterfaceManager.AllReferencedControls(FDXS3ControlDefinition);
                    foreach (CommandControl item in controlDefinitions)
                    {
                        try
                        {
                            item.Visible = false;
                        }
                        catch (COMException comEx)
                        {
                            // RPC_E_SERVER_DIED, RPC_E_DISCONNECTED, E_POINTER etc. — the
                            // referenced control's backing proxy is no longer valid. Safe to
                            // ignore: the control is not one we own or draw ourselves.
                            Logger?.Warning($"Skipping stale FDX Import button on activate of '{docLabelBefore}' (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}.", nameof(UiApplication_OnActivateDocument));
                        }
                    }
                }
                catch (COMException comEx)
                {
                    Logger?.Error($"Error in active document process for '{docLabelBefore}' (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}.", nameof(UiApplication_OnActivateDocument));
                }
                catch (Exception ex)
                {
                    Logger?.Error($"Error in active document process for '{docLabelBefore}': {ex.Message}.", nameof(UiApplication_OnActivateDocument));
                }
                return;
            }

            try
            {
                // Get the new document for the tab now in view...
                Document document = (Document)DocumentObject;
                // A null document returns with the handling code still set to handled, and nothing
                // changes.
                if (document == null) return;

                // Refreshes only when the connector UI is connected, the model exists and the
                // activated document differs from the remembered one. A first activation with no
                // remembered document counts as different, because null names differ from the
                // document's names.
                if (uiManager != null && uiManager.InteropBridge.ClientConnected && ConnectorInvModel != null && IsDocumentChanged(currentDocument, document))
                {
                    RefreshExchangesOnDocumentChanged();
                }

                // The remembered document is replaced only when it is null or differs, so
                // reactivating the same file keeps the existing reference.
                if (currentDocument == null || (currentDocument != null && IsDocumentChanged(currentDocument, document)))
                {
                    currentDocument = document;
                }

                // Only a successful after-phase run reports the event as not handled; an exception
                // leaves it as handled.
                HandlingCode = HandlingCodeEnum.kEventNotHandled;
            }
            catch (COMException comEx)
            {
                Logger?.Error($"Error in active document process (after) for '{docLabelBefore}' (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}.", nameof(UiApplication_OnActivateDocument));
            }
            catch (Exception ex)
            {
                Logger?.Error($"Error in active document process (after) for '{docLabelBefore}': {ex.Message}.", nameof(UiApplication_OnActivateDocument));
            }
        }

        /// <summary>
        /// Returns a placeholder instead of throwing, because the COM document may be null or its
        /// properties may fail to read.
        /// </summary>
        private static string TryGetDocumentDisplayName(_Document doc)
        {
            if (doc == null)
            {
                return "<null>";
            }

            try
            {
                return ((Document)doc).DisplayName ?? "<unnamed>";
            }
            catch
            {
                return "<unreadable>";
            }
        }

        /// <summary>
        /// Iterates the command-manager's ControlDefinitions collection, tolerating COM
        /// proxies whose underlying server has died. Returns null if no matching
        /// definition is found or if the whole enumeration fails.
        /// </summary>
        private ControlDefinition FindControlDefinition(string internalName)
        {
            // Walks the whole collection instead of using the indexer, so a dead proxy on one
            // entry only skips that entry. Name matching is ordinal and case-sensitive.
            try
            {
                ControlDefinitions defns = InventorApp?.CommandManager?.ControlDefinitions;
                if (defns == null) return null;

                foreach (ControlDefinition def in defns)
                {
                    try
                    {
                        if (def != null && string.Equals(def.InternalName, internalName, StringComparison.Ordinal))
                        {
                            return def;
                        }
                    }
                    catch (COMException)
                    {
                        // Enumeration hit a dead proxy on one entry — skip it.
                    }
                }
            }
            catch (COMException comEx)
            {
                Logger?.Warning($"Could not resolve ControlDefinition '{internalName}' (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}.", nameof(FindControlDefinition));
            }
            catch (Exception ex)
            {
                Logger?.Warning($"Could not resolve ControlDefinition '{internalName}': {ex.Message}.", nameof(FindControlDefinition));
            }

            return null;
        }

        /// <summary>
        /// Helper for check weather the document is new document or same opend document.
        /// </summary>
        /// <param name="firstDocument"></param>
        /// <param name="secondDocument"></param>
        /// <returns></returns>
        private static bool IsDocumentChanged(Document firstDocument, Document secondDocument)
        {
            try
            {

                // The documents count as changed when either the full file name or the display
                // name differs; for example, the same file under a different display name is still
                // a change.
                if (firstDocument?.FullFileName != secondDocument?.FullFileName || firstDocument?.DisplayName != secondDocument?.DisplayName)
                {
                    return true;
                }
                return false;
            }
            catch (COMException ex)
            {
                // A COMException with this one error code counts as a change, and any other
                // COMException counts as no change. Exceptions of other types propagate to the
                // caller.
                if (ex.ErrorCode == -2147467259)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// UiApplication ButtonDefinition OnExecute() method
        /// </summary>
        /// <param name="Context"></param>
        private void ButtonDefinition_OnExecute(NameValueMap Context)
        {
            try
            {
                // The login object is created on the first click and reused afterwards.
                if (LoginData == null)
                {
                    userDataImpl = new InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());
                }

                // A false result from Login() shows a message and leaves the connector UI closed.
                if (!LoginData.Login())
                {
                    MessageBox.Show("You must be logged in to continue.", "Data Exchange Connector", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                ShowConnectorUI();
            }
            catch (Exception ex)
            {
                Logger?.Error(ex);
                // The log, crash file and analytics report cover different degrees of readiness:
                // Logger may still be null here, the temp file needs no SDK, and the message box
                // names that same file.
                TryWriteStartupCrashFile("onexecute", ex);
                ReportStartupFailureToAdp(ex, "Plugin failed during OnExecute");
                try
                {
                    MessageBox.Show(
                        $"The Data Exchange Connector could not start.\n\n{ex.GetType().Name}: {ex.Message}\n\nSee %TEMP%\\InventorConnector-onexecute-error.log for details.",
                        "Data Exchange Connector",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                catch
                {
                    // If UI prompt fails, the log file still exists for diagnostics.
                }
            }
        }

        private static void RemoveRibbonPanel(ref RibbonPanel ribbonPanel)
        {
            // The caller's field is nulled in finally, so a second Deactivate does not delete the
            // panel again, even when the first Delete threw.
            if (ribbonPanel == null) return;

            try
            {
                ribbonPanel.Delete();
            }
            catch (Exception ex)
            {
                Logger?.Error($"Error removing ribbon panel: {ex.Message}", nameof(RemoveRibbonPanel));
            }
            finally
            {
                ribbonPanel = null;
            }
        }

        #endregion

        #region ApplicationAddInServer Members
        /// <summary>
        /// The button definition is looked up by this name before a new one is created, so the name
        /// must stay the same for an existing definition to be reused.
        /// </summary>
        private const string ButtonInternalName = "Autodesk:DataExchange:ConnectorCmd";
        /// <summary>
        /// The same panel name is used on both the Assembly and Part ribbons.
        /// </summary>
        private const string PanelInternalName = "id_Panel_DataExchangeConnector";
        /// <summary>
        /// The tab internal name looked up on both the Assembly and Part ribbons.
        /// </summary>
        private const string RibbonTabInternalName = "id_TabManage";

        /// <summary>
        /// Called by Inventor when the add-in is loaded: keeps the application, hooks assembly resolving,
        /// prepares the log folder, subscribes the application and user-input events and puts the
        /// "Data Exchange" button on the assembly and part ribbons.
        /// </summary>
        /// <param name="addInSiteObject">The site object through which the add-in reaches Inventor.</param>
        /// <param name="firstTime">Whether the add-in is loaded for the first time.</param>
        public void Activate(ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            try
            {
                // InventorApp must be set first, because SetBaseLogPath and the event
                // subscriptions below read it.
                m_inventorApplication = InventorApp = addInSiteObject.Application;
                // Hooked before the steps that follow, so dependencies they load can be resolved.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                // Creates the connector data and log folders, and deletes the Workspace subfolder
                // when the connector folder already exists.
                SetBaseLogPath();
                exchangeReader = new ExchangeReader();

                applicationEvents = m_inventorApplication.ApplicationEvents;
                applicationEvents.OnActivateDocument += UiApplication_OnActivateDocument;
                applicationEvents.OnSaveDocument += UiApplication_OnSaveDocument;
                applicationEvents.OnCloseDocument += UiApplication_OnCloseDocument;
                applicationEvents.OnDocumentChange += UiApplication_OnDocumentChange;

                // User-input events drive parameter loading: OnSelect remembers the picked
                // occurrence, and OnActivateCommand intercepts the properties commands.
                _userInputEvents = m_inventorApplication.CommandManager.UserInputEvents;
                _userInputEvents.OnActivateCommand += UserInputEvents_OnActivateCommand;
                _userInputEvents.OnSelect += UserInputEvents_OnSelect;

                ControlDefinitions controlDefinitions = m_inventorApplication.CommandManager.ControlDefinitions;
                // An existing definition with this name is reused; otherwise a new one is
                // registered under the add-in GUID.
                buttonDefinition = GetExistingButtonDefinition(controlDefinitions, ButtonInternalName)
                    ?? controlDefinitions.AddButtonDefinition("Data Exchange", ButtonInternalName, CommandTypesEnum.kNonShapeEditCmdType, AddInGuid,
                        "Create, update and load Data Exchanges", "Data Exchange Connector");
                if (!onExecuteHandlerAttached)
                {
                    buttonDefinition.OnExecute += ButtonDefinition_OnExecute;
                    onExecuteHandlerAttached = true;
                }
                if (!onHelpHandlerAttached)
                {
                    buttonDefinition.OnHelp += ButtonDefinition_OnHelp;
                    onHelpHandlerAttached = true;
                }

                // The same button goes into a panel on tab id_TabManage of both the Assembly and
                // Part ribbons, and an existing panel and button are reused when present.
                ribbonPanel = GetOrAddRibbonPanel(m_inventorApplication.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs[RibbonTabInternalName], PanelInternalName);
                AddButtonIfMissing(ribbonPanel, buttonDefinition);
                ribbonPanel_p = GetOrAddRibbonPanel(m_inventorApplication.UserInterfaceManager.Ribbons["Part"].RibbonTabs[RibbonTabInternalName], PanelInternalName);
                AddButtonIfMissing(ribbonPanel_p, buttonDefinition);
            }
            catch (Exception ex)
            {
                // Logger is only set when a client is built, so the temp-folder crash file and the
                // analytics report are the records that survive an Activate failure.
                Logger?.Error(ex);
                TryWriteStartupCrashFile("activate", ex);
                ReportStartupFailureToAdp(ex, "Plugin failed during Activate");
            }
        }

        /// <summary>
        /// Called by Inventor when the add-in is unloaded: undoes what <see cref="Activate"/> did and closes the connector UI.
        /// </summary>
        public void Deactivate()
        {
            try
            {
                // Makes the FDX import controls that OnActivateDocument hid visible again. This
                // step has its own try block, so a failure here does not stop the rest of the
                // teardown.
                ControlDefinition fdxImportDefinition = FindControlDefinition("Autodesk:MFGInterop:FdxImportCmd");
                if (fdxImportDefinition != null)
                {
                    foreach (CommandControl control in InventorApp.UserInterfaceManager.AllReferencedControls(fdxImportDefinition))
                    {
                        control.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex);
            }

            // Both references to the UI manager are cleared, so static callers no longer see the
            // destroyed manager.
            uiManager?.Destroy();
            uiManager = null;
            UiManagerNew = null;

            RemoveRibbonPanel(ref ribbonPanel);
            RemoveRibbonPanel(ref ribbonPanel_p);
            // Handlers are detached only where the flags show they were attached, and the flags
            // are reset for a later Activate.
            if (buttonDefinition != null)
            {
                if (onExecuteHandlerAttached)
                {
                    buttonDefinition.OnExecute -= ButtonDefinition_OnExecute;
                    onExecuteHandlerAttached = false;
                }
                if (onHelpHandlerAttached)
                {
                    buttonDefinition.OnHelp -= ButtonDefinition_OnHelp;
                    onHelpHandlerAttached = false;
                }
                buttonDefinition = null;
            }

            if (applicationEvents != null)
            {
                applicationEvents.OnActivateDocument -= UiApplication_OnActivateDocument;
                applicationEvents.OnSaveDocument -= UiApplication_OnSaveDocument;
                applicationEvents.OnCloseDocument -= UiApplication_OnCloseDocument;
                applicationEvents.OnDocumentChange -= UiApplication_OnDocumentChange;
                applicationEvents = null;
            }
            if (_userInputEvents != null)
            {
                _userInputEvents.OnActivateCommand -= UserInputEvents_OnActivateCommand;
                _userInputEvents.OnSelect -= UserInputEvents_OnSelect;
                _userInputEvents = null;
            }

            // The resolver is removed and the application references are dropped last, after
            // everything obtained through them has been detached.
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            InventorApp = null;
            m_inventorApplication = null;

            // Forces a collection and waits for finalizers, so the COM wrappers dropped above are
            // finalized before Inventor unloads the add-in.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Required by the add-in interface; this add-in runs no commands through it.
        /// </summary>
        public void ExecuteCommand(int CommandID)
        {
        }

        public object Automation
        {
            // This property is provided to allow the AddIn to expose an API 
            // of its own to other programs. Typically, this  would be done by
            // implementing the AddIn's API interface in a class and returning 
            // that class object through this property.

            get
            {
                return null;
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Get the Application Name
        /// </summary>
        /// <returns></returns>
        private string GetApplicationName()
        {           
            // A fixed name used in folder names, analytics and UI options; the running Inventor is
            // not queried.
            return "Autodesk Inventor Professional 2027";
        }

        internal void ShowConnectorUI()
        {
            try
            {
                // The exchange state is rebuilt on each call: it is reset, then filled with the
                // active document and the exchanges stored in it.
                ExchangeStateManager.Instance.Reset();
                Document InventorActiveDocument = InventorApp.ActiveDocument;
                ExchangeStateManager.Instance.OpenDocuments.Add(InventorActiveDocument);
                // With no active document, reading DisplayName throws, and the catch below handles
                // it as a startup failure.
                CurrentFile = InventorActiveDocument.DisplayName;
                var exchnages = exchangeReader.ReadAssemblyExchange(InventorActiveDocument);
                ExchangeStateManager.Instance.Exchanges.AddRange(exchnages);
                var config = GetAppConfiguration();
                var moduleMode = config.AppSettings.Settings["ApplicationMode"]?.Value;
                // The 'ApplicationDataPath' key must exist in the config file, because .Value is
                // read without a null check. An empty value falls back to the roaming application
                // data folder.
                var baseDataPath = config.AppSettings.Settings["ApplicationDataPath"].Value;
                string applicationName = GetApplicationName();

                if (string.IsNullOrEmpty(baseDataPath))
                {
                    baseDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                }

                // For example, an empty setting gives '<AppData>\Autodesk Inventor Professional
                // 2027 - Connector'.
                baseDataPath = Path.Combine(baseDataPath, applicationName + " - Connector");
                applicationBasePath = baseDataPath;

                // A new UI manager, client and model are built only when there is no manager, it
                // has no bridge, or its bridge is not connected; otherwise the existing UI is
                // restored.
                if (uiManager == null || uiManager.InteropBridge == null || !uiManager.InteropBridge.ClientConnected)
                {
                    var loglevel = config.AppSettings.Settings["LogLevel"]?.Value;
                    UiManagerNew = uiManager = new ConnectorUiManager();
                    uiManager.Initialize(new UiManagerOptions() { application = InventorApp });
                    IAuth auth = new InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());
                    // Order matters here: GetSdkOptionsConnectorDefaults fills sdkOptions,
                    // GetSDKOptions reads it and creates baseExchangeModel, and the model is cast
                    // only after that call returns.
                    sdkOptions = GetSdkOptionsConnectorDefaults(config, auth);
                    Client client = new Client(sdkOptions);
                    // Debug-level logging and HTTP debug logging are switched on for every client
                    // built on this path.
                    client.SDKOptions.Logger.SetDebugLogLevel();
                    client.EnableHttpDebugLogging();
                    Logger = client.SDKOptions.Logger;
                    Storage = client.SDKOptions.Storage;
                    Logger?.Information("Build Configuration: Release", nameof(ShowConnectorUI));
                    sdkOptions = GetSDKOptions(config, client);
                    ConnectorInvModel = (ConnectorInventorModel)baseExchangeModel;
                    ClientObj = client;
                }
                else
                {
                    // Restores the connected UI instead of creating a second client.
                    uiManager.RestoreConnectorUi();
                }
            }
            catch (Exception ex)
            {
                // Failures are recorded in the log, in a 'showconnectorui' crash file and in the
                // analytics report.
                Logger?.Error("Error in ShowConnectorUI: " + ex.Message, nameof(ShowConnectorUI));
                TryWriteStartupCrashFile("showconnectorui", ex);
                ReportStartupFailureToAdp(ex, "Plugin failed during ShowConnectorUI");
            }
        }

        /// <summary>
        /// UI connector model sdkoptions.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="client"></param>
        private SDKOptions GetSDKOptions(Configuration config, Client client)
        {
            // Try to read version from the assembly metadata (most reliable)
            string currentDllVersion = Utilities.GetCurrentDllVersion3Part();
            string applicationName = GetApplicationName();

            
            // The mode is fixed to ReadWrite, and all three branches build the same
            // ConnectorInventorModel from the application, client and login data.
            ApplicationMode modeCurrent = ApplicationMode.ReadWrite;

            if (modeCurrent == ApplicationMode.ReadOnly)
            {
                baseExchangeModel = new ConnectorInventorModel(InventorApp, client, LoginData);
            }
            else if (modeCurrent == ApplicationMode.WriteOnly)
            {
                baseExchangeModel = new ConnectorInventorModel(InventorApp, client, LoginData);
            }
            else
            {
                baseExchangeModel = new ConnectorInventorModel(InventorApp, client, LoginData);
            }

            // sdkOptions is the field GetSdkOptionsConnectorDefaults filled and ShowConnectorUI
            // passed to the client. Its logger, storage, hosting provider, auth and root path are
            // handed to the UI.
            ILogger logger = sdkOptions.Logger;
            ShowUiOptions showUiOptions = new ShowUiOptions()
            {
                ProductName = applicationName + BuildConfiguration.GetDisplayTag(),
                InstalledVersion = currentDllVersion + BuildConfiguration.GetVersionSuffix(),
                ConnectorRootPath = sdkOptions.ConnectorRootPath,
                Mode = modeCurrent,
                Auth = sdkOptions.AuthProvider,
                Logger = logger,
                Storage = sdkOptions.Storage,
                HostingProvider = sdkOptions.HostingProvider,
                Config = GetAppConfiguration(),
                InventorExchangeModel = baseExchangeModel
            };

            // The UI is shown with the new model before the analytics object is replaced, and the
            // caller gets back the same options object.
            uiManager.ShowConnectorUi(showUiOptions);

            // Replaces the options' analytics object with one rooted at the connector root path.
            sdkOptions.AdpAnalytics = InventorConnectorAdp.Create(InventorApp, sdkOptions.ConnectorRootPath);

            return sdkOptions;
        }

        /// <summary>
        /// SDK options for connector defaults.
        /// </summary>
        /// <param name="config"></param>
        private SDKOptions GetSdkOptionsConnectorDefaults(System.Configuration.Configuration config, IAuth auth)
        {
            string InventorProductName = "Autodesk Data Exchange Connector for Inventor";
            string InventorInstalledVersion = InventorApp.SoftwareVersion.DisplayVersion;
            string currentDllVersion = Utilities.GetCurrentDllVersion3Part();
            var baseDataPath = config.AppSettings.Settings["ApplicationDataPath"].Value;

            // Use app name based on host product
            string applicationName = GetApplicationName();

            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }

            baseDataPath = Path.Combine(baseDataPath, applicationName + " - Connector");
            applicationBasePath = baseDataPath;

            // Also sets the static API base URL from the environment, as a side effect.
            GetDataExchangeApiBaseUrl(config);

            // The connector version comes from this DLL plus the build suffix, while the host
            // version is Inventor's own display version.
            string inventorInstalledVersion = currentDllVersion + BuildConfiguration.GetVersionSuffix();
            string inventorProductName = InventorProductName + BuildConfiguration.GetDisplayTag();
            string hostProductName = applicationName + BuildConfiguration.GetDisplayTag();

            return new ConnectorDefaults
            {
                ConnectorName = inventorProductName,
                ConnectorVersion = inventorInstalledVersion,
                ConnectorRootPath = baseDataPath,
                HostApplicationName = hostProductName,
                HostApplicationVersion = InventorInstalledVersion,
                AuthProvider = auth,
                AdpAnalytics = InventorConnectorAdp.Create(InventorApp, baseDataPath),
                UpdateCheckFrequency = 150
            };
        }

        /// <summary>
        /// method to refresh the existing connector UI when any new document is activate.
        /// </summary>
        private void RefreshExchangesOnDocumentChanged()
        {
            try
            {
                // Resets and re-reads the exchange state here; ShowConnectorUI repeats the same
                // reset and read before restoring the connected UI.
                ExchangeStateManager.Instance.Reset();
                Document InventorActiveDocument = InventorApp.ActiveDocument;
                ExchangeStateManager.Instance.OpenDocuments.Add(InventorActiveDocument);
                var exchanges = exchangeReader.ReadAssemblyExchange(InventorActiveDocument);
                ExchangeStateManager.Instance.Exchanges.AddRange(exchanges);

                // With no active document, the UI manager is destroyed and cleared, so the next
                // button click builds a new one.
                if (InventorActiveDocument != null)
                {
                    if (uiManager != null)
                    {
                        // We want to keep the viewer instance and just update the exchanges via ConnectorInvModel
                        // instead of creating a new UI and new Client instance.
                        ShowConnectorUI();
                    }
                }
                else
                {
                    uiManager.Destroy();
                    uiManager = null;
                    System.Windows.Forms.MessageBox.Show(
                        "Data Exchange is only supported for Inventor Assembly (.iam) and Inventor Part (.prt) environment..!", "Data Exchange - Inventor Connector", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex);
            }
        }

        /// <summary>
        /// Set the local app data path for logging.
        /// </summary>
        private void SetBaseLogPath()
        {
            Cursor.Current = Cursors.WaitCursor;
            var hostProduct = InventorApp.SoftwareVersion;
            var appConfig = GetAppConfiguration();
            var baseDataPath = appConfig.AppSettings.Settings["ApplicationDataPath"].Value;
            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            var currentDllVersion = Utilities.GetCurrentDllVersion3Part();
            string applicationName = GetApplicationName();
            DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(baseDataPath, applicationName + " - Connector"));
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            else
            {
                // An existing connector folder has its Workspace subfolder deleted on each
                // Activate; a missing folder is simply created.
                DeleteDirectory(new DirectoryInfo(dirInfo.FullName + @"\Workspace"));
            }
            // Creates Logs\FDXLogs under the connector folder, for example '<AppData>\Autodesk
            // Inventor Professional 2027 - Connector\Logs\FDXLogs'.
            DirectoryInfo logDirInfo = new DirectoryInfo(Path.Combine(dirInfo.FullName, "Logs", "FDXLogs"));
            if (!logDirInfo.Exists)
            {
                logDirInfo.Create();
            }
            applicationBasePath = dirInfo.FullName;
        }

        private static Configuration GetAppConfiguration()
        {
            // Opens '<add-in DLL path>.config' instead of the host executable's config file, which
            // would be Inventor's.
            var customConfigPath = Assembly.GetExecutingAssembly().Location + ".config";
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap { ExeConfigFilename = customConfigPath };
            return ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
        }

        private static void DeleteDirectory(DirectoryInfo directoryInfo)
        {
            if (!directoryInfo.Exists) return;

            // Deletes the files first, then the subfolders recursively, then the folder itself.
            // Any failure, such as a locked file, is swallowed and leaves the rest in place.
            try
            {
                foreach (FileInfo file in directoryInfo.GetFiles())
                    file.Delete();

                foreach (DirectoryInfo subDir in directoryInfo.GetDirectories())
                    DeleteDirectory(subDir); // recursive delete

                directoryInfo.Delete(); // delete the root folder
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Environment API base url.
        /// </summary>
        /// <param name="config"></param>
        private static void GetDataExchangeApiBaseUrl(Configuration config)
        {
            // The DXSDKEnvironment variable is compared without regard to case: 'stg' or 'STG'
            // selects the 'stg' setting, while an unset or any other value selects 'prod'. The
            // chosen key must exist in the config.
            if (Environment.GetEnvironmentVariable("DXSDKEnvironment")?.ToLower() == "stg")
            {
                FdxAPIBaseURL = config.AppSettings.Settings["stg"].Value;
            }
            else
            {
                FdxAPIBaseURL = config.AppSettings.Settings["prod"].Value;
            }
        }

        /// <summary>
        /// Initialize the new client with latest inventor SDK version.
        /// </summary>
        /// <param name="application"></param>
        public Client GetIClient(Application application)
        {
            // A second way to get a client: it builds its own options, logger, storage and hosting
            // provider instead of going through the connector UI.
            var document = application.ActiveDocument;
            userDataImpl = new InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());

            // CurrentFile is stored without its extension here; for example, 'Frame.iam' gives
            // 'Frame'.
            CurrentFile = Path.GetFileNameWithoutExtension(document.DisplayName);
            var config = GetAppConfiguration();
            sdkOptions = GetSDKOptionsForClient(config);
            var logLevel = config.AppSettings.Settings["LogLevel"].Value;
            ClientObj = new Client(sdkOptions);
            // Logger is taken from the client and handed to the InvUserDetails auth provider
            // through a null-forgiving cast, which relies on GetSDKOptionsForClient having set an
            // InvUserDetails.
            Logger = ClientObj.SDKOptions.Logger;

            ((sdkOptions.AuthProvider as InvUserDetails)!).logger = Logger;
                Logger = ClientObj.SDKOptions.Logger;
            // Debug logging is enabled only when LogLevel equals 'Debug' in any letter case, and
            // the LogLevel key must be present.
            if (string.Equals(logLevel, LogLevel.Debug.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                Logger?.SetDebugLogLevel();
                ClientObj.EnableHttpDebugLogging();
            }
            return ClientObj;
        }

        /// <summary>
        /// SDK options for client.
        /// </summary>
        /// <param name="config"></param>
        private SDKOptions GetSDKOptionsForClient(Configuration config)
        {
            // Try to read version from the assembly metadata (most reliable)
            string InventorProductName = "Autodesk Data Exchange Connector for Inventor";
            string InventorInstalledVersion = InventorApp.SoftwareVersion.DisplayVersion;
            string currentDllVersion = Utilities.GetCurrentDllVersion3Part();
            var baseDataPath = config.AppSettings.Settings["ApplicationDataPath"].Value;

            // Use app name based on host product
            string applicationName = GetApplicationName();

            if (string.IsNullOrEmpty(baseDataPath))
            {
                baseDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }

            baseDataPath = Path.Combine(baseDataPath, applicationName + " - Connector");
            applicationBasePath = baseDataPath;

            // A new auth object is shared by the options and the hosting provider, and a file
            // logger writing under '<root>\logs' replaces the static Logger before the provider
            // receives it.
            IAuth authentication = new InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());
            
            // Initialize Logger
            Logger = new Log(Path.Combine(applicationBasePath, "logs"));

            // The token is fetched through the lambda, calling GetAuthToken(false), each time the
            // provider asks for one, not once here.
            IHostingProvider hostingProvider = new ACC(Logger, () =>
            {
                return authentication.GetAuthToken(false);
            });

            string inventorInstalledVersion = currentDllVersion + BuildConfiguration.GetVersionSuffix();
            string inventorProductName = InventorProductName + BuildConfiguration.GetDisplayTag();
            string hostProductName = applicationName + BuildConfiguration.GetDisplayTag();

            return new SDKOptions()
            {
                ConnectorName = hostProductName,
                ConnectorRootPath = applicationBasePath,
                ConnectorVersion = inventorInstalledVersion,
                HostApplicationVersion = InventorInstalledVersion,
                HostApplicationName = hostProductName,
                AuthProvider = authentication,
                Storage = new Storage(applicationBasePath),
                HostingProvider = hostingProvider,
                Logger = Logger,
                AdpAnalytics = InventorConnectorAdp.Create(InventorApp, applicationBasePath)
            };
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This function is for hiding ui in static refresh pulgin
        /// </summary>
        public static void HideUI()
        {
            // Requires ShowConnectorUI to have created the UI manager and Deactivate not to have
            // cleared it; otherwise UiManagerNew is null and this throws.
            UiManagerNew.InteropBridge.SetWindowState(WindowState.Hide);
        }

        /// <summary>
        /// This function is for show ui for static shared plugin.
        /// </summary>
        public static void ShowUI()
        {
            // Has the same precondition as HideUI.
            UiManagerNew.InteropBridge.SetWindowState(WindowState.Show);
        }
        #endregion
    }
}
