/*
 * Ties Data Exchange work to the Inventor user interface. AutoSaveDocument saves the connector
 * document, asking each user once through a WPF dialog and then remembering the choice in SDK
 * storage. After an import, PositionUI reads Helper.Utilities.ExchangePlacementDetails and places
 * the last occurrence of ConnectorInventorModel.AssemblyDocument in one of three ways: at typed
 * XYZ coordinates, by the offset between two picked vertices, or through mouse events. These
 * static paths share the saved display mode, picked points and interaction objects. Other members
 * prune exchanges deleted from ACC after a Yes/No prompt, start a fulfillment and report a
 * document mismatch.
 */
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Exceptions;
using Inventor24CADUtility.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Inventor;
using InventorConnector2027;
using Application = System.Windows.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using Window = System.Windows.Window;
using InventorConnector.InvUserDetail;

namespace InvAddIn
{
    internal partial class UIClient
    {
        public static InteractionEvents InteractionEvent { get; set; }

        public static System.Windows.Forms.Label label { get; set; }

        public static MouseEvents MouseEvents { get; set; }

        private static SelectEvents SelectEvents { get; set; }
        private static SelectSet SelectSet { get; set; }

        private static double XPosition { get; set; }
        private static double YPosition { get; set; }
        private static double ZPosition { get; set; }

        private AssemblyDocument docTest;

        private readonly SDKOptions sDKOptions;
        private readonly Inventor.Application invApp;

        /// <summary>
        /// The two vertices picked in CreateRelocateInteraction; point2 minus point1 becomes the
        /// occurrence translation.
        /// </summary>
        private static Point point1 { get; set; }
        private static Point point2 { get; set; }

        private static InteractionGraphics InteractionGraphics { get; set; }
        /// <summary>
        /// Display mode of the active view saved before the switch to wireframe, and restored when
        /// relocation ends or is cancelled and in InteractionEvent_OnTerminate.
        /// </summary>
        private static DisplayModeEnum DisplayMode { get; set; }
        private static SelectionPriorityEnum selectionPriority { get; set; }
        /// <summary>
        /// Its ToString is appended to the storage key, so the auto-save choice is kept separately
        /// for each user.
        /// </summary>
        private readonly IUserData loggedInUserIdCurrent;

        public UIClient(SDKOptions SDKOptions, IUserData loggedInUserId, Inventor.Application invApplication)
        {
            sDKOptions = SDKOptions;
            invApp = invApplication;
            loggedInUserIdCurrent = loggedInUserId;
        }

