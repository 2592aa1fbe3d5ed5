using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using InventorConnector.Enum;
using static InventorConnector.Helper.Utilities;

namespace InventorConnector.CustomForm
{
    /// <summary>
    /// Supplies views, model states and thumbnails of the current Inventor document to the custom forms.
    /// </summary>
    internal class CustomFormDataSource : ICustomFormDataSource
    {
        #region Private Fields

        private Inventor.Document document;
        /// <summary>
        /// Static, and each new instance overwrites it. The static thumbnail helpers use whichever
        /// application was passed to the most recent constructor.
        /// </summary>
        public static Inventor.Application InventorApplication;
        #endregion

        internal CustomFormDataSource(Inventor.Application application)
        {
            InventorApplication = application;
        }

        /// <summary>
        /// The document the form works on.
        /// </summary>
        public Inventor.Document CurrentDocument
        {
            get { return document; }
            set { document = value; }
        }

        #region Views

        /// <summary>
        /// Creates a map of the names of all 3D design views in the current document.
        /// </summary>
        /// <returns>
        /// Returns a Map with KeyValuePais where Key represents the element that should be returned and Value the element that should be shown in the UI.
        /// </returns>
        public Dictionary<string, string> GetAll3dViews()
        {
            // The null check in GetAll3dViews sits outside its try block, so an unset
            // CurrentDocument throws ArgumentNullException here.
            var views = GetAll3dViews(document);
            var viewsList = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var view in views)
            {

                // Keys and values are both the view name. Names are compared ordinally, and for
                // duplicate names the first view is kept.
                if (!viewsList.ContainsKey(view.Name))
                {
                    viewsList.Add(view.Name, view.Name);
                }
            }
            return viewsList;
        }

        public string GetSelectedViewFromAssemblyDocument(Inventor.AssemblyDocument assemblyDocument)
        {
            var activeView = assemblyDocument.ComponentDefinition.RepresentationsManager.ActiveDesignViewRepresentation;
            // Returns null when the document has no active design view.
            return activeView?.Name;
        }

        public string GetSelectedViewFromPartDocument(Inventor.PartDocument partDocument)
        {
            var activeView = partDocument.ComponentDefinition.RepresentationsManager.ActiveDesignViewRepresentation;
            return activeView?.Name;
        }

