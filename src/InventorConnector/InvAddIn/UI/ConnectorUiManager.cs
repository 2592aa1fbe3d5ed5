/*
 * Builds and drives the Data Exchange connector panel for the active Inventor document. Initialize
 * stores the Inventor application, and the first ShowConnectorUi call wires a custom form data
 * source, a form factory and a host data provider into an interop bridge, which later calls reuse;
 * Destroy drops the bridge so the next show rebuilds it. Each show or restore ends in
 * InitializeAndLaunchAsync, which initializes the bridge once, launches the panel and expands it.
 * When the data source reports a generated thumbnail, the assembly's elements are tallied into a
 * shared field and a warning notification is posted at 5000 or more.
 */
using Autodesk.DataExchange;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.CustomForm.Util;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Extensions.HostingProvider;
using Autodesk.DataExchange.OpenAPI.Datamanagement.Common;
using Autodesk.DataExchange.UI;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Exchanges;
using InvAddIn.Common;
using InvAddIn.converter;
using InvAddIn.converter.AssemblyConverter;
using InvAddIn.CustomForm;
using Inventor24CADUtility.BaseClass;
using Inventor24CADUtility.Helpers;
using Inventor24CADUtility.Models;
using Inventor24CADUtility.Models.Data;
using Inventor24CADUtility.Models.Iam;
using Inventor24CADUtility.Models.Metadata;
using Inventor24CADUtility.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Threading;
using luird = InvAddIn.Utils.LUIRD;
using Utils = CADFramework.Common.Utils;

namespace InvAddIn.UI
{
    internal class ConnectorUiManager : IConnectorUiManager
    {
        /// <summary>
        /// Counts at or above this value post the size warning, and the same value is passed as
        /// that warning's timeout in milliseconds.
        /// </summary>
        private const int ELEMENT_COUNT_THRESHOLD = 5000;
        /// <summary>
        /// Set by Initialize; ShowConnectorUi reads its active document, so Initialize has to run
        /// first.
        /// </summary>
        internal Inventor.Application application;
        /// <summary>
        /// Set on the first ShowConnectorUi; its Client is the basis for the bridge options, and
        /// connectorInventorModel casts it.
        /// </summary>
        private BaseExchangeModel? baseExchangeModel = null;
        /// <summary>
        /// Null before the first ShowConnectorUi and again after Destroy, and that null is what
        /// makes ShowConnectorUi rebuild all the wiring.
        /// </summary>
        private IInteropBridge? applicationInteropBridge = null;
        private ILogger? _logger = null;
        private Inventor.Application uiApp;
        private InvAddIn.CustomForm.CustomFormDataSource dataSource;
        private ICustomFormFactory customFormFactory;
        private InvAddIn.Common.InventorDataProvider inventorDataProvider;
        private Inventor.Document CurrentActiveDocument => uiApp.ActiveDocument;

        public void Initialize(UiManagerOptions options)
        {
            application = options.application;
        }

        public void Destroy()
        {
            // Leaves the panel in the Open state before the reference is dropped; this needs a
            // bridge that ShowConnectorUi has already created.
            applicationInteropBridge.SetWindowState(WindowState.Open);
            applicationInteropBridge = null;
        }

        InventorConnector.InvUserDetail.InvUserDetails InvUserDetails = new InventorConnector.InvUserDetail.InvUserDetails();
        bool isTaskCancellationEnabled = true;