        /// <summary>
        /// Returns true only when the document ends up with a file name. A document that already
        /// has a name is saved directly if this user chose auto-save earlier; otherwise the dialog
        /// decides, and declining returns false without saving. Any exception is logged and gives
        /// false.
        /// </summary>
        internal bool AutoSaveDocument(Inventor.Document document)
        {
            try
            {
                // An untitled document goes straight to Inventor's Save2, bypassing the stored
                // preference and the dialog; the check at the end tells whether it got a file
                // name.
                if (string.IsNullOrWhiteSpace(document.FullFileName))
                {
                    document.Save2(true);
                }
                else
                {
                    // With no logged-in user data the key is just "AutoSaveDocuments", so it is
                    // shared by every session without a user.
                    var isAutoSaveUser = sDKOptions.Storage.Get<InventorConnector.AutoSave>("AutoSaveDocuments" + loggedInUserIdCurrent?.ToString(), true);

                    if (isAutoSaveUser?.IsAutoSave == true)
                    {
                        StandardAddInServer.ConnectorInvModel.SaveDocument(document);
                    }
                    else
                    {
                        bool? userDialogResult = ShowSaveDocumentDialog();
                        // A null dialog result, such as closing the window without choosing,
                        // counts as No.
                        if (!userDialogResult.GetValueOrDefault())
                        {
                            return false;
                        }

                        StandardAddInServer.ConnectorInvModel.SaveDocument(document);
                        // Once the user accepts, IsAutoSave true is stored and saved, so later
                        // calls take the direct save branch and skip the dialog.
                        var storageAutoSaveSetting =
                            new InventorConnector.AutoSave { IsAutoSave = true };
                        sDKOptions.Storage.Add($"AutoSaveDocuments" + loggedInUserIdCurrent?.ToString(), storageAutoSaveSetting);
                        sDKOptions.Storage.Save();
                    }
                }

                // Success is judged by the file name, so a save that leaves the document untitled
                // still returns false.
                return !string.IsNullOrWhiteSpace(document.FullFileName);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the WPF dialog through the application dispatcher and blocks until it closes, so
        /// callers need not be on the UI thread.
        /// </summary>
        private bool? ShowSaveDocumentDialog()
        {
            return Application.Current.Dispatcher.Invoke(dr);
        }

        /// <summary>
        /// Builds the dialog and a view model that receives the user id string, the dialog's Close
        /// method as a callback and the SDK storage. If anything throws, including a null user, the
        /// error is logged and true is returned, so AutoSaveDocument saves as if the user had
        /// accepted.
        /// </summary>
        private bool? dr()
        {
            try
            {
                var saveDocDialog = new Views.SaveInvDocDialog();

                var isAutoSaveViewModel =
                new Views.SaveInvDocDialogViewModel(loggedInUserIdCurrent.ToString(), saveDocDialog.Close)
                {
                    Storage = sDKOptions.Storage
                };

                saveDocDialog.DataContext = isAutoSaveViewModel;
                return saveDocDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(string.Format("Auto-save failed: {0}", ex.Message), "ShowSaveDocumentDialog");
                return true;
            }
        }

        /// <summary>
        /// Handle post import task
        /// </summary>
        internal static void PositionUI()
        {
           try
            {
                // Missing details or options are logged, and the method returns without clearing
                // anything.
                if (Helper.Utilities.ExchangePlacementDetails == null || Helper.Utilities.ExchangePlacementDetails?.ExchangePlacementOptions == null)
                {
                    StandardAddInServer.Logger.Error("ExchangePlacementDetails or ExchangePlacementOptions is null", $"{nameof(PositionUI)}");
                    return;
                }
                switch (Helper.Utilities.ExchangePlacementDetails.ExchangePlacementOptions)
                {
                    // PickPosionPlacement hands placement to CreateMouseInteraction, which drives
                    // the mouse-move handlers further down.
                    case ExchangePlacementOptions.PickPosionPlacement: HandlePlaceExchangeOriginPickPoint(); break;
                    case ExchangePlacementOptions.ChosenCoordinateSystemModels: HandlePlaceExchangeOriginAtXYZ(); break;
                    case ExchangePlacementOptions.RelocateExchanges: HandleMoveExchangeOrigin(); break;
                    // The default branch drops the shared assembly reference without moving
                    // anything.
                    default: InventorConnector.ConnectorInventorModel.AssemblyDocument = null; break;
                }
                // Cleared after any handled option so the same placement is not applied again; an
                // exception in a handler skips this reset.
                Helper.Utilities.ExchangePlacementDetails = null;
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error(e.Message, $"{nameof(PositionUI)}");
            }
        }

        private static void HandleMoveExchangeOrigin()
        {
            CreateRelocateInteraction();
        }

        private static void HandlePlaceExchangeOriginPickPoint()
        {
            CreateMouseInteraction();
        }

        /// <summary>
        /// Moves the most recently added occurrence to the typed coordinates. Each value is
        /// converted from ConnectorInventorModel.unitType to centimeters, Inventor's internal
        /// length unit: in millimeters, X = 250 becomes 25. Occurrences are indexed from 1, so
        /// index Count is the last one.
        /// </summary>
        private static void HandlePlaceExchangeOriginAtXYZ()
        {
            var inventorMatrix = InventorConnector.ConnectorInventorModel.InventorApp.TransientGeometry.CreateMatrix();

            var vector = InventorConnector.ConnectorInventorModel.InventorApp.TransientGeometry.CreateVector(
                InventorConnector.ConnectorInventorModel.InventorApp.ActiveDocument.UnitsOfMeasure.ConvertUnits(Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.X, InventorConnector.ConnectorInventorModel.unitType, UnitsTypeEnum.kCentimeterLengthUnits),
                InventorConnector.ConnectorInventorModel.InventorApp.ActiveDocument.UnitsOfMeasure.ConvertUnits(Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.Y, InventorConnector.ConnectorInventorModel.unitType, UnitsTypeEnum.kCentimeterLengthUnits),
                InventorConnector.ConnectorInventorModel.InventorApp.ActiveDocument.UnitsOfMeasure.ConvertUnits(Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.Z, InventorConnector.ConnectorInventorModel.unitType, UnitsTypeEnum.kCentimeterLengthUnits));

            inventorMatrix.SetTranslation(vector, false);
            var occurences = InventorConnector.ConnectorInventorModel.AssemblyDocument.ComponentDefinition.Occurrences;
            // The occurrence is ungrounded so it is no longer fixed, then receives a matrix with
            // identity rotation and only this translation.
            occurences[occurences.Count].Grounded = false;
            occurences[occurences.Count].Transformation = inventorMatrix;
            // Clearing the shared assembly reference ends this placement, as the successful
            // relocate path and the default branch also do.
            InventorConnector.ConnectorInventorModel.AssemblyDocument = null;
        }

        /// <summary>
        /// Restores the display mode and selection priority kept in the static properties when the
        /// interaction ends.
        /// </summary>
        private static void InteractionEvent_OnTerminate()
        {
            ChangeVisualStyle(DisplayMode);
            ChangeSelectionPriority(selectionPriority);
        }

        /// <summary>
        /// Lets the user move the last occurrence by picking two vertices in wireframe render
        /// display; the current display mode is saved first and restored on each exit.
        /// </summary>
        internal static void CreateRelocateInteraction()
        {
            DisplayMode = InventorConnector.ConnectorInventorModel.InventorApp.ActiveView.DisplayMode;
            ChangeVisualStyle(DisplayModeEnum.kWireRenderDisplay);

            InteractionEvent = InventorConnector.ConnectorInventorModel.InventorApp.CommandManager.CreateInteractionEvents();
            InteractionEvent.SelectionActive = false;
            InteractionEvent.InteractionDisabled = true;
            InteractionEvent = InventorConnector.ConnectorInventorModel.InventorApp.CommandManager.CreateInteractionEvents();

            InteractionGraphics = InteractionEvent.InteractionGraphics;

            InteractionEvent.SetCursor(CursorTypeEnum.kCursorTypeDefault, null, CursorHotSpotEnum.kCenter);
            InteractionEvent.Start();
            // Pick blocks until the user selects or cancels; anything that is not a vertex,
            // including a cancel, restores the display mode and ends without moving.
            if (!(InventorConnector.ConnectorInventorModel.InventorApp.CommandManager.Pick(SelectionFilterEnum.kAllGeometryFilter, "Select point on exchange") is Inventor.Vertex pick1))
            {
                ChangeVisualStyle(DisplayMode);
                return;
            }

            // GetPoint fills the empty array with the vertex's X, Y and Z in centimeters.
            double[] p1 = new double[0];
            pick1.GetPoint(ref p1);
            point1 =
                new Point(p1[0], p1[1], p1[2]);

            if (!(InventorConnector.ConnectorInventorModel.InventorApp.CommandManager.Pick(SelectionFilterEnum.kAllGeometryFilter, "Select point on exchange") is Inventor.Vertex pick2))
            {
                ChangeVisualStyle(DisplayMode);
                return;
            }

            double[] p2 = new double[0];
            pick2.GetPoint(ref p2);

            point2 = new Point(p2[0], p2[1], p2[2]);
            var inventorMatrix = InventorConnector.ConnectorInventorModel.InventorApp.TransientGeometry.CreateMatrix();

            // Offset from the first pick to the second: picks at (1, 2, 0) and (4, 2, 5) give (3,
            // 0, 5).
            double x = point2.X - point1.X;
            double y = point2.Y - point1.Y;
            double z = point2.Z - point1.Z;

            // Column 4 of Inventor's 4 by 4 matrix holds the translation; rotation stays identity.
            inventorMatrix.set_Cell(1, 4, x);
            inventorMatrix.set_Cell(2, 4, y);
            inventorMatrix.set_Cell(3, 4, z);

            var occurences = InventorConnector.ConnectorInventorModel.AssemblyDocument.ComponentDefinition.Occurrences;
            occurences[occurences.Count].Grounded = false;
            // The whole transformation is replaced, so the occurrence ends up at the offset itself
            // from the assembly origin, not shifted from where it was.
            occurences[occurences.Count].Transformation = inventorMatrix;
            InventorConnector.ConnectorInventorModel.AssemblyDocument = null;

            InteractionEvent.Stop();
            ChangeVisualStyle(DisplayMode);
        }

        /// <summary>
        /// Sets the active view's display mode inside a transaction named after the mode. Any
        /// failure, such as having no active document or view, is swallowed, so callers cannot tell
        /// whether the change took effect.
        /// </summary>
        internal static void ChangeVisualStyle(DisplayModeEnum displayMode)
        {
            try
            {
                var transaction = InventorConnector.ConnectorInventorModel.InventorApp.TransactionManager.StartTransaction(
                    InventorConnector.ConnectorInventorModel.InventorApp.ActiveDocument, displayMode.ToString());
                InventorConnector.ConnectorInventorModel.InventorApp.ActiveView.DisplayMode = displayMode;
                transaction.End();
            }
            catch
            {
#pragma warning disable S108 // Suppress sonar warning for empty block
#pragma warning disable S2486 // Suppress sonar warning for unhandled exception
            }
#pragma warning restore S2486 
#pragma warning restore S108
        }

        /// <summary>
        /// Same pattern for the active document's selection priority, with failures likewise
        /// ignored.
        /// </summary>
        internal static void ChangeSelectionPriority(SelectionPriorityEnum priority)
        {
            try
            {
                var transaction = InventorConnector.ConnectorInventorModel.InventorApp.TransactionManager.StartTransaction(
                    InventorConnector.ConnectorInventorModel.InventorApp.ActiveDocument, priority.ToString());
                InventorConnector.ConnectorInventorModel.InventorApp.ActiveDocument.SelectionPriority = priority;
                transaction.End();
            }
            catch
            {
#pragma warning disable S108 // Suppress sonar warning for empty block
#pragma warning disable S2486 // Suppress sonar warning for unhandled exception
            }
#pragma warning restore S2486 
#pragma warning restore S108
        }

        /// <summary>
        /// On each mouse move, fits the camera and places the last occurrence with its origin at
        /// the cursor's model position. The translation-only matrix replaces any earlier rotation.
        /// </summary>
        internal static void MouseEvents_OnMouseMove(MouseButtonEnum button, ShiftStateEnum shiftKeys, Inventor.Point modelPosition, Point2d viewPosition, Inventor.View view)
        {
            InventorConnector.ConnectorInventorModel.InventorApp.ActiveView.Camera.Fit();
            var inventorMatrix = InventorConnector.ConnectorInventorModel.InventorApp.TransientGeometry.CreateMatrix();

            inventorMatrix.set_Cell(1, 4, modelPosition.X);
            inventorMatrix.set_Cell(2, 4, modelPosition.Y);
            inventorMatrix.set_Cell(3, 4, modelPosition.Z);

            var occurences = InventorConnector.ConnectorInventorModel.AssemblyDocument.ComponentDefinition.Occurrences;
            occurences[occurences.Count].Grounded = false;
            occurences[occurences.Count].Transformation = inventorMatrix;
        }

        internal static void MouseEvents_OnMouseMove2(MouseButtonEnum button, ShiftStateEnum shiftKeys, Inventor.Point modelPosition, Point2d viewPosition, Inventor.View view)
        {
            // Requires the shared MouseEvents to be assigned already; the next handler does the
            // same.
            MouseEvents.PointInferenceEnabled = true;
        }

        internal static void MouseEvents_OnMouseMove3(MouseButtonEnum button, ShiftStateEnum shiftKeys, Inventor.Point modelPosition, Point2d viewPosition, Inventor.View view)
        {
            MouseEvents.PointInferenceEnabled = true;
        }

        /// <summary>
        /// Asks the model which of dataExchanges are still valid. If the local store lists more
        /// items than that, some exchanges were deleted and the user is asked what to do. Yes
        /// unloads them together with their elements; No unloads them and keeps the elements.
        /// IsDeleteRefresh is true during either unload, and the document is saved afterwards. The
        /// incoming validExchanges value is returned only if the first call throws.
        /// </summary>
        internal async Task<List<DataExchange>> GetValidExchangesAsync(ExchangeSearchFilter exchangeSearchFilter, List<DataExchange> validExchanges, List<DataExchange> dataExchanges, List<ExchangeStoreItem> localExchangeList)
        {
            try
            {
                validExchanges = await StandardAddInServer.ConnectorInvModel.GetValidExchangesAsync(exchangeSearchFilter, dataExchanges);

                if (localExchangeList.Count > validExchanges.Count)
                {
                    var invalidExchanges = StandardAddInServer.ConnectorInvModel.GetInvalidExchanges(dataExchanges, validExchanges);
                    var exchangeItem = invalidExchanges.FirstOrDefault();
                    // Only the first invalid exchange is named; when none is found, the text says
                    // there are no associated elements but still asks Yes or No.
                    var message =
                        $"Below exchange has been deleted from ACC. {(exchangeItem != null ? "Do you want to \nkeep the associated elements from the exchanges?\n" + exchangeItem.Name : "There are no associated elements.")}";

                    // An invisible, borderless, topmost window at the top centre of the primary
                    // screen, hidden and then used as the message box owner.
                    var window = new Window
                    {
                        Width = 0, // Set width to zero
                        Height = 0, // Set height to zero
                        Left = SystemParameters.PrimaryScreenWidth / 2, // Center horizontally
                        Top = 0, // Position at the top
                        WindowStyle = WindowStyle.None, // No border or title bar
                        ShowInTaskbar = false, // Don't show in taskbar
                        AllowsTransparency = true,
                        Topmost = true
                    };

                    window.Hide();

                    var result = System.Windows.MessageBox.Show(window, message, @"Data Exchange", MessageBoxButton.YesNo, MessageBoxImage.Question);

                    if (result == MessageBoxResult.Yes)
                    {
                        InventorConnector.ConnectorInventorModel.IsDeleteRefresh = true;
                        await StandardAddInServer.ConnectorInvModel.UnloadExchangesAsyncDeleteElement(invalidExchanges);
                        InventorConnector.ConnectorInventorModel.IsDeleteRefresh = false;
                        StandardAddInServer.ConnectorInvModel.Document.Save();
                    }
                    else
                    {
                        InventorConnector.ConnectorInventorModel.IsDeleteRefresh = true;
                        await StandardAddInServer.ConnectorInvModel.UnloadExchangesAsync(invalidExchanges);
                        InventorConnector.ConnectorInventorModel.IsDeleteRefresh = false;
                        StandardAddInServer.ConnectorInvModel.Document.Save();                        
                    }
                }

                return validExchanges;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                return validExchanges;
            }
        }

        /// <summary>
        /// Starts a serialize-only fulfillment, returns its result string and times the call with
        /// Metrics. If the client is not a Client, the cast gives null and the call throws. Any
        /// exception is logged and null is returned, without stopping the tracking.
        /// </summary>
        public async Task<string> GetFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            try
            {
                Metrics.StartTracking("Start: " + MethodBase.GetCurrentMethod() + ":StartFulfillmentAsync");
                // ConfigureAwait(false) lets the rest of this method resume on any thread.
                var fulfillment =
                    await (InventorConnector.ConnectorInventorModel.GetClient as Client).StartFulfillmentAsync(exchangeIdentifier, ExecutionOrder.SerializeOnly)
                    .ConfigureAwait(false);
                Metrics.StopTracking("Stop: " + MethodBase.GetCurrentMethod() + ":StartFulfillmentAsync");
                return fulfillment;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                return null; 
            }
        }

        /// <summary>
        /// Shows an error box saying the active document differs from the connector document, and
        /// returns false on every path whatever the documents are.
        /// </summary>
        internal bool ValidActiveDocument()
        {
            try
            {
                MessageBox.Show("Active document is different than Connector document \r\n Can not load Exchange!", @"Inventor Data Exchange Connector", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Plain value type for picked coordinates; inside this class the bare name Point means
        /// this struct, so Inventor's type is written out as Inventor.Point.
        /// </summary>
        private struct Point
        {
            public double X;
            public double Y;
            public double Z;

            public Point(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }
    }
}
