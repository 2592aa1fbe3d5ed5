/*
 * Supplies Inventor document data to the Data Exchange custom form: the names of design views and
 * model states, activation of a chosen one, a thumbnail image and an exchange placement check.
 * Instance methods read the document set through CurrentDocument, and the static helpers take a
 * document argument. GenerateThumbnail uses the active document of the static InventorApplication
 * set in the constructor. Name lists leave out "[Primary]", and for parts also "Front", "Top" and
 * "Right". The dictionaries keep each exact name once, mapped to itself.
 */
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.DataModels.PMI;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Inventor;
using InventorConnector2027;
using Inventor24CADUtility;
using Inventor24CADUtility.Models;
using InvAddIn.Helper.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using static InventorConnector.ConnectorInventorModel;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Core.Constants;

namespace InvAddIn.CustomForm
{
    internal class CustomFormDataSource : ICustomFormDataSource
    {
        private Document document;
        public event ThumbnailGeneratedEventHandler OnThumbnailGenerated;
        /// <summary>
        /// Static, so every new instance overwrites the application that all instances use for
        /// thumbnails.
        /// </summary>
        public static Inventor.Application InventorApplication;

        internal CustomFormDataSource(Inventor.Application application)
        {
            InventorApplication = application;
        }

        /// <summary>
        /// Must be set before the view and model state methods are used. With a null document the
        /// view methods throw ArgumentNullException, while the model state methods log the failure
        /// and find nothing.
        /// </summary>
        public Document CurrentDocument { get => document; set => document = value; }


        /// <inheritdoc />
        public Dictionary<string, string> GetAll3dViews()
        {
            var views = GetAll3dViews(this.document);

            // Ordinal keys keep names that differ only in case as separate entries, and a repeated
            // name keeps its first occurrence.
            Dictionary<string, string> viewsDictionary = new(StringComparer.Ordinal);
            foreach (var view in views)
            {
                if (!viewsDictionary.ContainsKey(view.Name))
                {
                    viewsDictionary.Add(view.Name ,view.Name);
                }
            }
            return viewsDictionary;
        }


        ///<inheritdoc />
        public string GetSelectedViewFromAssemblyDocument(AssemblyDocument assemblyDocument)
        {
            // The null-conditional returns null rather than throwing when no design view is
            // active.
            return assemblyDocument.ComponentDefinition.RepresentationsManager.ActiveDesignViewRepresentation?.Name;
        }

        ///<inheritdoc />
        public string GetSelectedViewFromPartDocument(PartDocument partDocument)
        {
            return partDocument.ComponentDefinition.RepresentationsManager.ActiveDesignViewRepresentation?.Name;
        }

        /// <summary>
        /// Throws for a null document. Other document types get an empty sequence, as does any
        /// failure, which is logged first.
        /// </summary>
        internal static IEnumerable<Inventor.DesignViewRepresentation> GetAll3dViews(Document document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));

            try
            {
                if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                { 
                    return GetAssembly3DViews(document as AssemblyDocument);
                }
                else if(document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    return GetPart3DViews(document as PartDocument);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
            }
            return Enumerable.Empty<Inventor.DesignViewRepresentation>();
        }

        private static HashSet<Inventor.DesignViewRepresentation> GetAssembly3DViews(AssemblyDocument assemblyDocument)
        {
            var view3DRepresentations = new HashSet<Inventor.DesignViewRepresentation>();

            var designRepresentations = assemblyDocument.ComponentDefinition.RepresentationsManager.DesignViewRepresentations;

            // Add all design view representations other than the [Primary].
            foreach (Inventor.DesignViewRepresentation view3D in designRepresentations)
            {
                // The comparison is ordinal, so only the exact name "[Primary]" is left out.
                if (string.Equals(view3D.Name, "[Primary]", StringComparison.Ordinal)) continue;

                view3DRepresentations.Add(view3D);
            }

            return view3DRepresentations;
        }

