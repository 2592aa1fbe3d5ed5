/*
 * Builds the bridge between Inventor and the connector web UI and drives what it shows. Initialize
 * must run first, because ShowConnectorUi reads the stored application. On its first call, or
 * after Destroy, ShowConnectorUi builds a form data source and form factory around the active
 * document, plus a host data provider. It hooks platform attributes onto the client and configures
 * the bridge with the UI dispatcher and Inventor's main window. Later calls and RestoreConnectorUi
 * reuse that bridge and relaunch it. When a thumbnail is generated, the data source calls
 * ElementCalculationForSpeedBump, which counts assembly content and sends a warning through
 * SendNotification once the total reaches the threshold.
 */
using Autodesk.DataExchange;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.UI;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Inventor;
using InventorConnector.CADFramework.Models;
using InventorConnector.Common;
using InventorConnector.CustomForm;
using InventorConnector.Helper;
using InventorConnector.InvUserDetail;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Threading;
using IoPath = System.IO.Path;
using AdskAssemblyDoc = Inventor.AssemblyDocument;
using AdskDocument = Inventor.Document;
using EventArgs = System.EventArgs;

namespace InventorConnector.UI
{
    /// <summary>
    /// Class to handle different aspect of Connector UI expansion
    /// </summary>
    internal class ConnectorUiManager : IConnectorUiManager
    {
        /// <summary>
        /// Element count at or above which the size warning is sent. The same value is passed as
        /// the notification timeout in milliseconds, so the warning lasts 5000 ms.
        /// </summary>
        private const int ELEMENT_COUNT_THRESHOLD = 5000;
        #region local variables
        /// <summary>
        /// InitializeAndLaunchAsync uses this instance to mark the manager as running. The instance
        /// built inside ShowConnectorUi is a local and does not replace this field.
        /// </summary>
        private readonly InvUserDetails InvUserDetails = new InvUserDetails();
        /// <summary>
        /// Assigned by Initialize; ShowConnectorUi reads the active document from it.
        /// </summary>
        internal Application application;
        private BaseExchangeModel baseExchangeModel;
        private IInteropBridge applicationInteropBridge;
        private ILogger _logger;
        private AdskDocument CurrentActiveDocument => uiApp.ActiveDocument;
        private Application uiApp;
        private CustomFormDataSource dataSource;
        private ICustomFormFactory customFormFactory;
        private InventorDataProvider inventorDataProvider;
        /// <summary>
        /// Passed to the bridge as EnableTaskCancellation; nothing in this class reassigns it.
        /// </summary>
        private bool isTaskCancellationEnabled = true;
        /// <summary>
        /// Counter shared by ElementCalculationForSpeedBump, which resets it, and the recursive
        /// walker, which increments it.
        /// </summary>
        public int totalElementCount;

        #endregion

        #region Public Methods
        /// <summary>
        /// UiManager constructor
        /// </summary>
        public void Initialize(UiManagerOptions options)
        {
            // Only stores the application; the bridge is built later in ShowConnectorUi.
            application = options.application;
        }

        /// <summary>
        /// Destroy when application is closing/ disposing
        /// </summary>
        public void Destroy()
        {
            // Repeated calls do nothing, and clearing the reference makes the next ShowConnectorUi
            // build a new bridge.
            if (applicationInteropBridge != null)
            {
                // Intimate eTransmit UI about closing Inventor
                applicationInteropBridge.SetWindowState(WindowState.Close);

                // Clear applicationInteropBridge reference.
                applicationInteropBridge = null;
            }
        }