        /// <summary>
        /// Extracts all 3D design view representations from the document.
        /// </summary>
        /// <param name="document">The document instance.</param>
        /// <returns>The design view representations.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="document"/> is null.</exception>
        internal static IEnumerable<Inventor.DesignViewRepresentation> GetAll3dViews(Inventor.Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }
            try
            {
                // Only assembly and part documents yield views. Any other type, or a logged error,
                // gives an empty sequence.
                if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    return GetAssembly3DViews(document as Inventor.AssemblyDocument);
                }
                else if (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    return GetPart3DViews(document as Inventor.PartDocument);
                }
            }
            catch(Exception ex) 
            {
                StandardAddInServer.Logger.Error(ex);
            }
            return Enumerable.Empty<Inventor.DesignViewRepresentation>();
        }

        private static HashSet<Inventor.DesignViewRepresentation> GetAssembly3DViews(Inventor.AssemblyDocument assemblyDocument)
        {
            var designViews = assemblyDocument.ComponentDefinition.RepresentationsManager.DesignViewRepresentations;
            HashSet<Inventor.DesignViewRepresentation> viewRepresentations = new();
            foreach (Inventor.DesignViewRepresentation view in designViews)
            {
                // The "[Primary]" view is left out of assembly lists. The comparison is ordinal,
                // so a name differing only in case is kept.
                if (!string.Equals(view.Name, "[Primary]", StringComparison.Ordinal))
                {
                    viewRepresentations.Add(view);
                }
            }
            return viewRepresentations;
        }

        private static HashSet<Inventor.DesignViewRepresentation> GetPart3DViews(Inventor.PartDocument partDocument)
        {
            var designViews = partDocument.ComponentDefinition.RepresentationsManager.DesignViewRepresentations;
            HashSet<Inventor.DesignViewRepresentation> viewRepresentations = new HashSet<Inventor.DesignViewRepresentation>();
            foreach (Inventor.DesignViewRepresentation view in designViews)
            {
                if (IsValidPartView(view))
                {
                    viewRepresentations.Add(view);
                }
            }
            return viewRepresentations;
        }

        private static bool IsValidPartView(Inventor.DesignViewRepresentation view)
        {
            // Part views with exactly these names are left out. The match is case-sensitive.
            string[] orthogonalViews = { "[Primary]", "Front", "Top", "Right" };
            return !orthogonalViews.Contains(view.Name);
        }
        #endregion
        #region Model States

        /// <summary>
        /// Creates a map of the names of all model states in the current document.
        /// </summary>
        /// <returns>
        /// Returns a Map with KeyValuePais where Key represents the element that should be returned and Value the element that should be shown in the UI.
        /// </returns>
        public Dictionary<string, string> GetAllModelStates()
        {
            var modelStates = GetModelStates(document);
            var modelStatesList = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var modelState in modelStates)
            {

                // Same keying as the views: the name is both key and value, and the first of any
                // duplicate names wins.
                if (!modelStatesList.ContainsKey(modelState.Name))
                {
                    modelStatesList.Add(modelState.Name, modelState.Name);
                }
            }
            return modelStatesList;
        }

        internal static IEnumerable<Inventor.ModelState> GetModelStates(Inventor.Document document)
        {
            try
            {
                // No null check here: a null document throws inside the try, is logged and gives
                // an empty sequence.
                if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    return GetAssemblyDocumentModelStates(document as Inventor.AssemblyDocument);
                }
                else if (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    return GetPartDocumentModelStates(document as Inventor.PartDocument);
                }
            }
            catch(Exception ex)
            {
                StandardAddInServer.Logger.Error(
                    $"Error in getting the modelstate from document: {ex.Message}",
                    "GetModelStates");
            }
            return Enumerable.Empty<Inventor.ModelState>();
        }

        internal static IEnumerable<Inventor.ModelState> GetAssemblyDocumentModelStates(Inventor.AssemblyDocument assemblyDocument)
        {
            var modelStates = assemblyDocument.ComponentDefinition.ModelStates;
            
            List<Inventor.ModelState> modelStatesList = new List<Inventor.ModelState>();
            // Every model state is listed; unlike design views, no names are filtered out.
            foreach (Inventor.ModelState modelstate in modelStates)
            {
                modelStatesList.Add(modelstate);

            }
            return modelStatesList;
        }

        internal static IEnumerable<Inventor.ModelState> GetPartDocumentModelStates(Inventor.PartDocument partDocument)
        {
            var modelStates = partDocument.ComponentDefinition.ModelStates;
            List<Inventor.ModelState> modelStatesList = new List<Inventor.ModelState>();
            foreach (Inventor.ModelState modelstate in modelStates)
            {
                modelStatesList.Add(modelstate);

            }
            return modelStatesList;
        }

        #endregion

        #region Thumbnail generation

        /// <summary>
        /// Generates a thumbnail of the active document.
        /// </summary>
        /// <returns>The thumbnail as PNG bytes, or null.</returns>
        public byte[] GenerateThumbnail()
        {
            // This reads the application's active document, not CurrentDocument. The event is
            // raised before the capture even when that document is null, and then null is
            // returned.
            var activeDocument = InventorApplication.ActiveDocument;
            RaiseThumbnailGeneratedEvent(activeDocument);
            return GetThumbnailAsByteArray(activeDocument);
        }

        private void RaiseThumbnailGeneratedEvent(Inventor.Document document)
        {
            OnThumbnailGenerated?.Invoke(document);
        }

        /// <summary>
        /// Retrieves a thumbnail for the given Inventor document as a byte array.
        /// A camera capture is tried first; the document's stored thumbnail is the fallback.
        /// </summary>
        /// <returns>
        /// A byte array representing the thumbnail image of the document.
        /// </returns>
        internal static byte[] GetThumbnailAsByteArray(Inventor.Document document)
        {
            if (document == null)
            {
                return null;
            }

            // Returns null for failures and for documents other than parts and assemblies; only
            // then is the stored thumbnail tried.
            var thumbnail = GetThumbnailFromCamera(document);
            if (thumbnail != null)
            {
                return thumbnail;
            }

            return GetThumbnailFromDocument(document);
        }

        /// <summary>
        /// Renders the document with a camera that copies the active view into a temporary
        /// bitmap file and returns its bytes. The active view camera is re-applied afterwards.
        /// </summary>
        internal static byte[] GetThumbnailFromCamera(Inventor.Document document)
        {
            // A new GUID per call gives each capture its own temporary file, so repeated or
            // overlapping calls never read each other's image.
            string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"inventor_thumb_{Guid.NewGuid()}.png");
            // Starts as true so that, if reading the option throws, the finally block still sets
            // the indicator to true rather than leaving it off.
            bool show3DIndicator = true;
            Inventor.Camera viewCamera = null;

            try
            {
                show3DIndicator = InventorApplication.DisplayOptions.Show3DIndicator;
                // The 3D indicator is hidden so it does not show in the captured image. The
                // finally block restores the value read just before.
                InventorApplication.DisplayOptions.Show3DIndicator = false;

                var camera = InventorApplication.TransientObjects.CreateCamera();

                if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    camera.SceneObject = ((Inventor.AssemblyDocument)document).ComponentDefinition;
                }
                else if (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    camera.SceneObject = ((Inventor.PartDocument)document).ComponentDefinition;
                }
                else
                {
                    return null;
                }

                // viewCamera is only assigned for part and assembly documents. For any other type
                // it stays null, and the finally block then leaves the active view alone.
                viewCamera = InventorApplication.ActiveView.Camera;
                // The capture copies the eye, target, up vector and projection of the active view,
                // so the thumbnail shows the user's viewpoint. The angle is only copied for
                // perspective views.
                camera.Eye = viewCamera.Eye;
                camera.Target = viewCamera.Target;
                camera.UpVector = viewCamera.UpVector;
                camera.Perspective = viewCamera.Perspective;
                if (viewCamera.Perspective)
                {
                    camera.PerspectiveAngle = viewCamera.PerspectiveAngle;
                }

                // Fit frames the whole component definition before applying it with no animation.
                // This changes what the user sees until the finally block re-applies the saved
                // camera.
                camera.Fit();
                camera.ApplyWithoutTransition();

                Inventor.Color bgColor = InventorApplication.TransientObjects.CreateColor(245, 245, 240, 1);
                // Always a 1000 x 1000 bitmap with a fixed background colour at full opacity.
                camera.SaveAsBitmap(tempPath, 1000, 1000, bgColor);

                // The bytes are read before the finally block deletes the file.
                return System.IO.File.ReadAllBytes(tempPath);
            }
            catch (Exception ex)
            {
                // Any capture failure returns null, which makes GetThumbnailAsByteArray fall back
                // to the stored document thumbnail.
                StandardAddInServer.Logger?.Error($"Camera thumbnail capture failed, falling back to Document.Thumbnail: {ex.Message}", "GetThumbnailFromCamera");
                return null;
            }
            finally
            {
                if (viewCamera != null)
                {
                    viewCamera.ApplyWithoutTransition();
                }
                InventorApplication.DisplayOptions.Show3DIndicator = show3DIndicator;
                // A failed delete is only logged as a warning, so it never replaces the returned
                // bytes or the original error.
                try
                {
                    if (System.IO.File.Exists(tempPath))
                    {
                        System.IO.File.Delete(tempPath);
                    }
                }
                catch (Exception ex)
                {
                    StandardAddInServer.Logger?.Warning($"Failed to delete temp thumbnail file '{tempPath}': {ex.Message}", "GetThumbnailFromCamera");
                }
            }
        }

        /// <summary>
        /// Converts the document's stored thumbnail to PNG bytes.
        /// </summary>
        /// <param name="document">The document whose thumbnail is read.</param>
        /// <returns>The thumbnail as PNG bytes, or null.</returns>
        internal static byte[] GetThumbnailFromDocument(Inventor.Document document)
        {
            try
            {
                if (document.Thumbnail == null)
                {
                    return null;
                }
                // The thumbnail handle is wrapped as a placeable metafile and scaled to 1000 x
                // 1000 before PNG encoding. Only COM and argument errors become null; other
                // exceptions propagate.
                using (Metafile convertedThumbnail = new Metafile(new IntPtr(document.Thumbnail.Handle), new WmfPlaceableFileHeader()))
                {
                    return ConvertToByteArray(convertedThumbnail.GetThumbnailImage(1000, 1000, new Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero) as Bitmap);
                }
            }
            catch (COMException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        internal static byte[] ConvertToByteArray(Bitmap bitmap)
        {
            // A null bitmap, such as a failed cast, returns null. Any error while encoding the PNG
            // also returns null instead of throwing.
            if (bitmap is null)
            {
                return null;
            }
            try
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    return stream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// GDI+ requires this abort callback; returning false means the scaling is never aborted.
        /// </summary>
        internal static bool ThumbnailCallback()
        {
            return false;
        }

        #endregion
        #region Exchange Placement

        internal static bool HandleRelocateExchange(Inventor.Document document)
        {
            return true;
        }

        internal static bool HandlePlaceExchangeAtOrigin(Inventor.Document document)
        {
            return true;
        }

        internal static bool HandlePlaceExchangeAtXYZLocation(Inventor.Document document)
        {
            return true;
        }

        internal static bool HandlePlaceExchangeAtSpecificLocation(Inventor.Document document)
        {
            return true;
        }

        /// <summary>
        /// Manages the placement of a Data Exchange based on the configured placement option.
        /// </summary>
        /// <returns>Returns true if the exchange placement is successfully handled; otherwise, false.</returns>
        public static bool ExchangePlacement(Inventor.Document document)
        {
            StandardAddInServer.Logger?.Debug(
                "ExchangePlacement started.",
                "ExchangePlacement");
            try
            {
                // Dispatches on the placement option held in ExchangePlacementDetails. An
                // undefined value or any exception returns false, and both debug messages are
                // written in every case.
                switch (ExchangePlacementDetails.ExchangePlacementOptions)
                {
                    case ExchangePlacementOptions.InventorOriginToExchangeOrigin:
                        return HandlePlaceExchangeAtOrigin(document);
                    case ExchangePlacementOptions.PlaceExchangeOriginAtXYZ:
                        return HandlePlaceExchangeAtXYZLocation(document);
                    case ExchangePlacementOptions.PlaceExchangePickPoint:
                        return HandlePlaceExchangeAtSpecificLocation(document);
                    case ExchangePlacementOptions.RelocateExchange:
                        return HandleRelocateExchange(document);
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(ex);
                return false;
            }
            finally
            {
                StandardAddInServer.Logger?.Debug(
                    "ExchangePlacement completed.",
                    "ExchangePlacement");
            }
        }

        #endregion

        public event ThumbnailGeneratedEventHandler OnThumbnailGenerated;

        /// <summary>
        /// Sets the current selected view into the Inventor model.
        /// </summary>
        /// <param name="selectedView">Selected DesignViewRepresentation which need to be set into Inventor Model</param>
        public void SetViewsIntoInventorModel(string selectedView)
        {
            var views = GetAll3dViews(document);
            foreach (var view in views)
            {
                // The name must match exactly. Only the first match is activated and the document
                // is saved at once; with no match nothing is activated or saved.
                if (selectedView == view.Name)
                {
                    view.Activate();
                    document.Save2(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the selected ModelState into the Inventor model.
        /// </summary>
        /// <param name="selectedModelState">ModelState which need to be set into Inventor Model</param>
        public void SetModelStateIntoInventorModel(string selectedModelState)
        {
            var modelStates = GetModelStates(document);
            foreach (var modelState in modelStates)
            {
                // The name must match exactly. Only the first match is activated and saved; with
                // no match the document is left unchanged.
                if (selectedModelState == modelState.Name)
                {
                    modelState.Activate();
                    document.Save2(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Retrieves the currently active model state from the specified assembly document.
        /// </summary>
        /// <param name="assemblyDocument">The assembly document from which to retrieve the active model state.</param>
        /// <returns>The name of the active model state in the assembly document.</returns>
        public string GetSelectedModelStateFromAssemblyDocument(Inventor.AssemblyDocument assemblyDocument)
        {
            var activeModelState = assemblyDocument.ComponentDefinition.ModelStates.ActiveModelState;
            return activeModelState.Name;

        }

        /// <summary>
        /// Retrieves the currently active model state from the specified part document.
        /// </summary>
        /// <param name="partDocument">The part document from which to retrieve the active model state.</param>
        /// <returns>The name of the active model state in the part document.</returns>
        public string GetSelectedModelStateFromPartDocument(Inventor.PartDocument partDocument)
        {
            var activeModelState = partDocument.ComponentDefinition.ModelStates.ActiveModelState;
            return activeModelState.Name;
        }

    }
}