        private static HashSet<Inventor.DesignViewRepresentation> GetPart3DViews(PartDocument partDocument)
        {
            var partViews = partDocument.ComponentDefinition.RepresentationsManager.DesignViewRepresentations;
            var view3DList = new HashSet<Inventor.DesignViewRepresentation>();

            foreach (Inventor.DesignViewRepresentation view in partViews)
            {
                if (IsValidPartView(view))
                {
                    view3DList.Add(view);
                }
            }

            return view3DList;
        }

        private static bool IsValidPartView(Inventor.DesignViewRepresentation view)
        {
            // Array Contains uses default string equality, so the four names are excluded only on
            // an exact, case-sensitive match.
            return !(new[] { "[Primary]", "Front", "Top", "Right" }).Contains(view.Name);
        }

        ///<inheritdoc />
        public Dictionary<string, string> GetAllModelStates()
        {
            // Collapses model states into a name-to-name dictionary under the same ordinal,
            // first-wins rules as GetAll3dViews.
            var modelStates = GetModelStates(this.document);
            Dictionary<string, string> modelStatesDictionary = new(StringComparer.Ordinal);
            foreach (var modelState in modelStates)
            {
                if(!modelStatesDictionary.ContainsKey(modelState.Name))
                {
                    modelStatesDictionary.Add(modelState.Name , modelState.Name);
                }
            }
            return modelStatesDictionary;
        }

        internal static IEnumerable<Inventor.ModelState> GetModelStates(Document document)
        {
            try
            {
                // A null document throws here and is caught below, so callers get an empty
                // sequence instead of an exception.
                if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    return GetAssemblyDocumentModelStates(document as AssemblyDocument);
                }
                else if(document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    return GetPartDocumentModelStates(document as PartDocument);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in getting the modelstate from document: {ex.Message}", nameof(GetModelStates));
            }

            return Enumerable.Empty<Inventor.ModelState>();
        }

        internal static IEnumerable<Inventor.ModelState> GetAssemblyDocumentModelStates(AssemblyDocument assemblyDocument)
        {
            var assemblyModelStates = new List<Inventor.ModelState>();

            foreach (Inventor.ModelState modelState in assemblyDocument.ComponentDefinition.ModelStates)
            {
                if (string.Equals(modelState.Name, "[Primary]", StringComparison.Ordinal))
                    continue;

                if(!assemblyModelStates.Contains(modelState))
                {
                    assemblyModelStates.Add(modelState);
                }
            }
            return assemblyModelStates;
        }

        internal static IEnumerable<Inventor.ModelState> GetPartDocumentModelStates(PartDocument partDocument)
        {
            var partModelStates = new List<Inventor.ModelState>();

            foreach(Inventor.ModelState modelState in partDocument.ComponentDefinition.ModelStates)
            {
                if (string.Equals(modelState.Name, "[Primary]", StringComparison.Ordinal))
                    continue;

                if (!partModelStates.Contains(modelState))
                {
                    partModelStates.Add(modelState);
                }
            }

            return partModelStates;
        }


        /// <summary>
        /// Uses the application's active document rather than CurrentDocument. It raises
        /// OnThumbnailGenerated before the image is built, so handlers run first.
        /// </summary>
        public byte[] GenerateThumbnail()
        {
            var doc = InventorApplication.ActiveDocument;
            RaiseThumbnailGeneratedEvent(doc);
            return GetThumbnailAsByteArray(doc);
        }

        private void RaiseThumbnailGeneratedEvent(Document document)
        {
            OnThumbnailGenerated?.Invoke(document);
        }


        internal static byte[] GetThumbnailAsByteArray(Document document)
        {
            if (document == null)
                return null;

            try
            {
                if (document.Thumbnail == null)
                    return null;

                // The document thumbnail's handle is read as a metafile handle and rendered into a
                // 1000 by 1000 bitmap, which is then encoded as PNG.
                System.IntPtr handle = new System.IntPtr(document.Thumbnail.Handle);
                Metafile thumbnailMetafile = new(handle, new WmfPlaceableFileHeader());
                Image.GetThumbnailImageAbort thumbnailCallback = ThumbnailCallback;
                // A result that is not a Bitmap becomes null through the as cast, and
                // ConvertToByteArray then returns null.
                byte[] thumbnailImage = ConvertToByteArray(thumbnailMetafile.GetThumbnailImage(1000, 1000, thumbnailCallback, System.IntPtr.Zero) as Bitmap);
                thumbnailMetafile.Dispose();

                return thumbnailImage;
            }
            catch (Exception e) when (e is System.Runtime.InteropServices.COMException or ArgumentException)
            {
                // Any exceptions that happen here won't stop the exchange creation, exchange will be there
                // without a thumbnail associated with it.
                return null;
            }
        }

