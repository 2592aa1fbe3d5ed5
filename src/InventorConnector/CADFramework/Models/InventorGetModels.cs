/*
 * Static helpers for model states, design views and the export template. They fetch and activate
 * model states by name, restore a saved view and model state on the active document, and build a
 * 4x4 transform from the ground plane directions, rotated for Z-up data. They also pick a template
 * type from the document's length units.
 */
using Autodesk.GeometryPrimitives.Data;
using Inventor;

namespace InventorConnector.CADFramework.Models
{
    public static class InventorGetModels
    {
        /// <summary>
        /// Returns the model state collection for an assembly or part. It returns null for a null
        /// document or any other type.
        /// </summary>
        public static ModelStates GetModelStates(Document document)
        {
            ModelStates ModelState = null;

            try
            {
                if (document != null)
                {
                    if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        var asmDoc = document as AssemblyDocument;
                        ModelState = asmDoc?.ComponentDefinition?.ModelStates;
                        return ModelState;

                    }
                    else if (document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        var parDoc = document as PartDocument;
                        ModelState = parDoc?.ComponentDefinition?.ModelStates;
                        return ModelState;
                    }
                }
            }
            catch
            {
                throw;
            }

            return ModelState;
        }

        public static void ActivateModelState(ModelStates modelStates, string targetState)
        {
            try
            {
                // Activates the first model state whose name equals targetState exactly. When none
                // matches, nothing changes.
                foreach (ModelState stateName in modelStates)
                {
                    if (stateName.Name == targetState)
                    {
                        stateName.Activate();
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Compares against the active document, not the document the saved objects came from. A
        /// null view or state is left alone.
        /// </summary>
        public static void RestoreOriginalState(DesignViewRepresentation view, ModelState modelState, Application inventorApp)
        {
            if (inventorApp == null)
            {
                StandardAddInServer.Logger?.Error("RestoreOriginalState: inventorApp is null; skipping state restore.", nameof(RestoreOriginalState));
                return;
            }

            var activeDoc = inventorApp.ActiveDocument;
            if (activeDoc == null)
            {
                return;
            }

            DesignViewRepresentation activeView = null;
            ModelState activeModelState = null;
            if (activeDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                var asmCompDef = (activeDoc as AssemblyDocument)?.ComponentDefinition;
                activeView = asmCompDef?.RepresentationsManager?.ActiveDesignViewRepresentation;
                activeModelState = asmCompDef?.ModelStates?.ActiveModelState;
            }
            else if (activeDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                var partCompDef = (activeDoc as PartDocument)?.ComponentDefinition;
                activeView = partCompDef?.RepresentationsManager?.ActiveDesignViewRepresentation;
                activeModelState = partCompDef?.ModelStates?.ActiveModelState;
            }

            // Activate is called only when the saved object is not the same reference as the
            // currently active one. This avoids activating something that is already active.
            if (view != null && !ReferenceEquals(activeView, view))
                view.Activate();
            if (modelState != null && !ReferenceEquals(activeModelState, modelState))
                modelState.Activate();
        }

        /// <summary>
        /// Returns 16 matrix values and sets templateType from the length units. With a null
        /// document, the matrix stays as created and the type is "English".
        /// </summary>
        public static double[] ReadTemplate(out string templateType, 
                                            Document document,
                                            string modelOrientation,
                                            Application inventorApp)
        {
            string lengthUnit = string.Empty;
            Matrix _matrix = inventorApp.TransientGeometry.CreateMatrix();
            UnitVector FrontVector = null;
            UnitVector UpVector = null;

            if (document is not null)
            {
                if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    var asmDoc = document as AssemblyDocument;
                    FrontVector = (document as AssemblyDocument)?.DisplaySettings?.GroundPlaneSettings?.FrontDirection;
                    UpVector = (document as AssemblyDocument)?.DisplaySettings?.GroundPlaneSettings?.UpDirection;
                    lengthUnit = asmDoc?.UnitsOfMeasure?.LengthUnits.ToString().ToLower() ?? string.Empty;
                }
                else if (document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    var parDoc = document as PartDocument;
                    FrontVector = (document as PartDocument)?.DisplaySettings?.GroundPlaneSettings?.FrontDirection;
                    UpVector = (document as PartDocument)?.DisplaySettings?.GroundPlaneSettings?.UpDirection;
                    lengthUnit = parDoc?.UnitsOfMeasure?.LengthUnits.ToString().ToLower() ?? string.Empty;
                }

                // If either ground plane direction is missing, the matrix keeps the value it had
                // when CreateMatrix made it.
                if (FrontVector != null && UpVector != null)
                {
                    UnitVector rightVector = FrontVector.CrossProduct(UpVector);
                    // The rows are right = front x up, then up, then negated front, each padded
                    // with 0, followed by 0,0,0,1. For example, front (0,0,1) and up (0,1,0) give
                    // right (-1,0,0) and third row (0,0,-1).
                    double[] matrix = {rightVector.X , rightVector.Y, rightVector.Z, 0,
                                        UpVector.X, UpVector.Y, UpVector.Z,0,
                                       -FrontVector.X, -FrontVector.Y, -FrontVector.Z, 0,
                                        0, 0, 0, 1};
                    _matrix.PutMatrixData(ref matrix);
                }
            }
            
            #region Modifying Matrix for Different Orientation
            try
            {
                // Only the exact text "Z-Up" triggers the rotation. Any other value leaves the
                // matrix unchanged.
                if (modelOrientation == "Z-Up")
                {
                    Matrix zToY = inventorApp.TransientGeometry.CreateMatrix();
                    // The rotation is a quarter turn, pi/2, about the X axis through the origin.
                    zToY.SetToRotation(Math.PI / 2, inventorApp.TransientGeometry.CreateVector(1, 0, 0), inventorApp.TransientGeometry.CreatePoint(0, 0, 0));

                    zToY.PostMultiplyBy(_matrix);  // Apply the rotation after current matrix
                    _matrix = zToY;  // Now _matrix holds the Z-up to Y-up conversion.
                }
            }
            catch 
            { 
                throw;
            }
            #endregion

            // The order of checks matters. For example, "kmillimeterlengthunits" contains "meter"
            // and gives "Metric". Inch and foot units are matched next, and anything else,
            // including an empty unit, gives "English".
            if (lengthUnit.Contains("meter"))
            {
                templateType = "Metric";
            }
            else if (lengthUnit.Contains("inch"))
            {
                templateType = "Imperial";
            }
            else if (lengthUnit.Contains("foot"))
            {
                templateType = "Foot";
            }
            else
            {
                templateType = "English";
            }

            double[] transform = new double[16];
            // GetMatrixData copies the final transform's 16 values into the array that is
            // returned.
            _matrix.GetMatrixData(ref transform);
            return transform;
        }
    }
}