        public void ShowConnectorUi(ShowUiOptions options)
        {
            // The data source, form factory, data provider and bridge are built only on the first
            // call, or the first after Destroy; later calls go straight to relaunching.
            if (applicationInteropBridge == null)
            {
                _logger = options.Logger;
                baseExchangeModel = options.InventorExchangeModel;
                Inventor._Document? CurrentDocument = application.ActiveDocument;
                dataSource = new InvAddIn.CustomForm.CustomFormDataSource(application);
                dataSource.CurrentDocument = CurrentDocument;
                // Each generated thumbnail starts an element count of the reported document, which
                // may post the size warning.
                dataSource.OnThumbnailGenerated += ElementCalculationForSpeedBump;
                customFormFactory = new InvAddIn.CustomForm.CustomFormFactory(options.Mode, dataSource);
                // Starts on the same document as the data source; RestoreConnectorUi later points
                // it at the new active document.
                inventorDataProvider = new InvAddIn.Common.InventorDataProvider(CurrentDocument);

                Autodesk.DataExchange.Interface.IClient interopClient = baseExchangeModel.Client;

                // We need the Client to be able to set PlatformAttributes
                if (interopClient is Client client)
                {
                    // The method is assigned as a delegate, so attributes are read from the
                    // advanced create form each time the client asks, not captured here.
                    client.PlatformAttributes = GetPlatformAttributes;
                }

                var interopBridgeOptions = InteropBridgeOptions.FromClient(interopClient);
                interopBridgeOptions.CustomFormFactory = customFormFactory;
                interopBridgeOptions.Exchange = options.InventorExchangeModel;
                // host Data provider
                interopBridgeOptions.HostDataProvider = inventorDataProvider;
           
                // The thread that runs this call becomes the recorded UI dispatcher, and the
                // invoker sends bridge work back to it, so this call belongs on Inventor's UI
                // thread.
                InventorConnector2027.StandardAddInServer.UIDispatcher = Dispatcher.CurrentDispatcher;
                interopBridgeOptions.Invoker = new InvAddIn.Common.MainThreadInvoker(InventorConnector2027.StandardAddInServer.UIDispatcher);
                interopBridgeOptions.EnableHideUnhideExchange = true;
                Process currentProcess = Process.GetCurrentProcess();
                interopBridgeOptions.HostWindowHandle = currentProcess.MainWindowHandle;
                interopBridgeOptions.EnableTaskCancellation = isTaskCancellationEnabled;

                // Created only after every option above has been set.
                applicationInteropBridge = InteropBridgeFactory.Create(interopBridgeOptions);

                // Relay Exchange platform client state as a connector manager event.
                applicationInteropBridge.ClientStateChanged += (s, e) =>
                {
                    _logger?.Information($"UI client state changed: {e.IsConnected}");
                    // On connect, the panel shows the active document's display name, or an empty
                    // string when the name is null.
                    if (e.IsConnected)
                    {
                        var name = application.ActiveDocument.DisplayName;
                        applicationInteropBridge.SetDocumentName(name ?? string.Empty);

                    }
                };

                new InventorConnector.InvUserDetail.InvUserDetails(new Autodesk.DataExchange.Authentication.AuthOptions());

                // "Open" Fusion Data Exchange connector UI canvas
                applicationInteropBridge?.SetWindowState(WindowState.Open);
            }

            // Runs on first and repeated calls alike; because it is async void, it returns at its
            // first await and reports failures only to the logger.
            InitializeAndLaunchAsync();
        }

