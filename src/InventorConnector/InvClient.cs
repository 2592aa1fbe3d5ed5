/*
 * Drives the connector's document saving and exchange placement inside the Inventor host.
 * AutoSaveDocument saves the connector document and asks once through a WPF dialog, then remembers
 * the answer in SDK storage under a per-user key. PositionUI reads the pending placement request
 * from Helper.Utilities, passes it to a pick-point, XYZ or relocate handler, and then clears it.
 * Each handler moves the last occurrence of ConnectorInventorModel.AssemblyDocument by setting its
 * transformation matrix. The handlers are static and share static interaction state, so the visual
 * style saved when an interaction starts is the one restored when it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Insights;
using InventorConnector.CADFramework.Models;
using InventorConnector.Enum;
using InventorConnector.Helper;
using InventorConnector.InvUserDetail;
using InventorConnector.Views;
using Inventor;
using Autodesk.DataExchange;
using static InventorConnector.ConnectorInventorModel;
using System.Windows.Threading;

namespace InventorConnector
{
    partial class UIClient
    {        
        /// <summary>
        /// Holds the storage used to read and persist the per-user auto-save choice.
        /// </summary>
        readonly SDKOptions sDKOptions;
        readonly Inventor.Application invApp;
        /// <summary>
        /// Supplies the user part of the auto-save storage key; when it or its User is null the key
        /// is just the prefix "AutoSaveDocuments", so all such cases share one stored setting.
        /// </summary>
        readonly IUserData loggedInUserIdCurrent;
        /// <summary>
        /// Static so that the static placement handlers and the terminate callback all see the same
        /// current interaction.
        /// </summary>
        public static InteractionEvents InteractionEvent { get; set; }
        public static  System.Windows.Forms.Label label { get; set; }
        public static MouseEvents MouseEvents { get; set; }
        static SelectEvents SelectEvents { get; set; }
        static SelectSet SelectSet { get; set; }
        static double XPosition { get; set; }
        static double YPosition { get; set; }
        static double ZPosition { get; set; }

        /// <summary>
        /// First and second picked vertices of a relocation, in model coordinates; the translation
        /// applied is point2 minus point1.
        /// </summary>
        static Point point1 { get; set; }

        static Point point2 { get; set; }

        static InteractionGraphics InteractionGraphics { get; set; }

        /// <summary>
        /// Display mode of the active view saved before an interaction switches to constant
        /// shading, put back when the interaction ends.
        /// </summary>
        static DisplayModeEnum DisplayMode { get; set; }

        /// <summary>
        /// Selection priority saved by CreateMouseInteraction and handed to ChangeSelectionPriority
        /// when that interaction terminates.
        /// </summary>
        private static SelectionPriorityEnum selectionPriority;

        AssemblyDocument docTest;

        /// <summary>
        /// Stores its three dependencies as given; none of them is checked for null here.
        /// </summary>
        public UIClient(SDKOptions SDKOptions, IUserData loggedInUserId, Inventor.Application invApplication)
        {
            sDKOptions = SDKOptions;
            invApp = invApplication;
            loggedInUserIdCurrent = loggedInUserId;
        }

        /// <summary>
        /// Returns true only when no exception occurs and the document ends up with a file name. A
        /// document with no FullFileName is saved directly with Save2; otherwise the stored
        /// per-user setting decides whether to save silently or to ask first. Example: a saved
        /// document, no stored setting, user confirms: the document is saved, IsAutoSave=true is
        /// stored, and later calls save without asking.
        /// </summary>
        internal bool AutoSaveDocument(Document document)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(document.FullFileName))
                {
                    document.Save2(true, Type.Missing);                    
                }

                else if (sDKOptions.Storage.Get<AutoSave>("AutoSaveDocuments" + loggedInUserIdCurrent?.User)?.IsAutoSave == true)
                {
                    StandardAddInServer.ConnectorInvModel.SaveDocument(document);
                }

                else
                {
                    // The dialog runs on the WPF dispatcher; any result other than true, including
                    // null, returns false without saving or storing anything.
                    var dialogResult = ShowSaveDocumentDialog();
                    if (dialogResult != true)
                        return false;

                    StandardAddInServer.ConnectorInvModel.SaveDocument(document);

                    // Storing the choice only after a confirmed save is what sends later calls
                    // down the silent branch.
                    var autoSave = new AutoSave() { IsAutoSave = true };
                    sDKOptions.Storage.Add("AutoSaveDocuments" + loggedInUserIdCurrent?.User, autoSave);
                    sDKOptions.Storage.Save();
                }

                // Checked after every branch, so a Save2 on a new document that still leaves no
                // file name is reported as false.
                if (string.IsNullOrWhiteSpace(document.FullFileName))
                {
                    return false;
                }
            }

            catch(Exception ex)
            {
                // Any failure, including one raised while showing the dialog, is logged and
                // reported as false instead of being thrown.
                StandardAddInServer.Logger.Error(ex);
                return false;
               
            }

            return true;
        }

        /// <summary>
        /// Runs the dialog on the WPF application's UI thread through Dispatcher.Invoke and blocks
        /// until it closes, so AutoSaveDocument can be called from another thread.
        /// </summary>
        private bool ? ShowSaveDocumentDialog()
        {
            return System.Windows.Application.Current.Dispatcher.Invoke(OpenSaveDocumentDialog);
        }

        /// <summary>
        /// Consumes the pending placement request. If the request or its options are null, the
        /// method logs and returns, leaving the request in place. Otherwise the matching handler
        /// runs and the request is set to null so it is not handled twice. An unrecognised option
        /// only clears the assembly reference. Errors are logged by message only.
        /// </summary>
        internal static void PositionUI()
        {
            try
            {
                if (Helper.Utilities.ExchangePlacementDetails == null || Helper.Utilities.ExchangePlacementDetails?.ExchangePlacementOptions == null)
                {
                    StandardAddInServer.Logger.Error("ExchangePlacementDetails or ExchangePlacementOptions is null", nameof(PositionUI));
                    return;
                }
                switch (Helper.Utilities.ExchangePlacementDetails.ExchangePlacementOptions)
                {
                    case ExchangePlacementOptions.PlaceExchangePickPoint:
                        HandlePlaceExchangeOriginPickPoint();
                        break;

                    case ExchangePlacementOptions.PlaceExchangeOriginAtXYZ:
                        HandlePlaceExchangeOriginAtXYZ();
                        break;

                    case ExchangePlacementOptions.RelocateExchange:
                        HandleMoveExchangeOrigin();
                        break;

                    default:
                        ConnectorInventorModel.AssemblyDocument = null;
                        break;
                }
                Helper.Utilities.ExchangePlacementDetails = null;
            }            
            catch(Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, nameof(PositionUI));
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
        /// Places the last occurrence so that its origin lands at the requested X, Y and Z. Each
        /// coordinate is converted from unitType to centimetres, the length unit the Inventor API
        /// works in, and the result becomes the matrix translation. The occurrence is ungrounded
        /// before its transformation is set, and AssemblyDocument is cleared afterwards.
        /// </summary>
        private static void HandlePlaceExchangeOriginAtXYZ()
        {
            Matrix matrix = ConnectorInventorModel.InventorApp.TransientGeometry.CreateMatrix();
            Inventor.Vector vector = ConnectorInventorModel.InventorApp.TransientGeometry.CreateVector(ConnectorInventorModel.InventorApp.ActiveDocument.UnitsOfMeasure.ConvertUnits(Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.X, unitType, UnitsTypeEnum.kCentimeterLengthUnits), ConnectorInventorModel.InventorApp.ActiveDocument.UnitsOfMeasure.ConvertUnits(Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.Y, unitType, UnitsTypeEnum.kCentimeterLengthUnits), ConnectorInventorModel.InventorApp.ActiveDocument.UnitsOfMeasure.ConvertUnits(Helper.Utilities.ExchangePlacementDetails.ExchangePlacement.Z, unitType, UnitsTypeEnum.kCentimeterLengthUnits));
            matrix.SetTranslation(vector, false);

            ComponentOccurrences oComponetOccurrences = ConnectorInventorModel.AssemblyDocument.ComponentDefinition.Occurrences;
            // Inventor collections are indexed from 1, so Count selects the last occurrence in the
            // assembly.
            oComponetOccurrences[oComponetOccurrences.Count].Grounded = false;
            oComponetOccurrences[oComponetOccurrences.Count].Transformation = matrix;
            ConnectorInventorModel.AssemblyDocument = null;
        }

        /// <summary>
        /// Runs when the mouse-placement interaction ends: it restores the display mode saved in
        /// CreateMouseInteraction and passes the saved selection priority to
        /// ChangeSelectionPriority.
        /// </summary>
        static void InteractionEvent_OnTerminate()
        {
            ChangeVisualStyle(DisplayMode);
            ChangeSelectionPriority(selectionPriority);
        }

        #region PlaceExchange.

        /// <summary>
        /// Lets the user place the loaded exchange with the mouse: the exchange follows the mouse in the view
        /// until the interaction ends, which restores the visual style and selection priority.
        /// </summary>
        internal static void CreateMouseInteraction()
        {
            // Saved before anything changes so that InteractionEvent_OnTerminate can put them
            // back.
            DisplayMode = ConnectorInventorModel.InventorApp.ActiveView.DisplayMode;
            selectionPriority = ConnectorInventorModel.InventorApp.ActiveDocument.SelectionPriority;
            ChangeVisualStyle(DisplayModeEnum.kConstantShading);

            // Handlers are attached before Start; from then on every mouse move repositions the
            // exchange until the interaction terminates, which triggers the restore.
            InteractionEvent = ConnectorInventorModel.InventorApp.CommandManager.CreateInteractionEvents();
            InteractionEvent.OnTerminate += InteractionEvent_OnTerminate;
            InteractionGraphics = InteractionEvent.InteractionGraphics;
            InteractionEvent.SetCursor(CursorTypeEnum.kCursorTypeStandardPointPick, null, CursorHotSpotEnum.kCursorHotSpotCenterPick);

            MouseEvents = InteractionEvent.MouseEvents;
            MouseEvents.OnMouseMove += MouseEvents_OnMouseMove;
            InteractionEvent.Start();
        }

        /// <summary>
        /// Moves the exchange by the vector from the first picked vertex to the second. The display
        /// mode is restored on each exit path, including when a pick is cancelled or does not
        /// return a vertex.
        /// </summary>
        internal static void CreateRelocateInteraction()
        {
            DisplayMode = ConnectorInventorModel.InventorApp.ActiveView.DisplayMode;
            ChangeVisualStyle(DisplayModeEnum.kConstantShading);

            InteractionEvent = ConnectorInventorModel.InventorApp.CommandManager.CreateInteractionEvents();

            InteractionEvent.SelectionActive = false;
            InteractionEvent.InteractionDisabled = true;

            InteractionEvent = ConnectorInventorModel.InventorApp.CommandManager.CreateInteractionEvents();

            InteractionGraphics = InteractionEvent.InteractionGraphics;
            InteractionEvent.SetCursor(CursorTypeEnum.kCursorTypeStandardPointPick, null, CursorHotSpotEnum.kCursorHotSpotCenterPick);

            InteractionEvent.Start();
            //start the first pick
            Vertex point1 = ConnectorInventorModel.InventorApp.CommandManager.Pick(SelectionFilterEnum.kPointFilter, "Select point on exchange") as Vertex;

            // A cancelled pick or a selection that is not a Vertex becomes null through the
            // as-cast; the view is then restored and the exchange stays where it is.
            if (point1 == null)
            {
                ChangeVisualStyle(DisplayMode);
                return;
            }

            // GetPoint fills the array by reference, so the empty starting array is replaced by
            // the vertex's three coordinates.
            double[] points1 = new double[0];
            point1.GetPoint(ref points1);

            UIClient.point1 = new Point(points1[0], points1[1], points1[2]);

            //start the second pick
            Vertex point2 = ConnectorInventorModel.InventorApp.CommandManager.Pick(SelectionFilterEnum.kPointFilter, "Select point on exchange") as Vertex;

            if (point2 == null)
            {
                ChangeVisualStyle(DisplayMode);
                return;
            }

            double[] points2 = new double[0];
            point2.GetPoint(ref points2);

            UIClient.point2 = new Point(points2[0], points2[1], points2[2]);

            // A new matrix is the identity, so only the translation column (rows 1 to 3, column 4)
            // is set. Picks at (1, 2, 3) and (4, 2, 0) give a translation of (3, 0, -3).
            Matrix matrix = ConnectorInventorModel.InventorApp.TransientGeometry.CreateMatrix();

            /// Reposition the assembly wrt to it's new origin.
            matrix.set_Cell(1, 4, UIClient.point2.X - UIClient.point1.X);
            matrix.set_Cell(2, 4, UIClient.point2.Y - UIClient.point1.Y);
            matrix.set_Cell(3, 4, UIClient.point2.Z - UIClient.point1.Z);

            // Ungrounds the last occurrence and applies the translation, then clears
            // AssemblyDocument, stops the interaction and restores the display mode.
            ComponentOccurrences oComponetOccurrences = ConnectorInventorModel.AssemblyDocument.ComponentDefinition.Occurrences;
            oComponetOccurrences[oComponetOccurrences.Count].Grounded = false;
            oComponetOccurrences[oComponetOccurrences.Count].Transformation = matrix;
            ConnectorInventorModel.AssemblyDocument = null;
            InteractionEvent.Stop();
            ChangeVisualStyle(DisplayMode);
        }

        /// <summary>
        /// Sets the active view's display mode inside a transaction named after the mode; failures
        /// are logged and swallowed, so cleanup paths that call this do not throw.
        /// </summary>
        internal static void ChangeVisualStyle(DisplayModeEnum displayMode)
        {
            try
            {
                Transaction txn = ConnectorInventorModel.InventorApp.TransactionManager.StartTransaction(ConnectorInventorModel.InventorApp.ActiveDocument, displayMode.ToString());
                ConnectorInventorModel.InventorApp.ActiveView.DisplayMode = displayMode;
                txn.End();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error("Error in ChangeVisualStyle: " + ex.Message, nameof(ChangeVisualStyle));
            }

        }

        /// <summary>
        /// Wraps the change in a transaction named after the given priority; failures are logged
        /// and swallowed.
        /// </summary>
        internal static void ChangeSelectionPriority(SelectionPriorityEnum priority)
        {
            try
            {
                Transaction txn = ConnectorInventorModel.InventorApp.TransactionManager.StartTransaction(ConnectorInventorModel.InventorApp.ActiveDocument, priority.ToString());
                ConnectorInventorModel.InventorApp.ActiveDocument.SelectionPriority = SelectionPriorityEnum.kPartSelectionPriority;
                txn.End();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error("Error in ChangeSelectionPriority: " + ex.Message, nameof(ChangeSelectionPriority));
            }
        }

        /// <summary>
        /// Called on each mouse move during placement. It refits the camera, then sets the last
        /// occurrence's translation to the cursor's model position, so the exchange origin follows
        /// the pointer. AssemblyDocument is not cleared here, so it stays set for the whole
        /// interaction.
        /// </summary>
        internal static void MouseEvents_OnMouseMove(MouseButtonEnum button, ShiftStateEnum shiftKeys, Inventor.Point modelPosition, Point2d viewPosition, Inventor.View view)
        {
            ConnectorInventorModel.InventorApp.ActiveView.Camera.Fit();
            Matrix matrix = ConnectorInventorModel.InventorApp.TransientGeometry.CreateMatrix();

            /// Reposition the assembly wrt to it's new origin.
            matrix.set_Cell(1, 4, modelPosition.X);
            matrix.set_Cell(2, 4, modelPosition.Y);
            matrix.set_Cell(3, 4, modelPosition.Z);

            ComponentOccurrences oComponetOccurrences = ConnectorInventorModel.AssemblyDocument.ComponentDefinition.Occurrences;
            oComponetOccurrences[oComponetOccurrences.Count].Grounded = false;
            oComponetOccurrences[oComponetOccurrences.Count].Transformation = matrix;
        }

        internal static void MouseEvents_OnMouseMove2(MouseButtonEnum button, ShiftStateEnum shiftKeys, Inventor.Point modelPosition, Point2d viewPosition, Inventor.View view)
        {
            MouseEvents.PointInferenceEnabled = true;
        }

        internal static void MouseEvents_OnMouseMove3(MouseButtonEnum button, ShiftStateEnum shiftKeys, Inventor.Point modelPosition, Point2d viewPosition, Inventor.View view)
        {
            MouseEvents.PointInferenceEnabled = true;
        }

        /// <summary>
        /// Asks the connector model which of dataExchanges are still valid. If more exchanges exist
        /// locally than are valid, the user chooses between unloading the missing exchanges with
        /// their elements deleted (Yes) or kept (No), and the document is then saved either way. On
        /// an exception the current validExchanges is returned, which is the caller's own argument
        /// if the first call failed.
        /// </summary>
        internal async Task<List<DataExchange>> GetValidExchangesAsync(ExchangeSearchFilter exchangeSearchFilter, List<DataExchange> validExchanges, List<DataExchange> dataExchanges, List<ExchangeStoreItem> localExchangeList)
        {
            try
            {
                validExchanges = await StandardAddInServer.ConnectorInvModel.GetValidExchangesAsync(exchangeSearchFilter, dataExchanges);
                if (localExchangeList.Count > validExchanges.Count)
                {
                    List<ExchangeItem> invalidExchanges = StandardAddInServer.ConnectorInvModel.GetInvalidExchanges(dataExchanges, validExchanges);
                    var firstListData = invalidExchanges.FirstOrDefault();
                    // Only the first invalid exchange is named; when there is none, the message
                    // says there are no associated elements.
                    var dialogMessage = "Below exchange has been deleted from Forma. " + (firstListData != null ? $"Do you want to \nkeep the associated elements from the exchanges?\n{firstListData.Name}" : "There are no associated elements.");
                    // A zero-size, hidden, topmost window owns the message box so that it opens in
                    // front of the host application.
                    System.Windows.Window window = new System.Windows.Window();
                    window.Width = 0;
                    window.Height = 0;
                    window.Left = SystemParameters.PrimaryScreenWidth / 2;
                    window.Top = 0;
                    window.WindowStyle = WindowStyle.None;
                    window.ShowInTaskbar = false;
                    window.AllowsTransparency = true;
                    window.Topmost = true;
                    window.Hide();
                    if (System.Windows.MessageBox.Show(window, dialogMessage, "Data Exchange", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // IsDeleteRefresh is set to true for the duration of the unload call and
                        // back to false after it.
                        ConnectorInventorModel.IsDeleteRefresh = true;
                        await StandardAddInServer.ConnectorInvModel.UnloadExchangesAsyncDeleteElement(invalidExchanges);
                        ConnectorInventorModel.IsDeleteRefresh = false;
                        StandardAddInServer.ConnectorInvModel.Document.Save();
                    }
                    else
                    {
                        ConnectorInventorModel.IsDeleteRefresh = true;
                        await StandardAddInServer.ConnectorInvModel.UnloadExchangesAsync(invalidExchanges);
                        ConnectorInventorModel.IsDeleteRefresh = false;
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
        /// Value type holding one picked position; point1 and point2 each hold their own copy.
        /// </summary>
        struct Point{
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }

            public Point(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }
        #endregion

        /// <summary>
        /// Starts fulfilment for the exchange on the SDK client, timing the call with Metrics, and
        /// returns the resulting string. ConfigureAwait(false) lets the rest of the method run on
        /// any thread. Any failure, including GetClient not being an Autodesk.DataExchange.Client,
        /// is logged and returns null.
        /// </summary>
        public async Task<string> GetFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            try
            {
                Metrics.StartTracking("Start: " + MethodBase.GetCurrentMethod() + ":StartFulfillmentAsync", null);
                var resUrl = await (ConnectorInventorModel.GetClient as Autodesk.DataExchange.Client).StartFulfillmentAsync(exchangeIdentifier: exchangeIdentifier).ConfigureAwait(false);
                Metrics.StopTracking("Stop: " + MethodBase.GetCurrentMethod() + ":StartFulfillmentAsync", null);
                return resUrl;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Shows the active-document mismatch error and returns false in every case, including when
        /// showing the message box throws.
        /// </summary>
        internal bool ValidActiveDocument()
        {
            try
            {
                System.Windows.Forms.MessageBox.Show("Active document is different than Connector document \r\n Can not load Exchange!", "Inventor Data Exchange Connector", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the save dialog with a view model that receives the user, the dialog's Close
        /// method and the SDK storage, then shows it modally. On any exception the error is logged
        /// and true is returned, so AutoSaveDocument goes on to save and store the auto-save choice
        /// as if the user had confirmed.
        /// </summary>
        private bool ? OpenSaveDocumentDialog()
        {
            try
            {
                var inputDialog = new SaveInvDocDialog();
                var viewModel = new SaveInvDocDialogViewModel(loggedInUserIdCurrent.User, inputDialog.Close);
                inputDialog.DataContext = viewModel;
                viewModel.Storage = sDKOptions.Storage;
                return inputDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error($"Auto-save failed: {ex.Message}", nameof(ShowSaveDocumentDialog));
                return true;
            }
        }
    }
}