        /// <summary>
        /// Show connector UI in Inventor
        /// </summary>
        /// <param name="options"></param>
        public void ShowConnectorUi(ShowUiOptions options)
        {
            // The bridge is built only when none exists; otherwise the method goes straight to
            // relaunching the existing one.
            if (applicationInteropBridge == null)
            {
                // Taking any exception logger reference.
                _logger = options.Logger;

                // Assigning current open exchange model.
                baseExchangeModel = options.InventorExchangeModel;

                _Document activeDocument = application.ActiveDocument;
                dataSource = new CustomFormDataSource(application)
                {
                    CurrentDocument = activeDocument
                };

                // Ties the size check to thumbnail generation, so the warning appears while the
                // user is preparing an exchange.
                dataSource.OnThumbnailGenerated += ElementCalculationForSpeedBump;
                customFormFactory = new CustomFormFactory(options.Mode, dataSource);

                inventorDataProvider = new InventorDataProvider(activeDocument);

                IClient client = baseExchangeModel.Client;
                // Only the concrete Client takes the PlatformAttributes callback. A method group
                // is assigned, so attributes are read from the live form each time they are
                // requested.
                if (client is Client dxClient)
                {
                    dxClient.PlatformAttributes = GetPlatformAttributes;
                }
                // The options start from the client's settings before the host-specific pieces are
                // added.
                var bridgeOptions = InteropBridgeOptions.FromClient(client);
                bridgeOptions.CustomFormFactory = customFormFactory;
                bridgeOptions.Exchange = options.InventorExchangeModel;
                bridgeOptions.HostDataProvider = inventorDataProvider;
                // Captures the dispatcher of the calling thread, so work the bridge sends through
                // MainThreadInvoker runs on the thread that called ShowConnectorUi.
                StandardAddInServer.UIDispatcher = Dispatcher.CurrentDispatcher;
                bridgeOptions.Invoker = new MainThreadInvoker(StandardAddInServer.UIDispatcher);
                bridgeOptions.EnableHideUnhideExchange = true;

                Process currentProcess = Process.GetCurrentProcess();
                // Inventor's process main window is handed to the bridge as the host window.
                bridgeOptions.HostWindowHandle = currentProcess.MainWindowHandle;
                bridgeOptions.EnableHideUnhideExchange = true;

                bridgeOptions.EnableTaskCancellation = isTaskCancellationEnabled;

                applicationInteropBridge = InteropBridgeFactory.Create(bridgeOptions);
                // Each time the UI connects, the active document's name is pushed to it; a null
                // name is sent as an empty string.
                applicationInteropBridge.ClientStateChanged += (s, e) =>
                {
                    _logger?.Information($"UI client state changed: {e.IsConnected}");

                    if (e.IsConnected)
                    {
                        AdskDocument activeDoc = application.ActiveDocument;
                        applicationInteropBridge.SetDocumentName(activeDoc.DisplayName ?? string.Empty);
                    }
                };

                // To collect data of user
                var invUserDetails = new InvUserDetails(new AuthOptions());

                // The new bridge starts in the Close state; InitializeAndLaunchAsync sets Show
                // after launching.
                applicationInteropBridge?.SetWindowState(WindowState.Close);
            }

            // Initialize bridge and launch connector UI.
            InitializeAndLaunchAsync();
        }

        /// <summary>
        /// Only assembly documents are counted; any other document type keeps count at 0 and
        /// returns early. For example, 4800 occurrences, 150 sketches and 100 primitive items give
        /// 5050, which triggers the warning. Exceptions are logged, not rethrown.
        /// </summary>
        internal void ElementCalculationForSpeedBump(AdskDocument document)
        {
            try
            {
                int count = 0;
                // Reset because the walker adds to this field; without it, counts would pile up
                // across thumbnails.
                totalElementCount = 0;
                if(document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    AssemblyComponentDefinition invAssemblyComponentDef = (document as AdskAssemblyDoc).ComponentDefinition;
                    ComponentOccurrences invAssemblyComponentDefOccurrences = invAssemblyComponentDef.Occurrences;
                    count = GetOccurrencesRecursive(invAssemblyComponentDefOccurrences);
                    PlanarSketches assemblySketches = invAssemblyComponentDef.Sketches;
                    count += assemblySketches.Count;
                    SketchContent skeletonProperiesContent = InventorPrimitives.CheckPrimitiveData(invAssemblyComponentDef);
                    count += skeletonProperiesContent.TotalCount;

                }
                // Below the threshold nothing is sent: 4999 returns here, while 5000 produces the
                // warning.
                if (count < ELEMENT_COUNT_THRESHOLD)
                    return;
                var message = $"This exchange contains {count} elements and may take a few minutes to create. " +
    "Please keep Inventor open during the process. Consider using subsets of data for quicker exchange creation.";

                SendNotification(message, Autodesk.DataExchange.Core.Enums.NotificationType.Warning, ELEMENT_COUNT_THRESHOLD);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(ex);
            }

        }