        /// <summary>
        /// Speedbump in case the element count reaches 5000
        /// </summary>
        private void ElementCalculationForSpeedBump(Inventor.Document document)
        {
            try
            {
                // This local hides the field of the same name: the field is reset because
                // GetOccurrencesRecursive adds into it, and the local takes the returned total.
                int totalElementCount = 0;
                this.totalElementCount = 0;

                // Only assemblies are counted; any other document type stays at 0 and never posts
                // the warning.
                if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    var assemblyDocument = document as Inventor.AssemblyDocument;
                    var compDef = assemblyDocument.ComponentDefinition;
                    var occurrences = compDef.Occurrences;
                    totalElementCount = GetOccurrencesRecursive(occurrences);
                    var sketches = compDef.Sketches;
                    totalElementCount += sketches.Count;
                    InventorPrimitives.CheckPrimitiveData(compDef, out var pLines, out var pCircles, out var pArcs, out var pEllipses, out var pPoints);
                    // Example: 4,800 occurrences plus 150 sketches plus 60 sketch primitives gives
                    // 5,010.
                    totalElementCount += pLines.Count();
                    totalElementCount += pCircles.Count();
                    totalElementCount += pArcs.Count();
                    totalElementCount += pEllipses.Count();
                    totalElementCount += pPoints.Count();
                }

                // With the 5,010 example the threshold is reached and the warning is posted; a
                // total of 4,999 returns here silently.
                if (totalElementCount < ELEMENT_COUNT_THRESHOLD)
                {
                    return;
                }

                var message = $"This exchange contains {totalElementCount} elements and may take a few minutes to create. " +
                    $"Please keep Inventor open during the process. Consider using subsets of data for quicker exchange creation.";

                SendNotification(message, NotificationType.Warning, ELEMENT_COUNT_THRESHOLD);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed count never stops the thumbnail
                // event.
                InventorConnector2027.StandardAddInServer.Logger?.Error(ex);
            }
        }
        /// <summary>
        /// Running total shared by the recursion; it must be reset to 0 before each top-level
        /// count.
        /// </summary>
        public int totalElementCount;
        /// <summary>
        /// Walks the occurrence tree depth first, adding one per visible, unsuppressed occurrence
        /// to the shared field and returning the field.
        /// </summary>
        public int GetOccurrencesRecursive(Inventor.ComponentOccurrences occurrences)
        {
            try
            {
                if (occurrences == null)
                {
                    // A null collection adds nothing and returns the running total unchanged.
                    return totalElementCount;
                }

                foreach (Inventor.ComponentOccurrence occurrence in occurrences)
                {
                    try
                    {
                        // A suppressed or hidden occurrence is skipped together with its entire
                        // subtree, so none of its children are counted.
                        if (occurrence.Suppressed)
                        {
                            continue;
                        }
                        if (!occurrence.Visible)
                        {
                            continue;
                        }

                        // The occurrence itself is counted before its children; a parent with 3
                        // visible children adds 4.
                        totalElementCount++;
                        if (occurrence.SubOccurrences.Count > 0)
                        {
                            // The return value is ignored because the recursion already adds into
                            // the shared field.
                            GetOccurrencesRecursive(occurrence.SubOccurrences as Inventor.ComponentOccurrences);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one occurrence is logged and the loop moves on to its
                        // siblings.
                        InventorConnector2027.StandardAddInServer.Logger.Error(ex.Message, "GetOccurrencesRecursive");
                    }
                }
                return totalElementCount;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(ex.Message, "GetOccurrencesRecursive");
                // A failure of the loop itself returns 0 to this caller, even though the shared
                // field may already hold part of the count.
                return 0;
            }
        }

        private Dictionary<string, string> GetPlatformAttributes()
        {
            // The form is not created here; null is passed on when no factory exists or the form
            // has not been opened yet.
            var form = customFormFactory?.GetExistingForm(CustomFormId.AdvancedCreateOptions) as InvAddIn.CustomForm.CreateExchangeForm;
            // Falls back to an empty dictionary, so the client always receives a non-null map.
            return form?.GetPlatformAttributes() ?? new Dictionary<string, string>();
        }

        public void RestoreConnectorUi()
        {
            // Restore connector states
            applicationInteropBridge.SetDocumentName(InventorConnector2027.StandardAddInServer.InventorApp.ActiveDocument.DisplayName);
            // Like Destroy, this needs a bridge that ShowConnectorUi has created.
            applicationInteropBridge.RefreshExchangeList();
            if (inventorDataProvider != null)
            {
                // Points the host data provider at the document that is now active, before the
                // relaunch.
                inventorDataProvider.CurrentDocument = InventorConnector2027.StandardAddInServer.InventorApp.ActiveDocument;
            }
            InitializeAndLaunchAsync();
        }

        public void SendNotification(string message, NotificationType notificationType, int timeoutMs = 5000)
        {
            Autodesk.DataExchange.UI.Core.Enums.Severity severity = Autodesk.DataExchange.UI.Core.Enums.Severity.Info;
            // Any type not listed below keeps the Info severity.
            switch (notificationType)
            {
                case NotificationType.SuccessMessage:
                    severity = Autodesk.DataExchange.UI.Core.Enums.Severity.Success;
                    break;
                case NotificationType.Warning:
                    severity = Autodesk.DataExchange.UI.Core.Enums.Severity.Warning;
                    break;
                case NotificationType.Info:
                    severity = Autodesk.DataExchange.UI.Core.Enums.Severity.Info;
                    break;
            }
            // With no bridge the notification is dropped without an error.
            applicationInteropBridge?.SendNotification(message, severity, timeoutMs);
        }
        public InventorConnector.ConnectorInventorModel? connectorInventorModel { get { return baseExchangeModel as InventorConnector.ConnectorInventorModel; } }
        public IInteropBridge? InteropBridge => applicationInteropBridge;
        public nint GetUiWindowHandle()
        {
            // IntPtr.Zero is returned when no bridge exists.
            return applicationInteropBridge?.UiWindowHandle ?? IntPtr.Zero;
        }
      
        private async void InitializeAndLaunchAsync()
        {
            try
            {
                if (InvUserDetails is not null)
                {
                    InvUserDetails.IsApplicationManagerRunning = true;
                }

                // Initialization runs only once per bridge; later launches skip it.
                if (!applicationInteropBridge.Initialized)
                {
                    await applicationInteropBridge.InitializeAsync();
                }

                // The expand step only runs after this launch completes, so the panel is never
                // expanded before it exists.
                await applicationInteropBridge.LaunchConnectorUiAsync();

                // Expand Fusion Data Exchange connector UI canvas
                applicationInteropBridge.SetWindowState(WindowState.Expand);
            }
            catch (Exception ex)
            {
                // Any failure in initialize, launch or expand is only logged, because no caller
                // awaits this method.
                _logger?.Error(ex);
            }
        }
    }
}