        /// <summary>
        /// Encodes to PNG in memory. A null bitmap or any encoding failure yields null, so
        /// thumbnail problems never throw from here.
        /// </summary>
        internal static byte[] ConvertToByteArray(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            try
            {
                using var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// GDI+ requires this delegate for GetThumbnailImage, and returning false means generation
        /// is never aborted.
        /// </summary>
        internal static bool ThumbnailCallback()
        {
            return false;
        }

        private static bool HandleRelocateExchange(Document document)
        {
            return true;
        }

        private static bool HandlePlaceExchangeAtOrigin(Document document)
        {
            return true;
        }

        private static bool HandlePlaceExchangeAtXYZLocation(Document document)
        {
            return true;
        }

        private static bool HandlePlaceExchangeAtSpecificLocation(Document document)
        {
            return true;
        }
        /// <summary>
        /// Dispatches on the shared ExchangePlacementDetails option. Each handler above returns
        /// true without reading the document, an unlisted option returns false, and any exception
        /// is logged and also gives false. The finally block logs completion on every path, and the
        /// null-conditional logger calls let this run when Logger is null.
        /// </summary>
        public static bool ExchangePlacement(Document document)
        {
            StandardAddInServer.Logger?.Debug("ExchangePlacement started.", "ExchangePlacement");
            try
            {
                switch (ExchangePlacementDetails.ExchangePlacementOptions)
                {
                    case Inventor24CADUtility.Models.ExchangePlacementOptions.placeExchangeAtOrigin:
                        return HandlePlaceExchangeAtOrigin(document);

                    case Inventor24CADUtility.Models.ExchangePlacementOptions.placeExchangeAtXYZLocation:
                        return HandlePlaceExchangeAtXYZLocation(document);

                    case Inventor24CADUtility.Models.ExchangePlacementOptions.placeExchangeAtSpecificLocation:
                        return HandlePlaceExchangeAtSpecificLocation(document);

                    case Inventor24CADUtility.Models.ExchangePlacementOptions.placeExchangeAtSameLocationAsBefore:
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
                StandardAddInServer.Logger?.Debug("ExchangePlacement completed.", "ExchangePlacement");
            }
        }


        /// <summary>
        /// Activates the first view whose name equals selectedView exactly, then saves the document
        /// with its dependents. When no name matches, nothing is activated or saved.
        /// </summary>
        public void SetViewsIntoInventorModel(string selectedView)
        {
            
            var designViews = GetAll3dViews(this.document);

            foreach (var designView in designViews)
            {
                if (selectedView == designView.Name)
                {
                    designView.Activate();
                    document.Save2(true);
                    break;
                }
            }
        }

        public void SetModelStateIntoInventorModel(string selectedModelState)
        {
            
            // Unlike the view version, a null document ends quietly here, because GetModelStates
            // catches the failure and returns nothing to loop over.
            var modelStates = GetModelStates(this.document);
            {
                foreach (var modelState in modelStates)
                {
                    if (selectedModelState == modelState.Name)
                    {
                        modelState.Activate();
                        document.Save2(true);
                        break;
                    }
                }
            }
        }

        public string GetSelectedModelStateFromAssemblyDocument(AssemblyDocument assemblyDocument)
        {
            return assemblyDocument.ComponentDefinition.ModelStates.ActiveModelState.Name;
        }

        public string GetSelectedModelStateFromPartDocument(PartDocument partDocument)
        {
            return partDocument.ComponentDefinition.ModelStates.ActiveModelState.Name;
        }

    }
}