        /// <summary>
        /// Recursively traverse through occurrence count
        /// </summary>
        /// <param name="occurrences"></param>
        /// <returns></returns>
        public int GetOccurrencesRecursive(ComponentOccurrences occurrences)
        {
            // The COM collection is turned into a list before walking.
            return GetOccurrencesRecursive(OccurrenceComHelper.ToList(occurrences));
        }

        /// <summary>
        /// List-based recursive walker.
        /// </summary>
        private int GetOccurrencesRecursive(List<ComponentOccurrence> occurrences)
        {
            try
            {
                // A null list leaves the counter unchanged and returns it.
                if (occurrences == null)
                    return totalElementCount;

                foreach (ComponentOccurrence oComponentOccurrence in occurrences)
                {
                    // The name is read before the inner try so every catch block can log which
                    // occurrence failed.
                    string slug = OccurrenceComHelper.SafeDisplayName(oComponentOccurrence);
                    try
                    {
                        // Suppressed or invisible occurrences are skipped together with their
                        // whole subtree.
                        if (oComponentOccurrence.Suppressed)
                            continue;

                        if (!oComponentOccurrence.Visible)
                            continue;

                        // Broken-reference occurrences are skipped entirely.
                        if (OccurrenceComHelper.IsUnresolvedReference(oComponentOccurrence, out string refError))
                        {
                            // A non-null refError means the reference descriptor could not be
                            // read, which is logged as an error; otherwise a warning is logged.
                            // Either way the occurrence is skipped.
                            if (refError != null)
                                StandardAddInServer.Logger?.Error($"Could not read reference descriptor of '{slug}' ({refError}). Skipping.",
                                    nameof(GetOccurrencesRecursive));
                            else
                                StandardAddInServer.Logger?.Warning($"Skipping unresolved occurrence '{slug}' (broken file reference).",
                                    nameof(GetOccurrencesRecursive));
                            continue;
                        }

                        // Counted before descending, so each included occurrence adds one and its
                        // children add themselves. Two subassemblies holding three parts each give
                        // 2 + 6 = 8.
                        totalElementCount++;

                        if (OccurrenceComHelper.TryGetSubOccurrences(
                                oComponentOccurrence,
                                out ComponentOccurrencesEnumerator subOccurrences,
                                out int subOccurrencesCount,
                                out string subError))
                        {
                            // An empty sub-collection needs no recursion.
                            if (subOccurrencesCount > 0)
                            {
                                List<ComponentOccurrence> occurrencesList = OccurrenceComHelper.ToList(subOccurrences);
                                // The return value is ignored because the shared field already
                                // carries the running count.
                                GetOccurrencesRecursive(occurrencesList);
                            }
                        }
                        else
                        {
                            // The parent stays counted, but its subtree is left out.
                            StandardAddInServer.Logger?.Warning($"Could not read SubOccurrences of '{slug}' ({subError}). Skipping subtree.",
                                nameof(GetOccurrencesRecursive));
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException comEx)
                    {
                        // A failure on one occurrence is logged and the loop moves on to the next
                        // sibling. If the failure came after the increment, the occurrence is
                        // already counted.
                        StandardAddInServer.Logger?.Error($"COM error walking occurrence '{slug}' (HRESULT 0x{comEx.HResult:X8}): {comEx.Message}. Skipping.",
                            nameof(GetOccurrencesRecursive));
                    }
                    catch (Exception exInstance)
                    {
                        StandardAddInServer.Logger?.Error($"Error walking occurrence '{slug}': {exInstance.Message}. Skipping.",
                            nameof(GetOccurrencesRecursive));
                    }
                }

                return totalElementCount;
            }
            catch (Exception ex)
            {
                // An error outside the per-occurrence handling returns 0, which the top-level
                // caller then uses as its occurrence count.
                StandardAddInServer.Logger.Error(ex.Message, nameof(GetOccurrencesRecursive));
                return 0;
            }
        }

        /// <summary>
        /// Resolves the live form and returns the attributes to forward onto the
        /// exchange request.
        /// </summary>
        internal Dictionary<string, string> GetPlatformAttributes()
        {
            // Returns an empty dictionary when there is no factory or no AdvancedCreateOptions
            // form, when the form is not a CreateExchangeForm, or when it returns null. The client
            // therefore always gets a map.
            return (customFormFactory?.GetExistingForm(CustomFormId.AdvancedCreateOptions)
                    as CreateExchangeForm)?.GetPlatformAttributes()
                   ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Restore Connector UI
        /// </summary>
        public void RestoreConnectorUi()
        {
            // Update name for current document.
            applicationInteropBridge.SetDocumentName(((AdskDocument)StandardAddInServer.InventorApp
                .ActiveDocument).DisplayName);

            // Refresh exchange list.
            applicationInteropBridge.RefreshExchangeList();

            // switch the document info in host data provider
            if (inventorDataProvider != null)
            {
                // Points the provider at the document that is active now, so the UI reads from it
                // after a document switch.
                inventorDataProvider.CurrentDocument = StandardAddInServer.InventorApp.ActiveDocument;
            }

            // Initialize bridge and launch connector UI.
            InitializeAndLaunchAsync();
        }

        /// <summary>
        /// Sends notification to the UI.
        /// </summary>
        /// <param name="message">The text to be displayed.</param>
        /// <param name="notificationType"> Type of the notification.</param>
        /// <param name="timeoutMs"> time out in millisecond.</param>
        public void SendNotification(string message, NotificationType notificationType, int timeoutMs = 5000)
        {
            // Info is the default, so any NotificationType not listed below also maps to Info.
            Severity severity = Severity.Info;

            switch (notificationType)
            {
                case NotificationType.Error:
                    severity = Severity.Error;
                    break;
                case NotificationType.Warning:
                    severity = Severity.Warning;
                    break;
                case NotificationType.Information:
                    severity = Severity.Info;
                    break;
            }

            // With no bridge, the notification is dropped without error.
            applicationInteropBridge?.SendNotification(message, severity, timeoutMs);
        }

        public ConnectorInventorModel connectorInventorModel
        {
            // Null when the exchange model is not a ConnectorInventorModel.
            get { return baseExchangeModel as ConnectorInventorModel; }
        }

        /// <summary>
        /// Gets the UI interop bridge for host registration.
        /// </summary>
        public IInteropBridge InteropBridge => applicationInteropBridge;

        /// <summary>
        /// Gets the native window handle for the ConnectorUI WebView2 window.
        /// </summary>
        public IntPtr GetUiWindowHandle()
        {
            // Zero when no bridge has been created.
            return applicationInteropBridge?.UiWindowHandle ?? IntPtr.Zero;
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// Because this is async void, callers continue before the launch finishes. Any exception
        /// is caught and logged here, since no caller can observe it.
        /// </summary>
        private async void InitializeAndLaunchAsync()
        {
            try
            {
                if (InvUserDetails != null)
                {
                    InvUserDetails.IsApplicationManagerRunning = true;
                }
                // InitializeAsync runs only once per bridge; later calls only launch and show.
                if (!applicationInteropBridge.Initialized)
                {
                    // Initializing interop-changes..
                    await applicationInteropBridge.InitializeAsync();
                }

                await applicationInteropBridge.LaunchConnectorUiAsync();
                // Shown only after the launch completes.
                applicationInteropBridge.SetWindowState(WindowState.Show);
            }
            catch (System.Exception e)
            {
                _logger?.Error(e);
            }
        }
        #endregion

    }
}
