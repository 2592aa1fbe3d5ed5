/*
 * Exports the active Inventor part or assembly through a translator add-in, runs an external
 * converter on the exported file, and reads the export log for files that could not be found.
 * InvokeInvConverter drives the export: ExportToATFXZ fills a fresh options map via
 * SetATFXZOptions, then QueryMissingComponentsFromLog reads the log, then the converter is
 * launched with quoted arguments. InventorGetModels reads and switches model states and design
 * views, and builds a 4x4 orientation matrix with a unit label from the document's ground-plane
 * settings. InventorPrimitives decides whether a document has content, keeping the document in a
 * field that CheckForBlankDocument must set before its private helpers run.
 */
using Inventor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;

namespace Inventor24CADUtility.Models
{
    public static class InventorExternalApp
    {
        /// <summary>
        /// Configures the options for exporting an Inventor document to ATFXZ format.
        /// </summary>
        /// <param name="options">The name-value options map.</param>
        /// <param name="isUpdate">Whether this is an update operation.</param>
        private static void SetATFXZOptions(NameValueMap options, bool isUpdate)
        {
            // The translator reads each option by its key text, so the spelling must stay exact;
            // every Export-Invisible option, PMI and work plane, axis and point export are set to
            // false, and only active views are requested.
            options.Add("ExportInvisibleSolid", false);
            options.Add("ExportInvisibleSurface", false);
            options.Add("ExportInvisibleCurve", false);
            options.Add("ExportInvisiblePoint", false);
            options.Add("ExportInvisiblePolygonMesh", false);
            options.Add("ExportInvisibleWorkFeature", false);
            options.Add("ExportInvisibleInstance", false);
            options.Add("ExportInvisiblePMI", false);
            options.Add("ExportInvisibleSketch", false);
            options.Add("ExportPMI", false);
            options.Add("ExportViewsActiveOnly", true);
            options.Add("Work Plane Export", false);
            options.Add("Work Axes Export", false);
            options.Add("Work Point Export", false);
            options.Add("ExportSourceGeometry", 1);
            options.Add("ExportOverrideBodyUnderAssembly", false);
            options.Add("ProduceFileForComponent", false);
            // These identifier strings are passed unchanged, as a single ArrayList value under the
            // ExportExtensionData key.
            System.Collections.ArrayList extensions = new System.Collections.ArrayList
            {
                "8BC106E5-F200-4821-A784-0EEF1CBD33F7",
                "E84DB8E6-67EE-4652-ADE7-3CEDE0D0040E",
                "7C1A709A-3AC0-4234-B7F7-7F4D198B0D20",
                "860CE5C3-AF25-486B-92E7-5D9FC01590AF",
                "E0D7C9F7-6B7C-4FE0-98A9-984DABCFD168",
                "28993057-A441-42C4-B9A6-66DB83BA9DAB",
                "28245822-F7C5-47F6-82CE-0C2EF09CD002",
                "2D7832C4-F5C2-45A0-9DAE-584034995F15"
            };
            options.Add("ExportExtensionData", extensions);
        }
        /// <summary>
        /// Exports an Inventor document to ATFXZ format.
        /// </summary>
        /// <param name="inventorApp">The Inventor application instance.</param>
        /// <param name="doc">The document to export.</param>
        /// <param name="isUpdate">Whether this is an update operation.</param>
        /// <returns>The file path of the exported ATFXZ file.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the document is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the document is not a part or assembly, or export fails.</exception>
        public static string ExportToATFXZ(Application inventorApp, Document doc, bool isUpdate)
        {
            // The null check comes first, so a null document raises ArgumentNullException rather
            // than the type error below.
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc), "The document cannot be null.");
            }
            if (!(doc is PartDocument) && !(doc is AssemblyDocument))
            {
                throw new InvalidOperationException("Only part or assembly documents can be exported to ATFXZ.");
            }

            // The add-in is looked up by its class ID string and cast to TranslatorAddIn; a null
            // lookup result is turned into an InvalidOperationException before any translation
            // object is created.
            TranslatorAddIn oTranslator = (TranslatorAddIn)inventorApp.ApplicationAddIns["{17BEFC07-D397-4CB2-B349-02A6DDA25623}"];
            if (oTranslator == null)
            {
                throw new InvalidOperationException("ATFXZ translator is not available.");
            }

            // The context and option map are created new on each call, so options from an earlier
            // export never carry over into this one.
            Inventor.TranslationContext oContext = inventorApp.TransientObjects.CreateTranslationContext();
            Inventor.NameValueMap oOptions = inventorApp.TransientObjects.CreateNameValueMap();

            // A file-browse mechanism means the translator writes to the file named on the
            // DataMedium below.
            oContext.Type = IOMechanismEnum.kFileBrowseIOMechanism;
            SetATFXZOptions(oOptions, isUpdate);

            // The extension is appended to the full name rather than replacing it, e.g.
            // C:\m\bracket.ipt becomes C:\m\bracket.ipt.atfxz, and the log that
            // QueryMissingComponentsFromLog reads is then C:\m\bracket.ipt.atfxz.log.xml.
            string fileName = doc.FullFileName + ".atfxz";
            Inventor.DataMedium oData = inventorApp.TransientObjects.CreateDataMedium();
            oData.FileName = fileName;
            try
            {
                // Any failure inside the translator comes out as InvalidOperationException, with
                // the translator's own exception kept as the inner exception.
                oTranslator.SaveCopyAs(doc, oContext, oOptions, oData);
                return fileName;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed to convert the document to ATFXZ format.", ex);
            }
        }

        /// <summary>
        /// Main method to process Inventor documents and export them to ATFXZ format.
        /// </summary>
        /// <param name="InventorApp">The Inventor application instance.</param>
        /// <param name="doc">The document to process.</param>
        /// <param name="arguments">Command line arguments for the conversion process.</param>
        /// <param name="missingComponents">Out parameter for list of missing components found during export.</param>
        /// <returns>True if the operation was successful, false otherwise.</returns>
        public static bool InvokeInvConverter(Application InventorApp, Document doc, string[] arguments, out List<string> missingComponents)
        {
            // The arguments array must hold at least eight entries, since indexes 0 to 7 are read;
            // with fewer, an IndexOutOfRangeException escapes from this method.
            try
            {
                bool isUpdate = false;
                // Convert to ATFXZ
                if (arguments[3] == "update")
                {
                    isUpdate = true;
                }
                // The export must finish before the log is read, because the log path is derived
                // from the exported file name; missingComponents is filled here, before the
                // converter runs, so it is set even when the method later returns false.
                string fileName = ExportToATFXZ(InventorApp, doc, isUpdate);
                // Check for missing components
                missingComponents = QueryMissingComponentsFromLog(fileName);

                // Run the conversion process
                string converterPath = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "InvConvertor", "InvConvertor.exe");

                // The converter is expected in an InvConvertor folder beside this assembly's own
                // file; if it is absent the export file has already been written when the
                // FileNotFoundException is thrown.
                if (!System.IO.File.Exists(converterPath))
                {
                    throw new FileNotFoundException($"The file {converterPath} could not be found.");
                }

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = converterPath;
                // The converter receives nine quoted arguments in this order: arguments[0], the
                // exported file path, then arguments[1] to arguments[7], so the exported path
                // always sits in second place.
                process.StartInfo.Arguments = $"{QuoteArgument(arguments[0])} {QuoteArgument(fileName)} {QuoteArgument(arguments[1])} {QuoteArgument(arguments[2])} {QuoteArgument(arguments[3])} {QuoteArgument(arguments[4])} {QuoteArgument(arguments[5])} {QuoteArgument(arguments[6])} {QuoteArgument(arguments[7])}";
                process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                // Start then WaitForExit blocks the caller until the converter ends; only exit
                // code 0 counts as success, and any other code returns false.
                process.Start();
                process.WaitForExit();
                return process.ExitCode == 0;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Quotes a value so that it is passed to the converter as a single command line argument.
        /// </summary>
        /// <param name="value">The argument value.</param>
        /// <returns>The quoted argument.</returns>
        private static string QuoteArgument(string value)
        {
            // Quoting follows the usual Windows command-line rules, so the converter sees each
            // value as one argument; a null value becomes an empty quoted argument.
            if (value == null)
            {
                return "\"\"";
            }
            StringBuilder builder = new StringBuilder("\"");
            // Backslashes are not written at once but counted, because how many must be written
            // depends on what follows them.
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled and one more is added to escape the
                // quote, e.g. a\"b traces to 1 backslash, then 3 backslashes plus the quote,
                // giving "a\\\"b".
                if (c == '"')
                {
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Backslashes before an ordinary character are written unchanged, e.g. C:\dir
                    // stays C:\dir inside the quotes.
                    builder.Append('\\', backslashes);
                }
                builder.Append(c);
                backslashes = 0;
            }
            // A trailing run is doubled so it cannot escape the closing quote, e.g. C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Parses the log XML file associated with the exported ATFXZ file to find missing components.
        /// </summary>
        /// <param name="atfxzFilePath">The path to the exported ATFXZ file.</param>
        /// <returns>A list of missing component file names.</returns>
        private static List<string> QueryMissingComponentsFromLog(string atfxzFilePath)
        {
            // The log file is named as: <exported file>.log.xml
            var logFilePath = atfxzFilePath + ".log.xml";
            // A missing log yields an empty list, the same result as a log naming no files.
            if (!System.IO.File.Exists(logFilePath))
                return new List<string>(); // No log, assume no missing components

            var missingComponents = new List<string>();
            try
            {
                var doc = new System.Xml.XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities named in the
                // log.
                doc.XmlResolver = null;
                doc.Load(logFilePath);

                // The missing component is listed as <strData>filename</strData> inside <m_exception>
                var nodes = doc.SelectNodes("//m_exception/m_fileName/strData");
                // Every strData under an m_fileName inside any m_exception is taken; blank or
                // whitespace-only text is skipped, the rest is trimmed, and duplicates are kept as
                // many times as they appear.
                foreach (System.Xml.XmlNode node in nodes)
                {
                    var missing = node.InnerText;
                    if (!string.IsNullOrWhiteSpace(missing))
                        missingComponents.Add(missing.Trim());
                }
                return missingComponents;
            }
            catch (Exception)
            {
                // Any load or query failure, such as malformed XML, also yields an empty list, so
                // a broken log cannot be told apart from a clean export.
                return new List<string>();
            }
        }


    }

    public static class InventorGetModels
    {
        /// <summary>
        /// Gets the model states of the given document.
        /// </summary>
        /// <param name="document">The document.</param>
        public static Inventor.ModelStates GetModelStates(Inventor.Document document)
        {
            // Null stays the result for a null document or for any type other than assembly or
            // part.
            Inventor.ModelStates modelStates = null;
            try
            {
                if (document != null)
                {
                    if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        modelStates = (document as AssemblyDocument).ComponentDefinition.ModelStates;
                        return modelStates;
                    }
                    else if (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                    {
                        modelStates = (document as PartDocument).ComponentDefinition.ModelStates;
                        return modelStates;
                    }
                }
            }
            catch
            {
                throw;
            }
            return modelStates;
        }

        /// <summary>
        /// Activates the model state
        /// </summary>
        /// <param name="modelStates">The model states.</param>
        /// <param name="targetState">State of the target.</param>
        public static void ActivateModelState(ModelStates modelStates, string targetState)
        {
            try
            {
                // The first model state whose name matches exactly, case included, is activated;
                // if none matches, nothing changes and no error is raised.
                foreach (ModelState oModelState in modelStates)
                {
                    if (oModelState.Name == targetState)
                    {
                        oModelState.Activate();// activate the target model state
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
        /// Restores the original state after looping of Design Views and Model states.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="modelState">State of the model.</param>
        /// <param name="inventorApp">The inventor application.</param>
        public static void RestoreOriginalState(DesignViewRepresentation view, ModelState modelState, Application inventorApp)
        {
            //Restore design view and model state
            Document oDoc = inventorApp.ActiveDocument;
            // Works on whichever document is active now, not one passed in; with no active
            // document, nothing is restored.
            if (oDoc == null)
            {
                return;
            }
            DesignViewRepresentation oCurrentView = null;
            ModelState oCurrentState = null;
            // The current view and state are read first so that each is activated only when it
            // differs from the one to restore; for a document that is neither assembly nor part
            // both stay null, so the view is always activated.
            if (oDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                AssemblyComponentDefinition oAsmDef = (oDoc as AssemblyDocument).ComponentDefinition;
                oCurrentView = oAsmDef.RepresentationsManager.ActiveDesignViewRepresentation;
                oCurrentState = oAsmDef.ModelStates.ActiveModelState;
            }
            else if (oDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                PartComponentDefinition oPartDef = (oDoc as PartDocument).ComponentDefinition;
                oCurrentView = oPartDef.RepresentationsManager.ActiveDesignViewRepresentation;
                oCurrentState = oPartDef.ModelStates.ActiveModelState;
            }
            if (oCurrentView != view)
            {
                view.Activate();
            }
            // A null modelState means no state is restored, and only the design view is handled.
            if (modelState != null && oCurrentState != modelState)
            {
                modelState.Activate();
            }
        }

        /// <summary>
        /// Reads the Template of the Inventor file
        /// </summary>
        /// <param name="templateType">The template type.</param>
        /// <param name="document">The document.</param>
        /// <param name="modelOrientation">The model orientation.</param>
        /// <param name="inventorApp">The inventor application.</param>
        /// <returns></returns>
        public static double[] ReadTemplate(out string templateType, Document document, string modelOrientation, Application inventorApp)
        {
            // The unit stays empty when there is no part or assembly, which falls through to the
            // English label below.
            string unit = string.Empty;
            Matrix tranformMatrix = inventorApp.TransientGeometry.CreateMatrix();

            UnitVector front = null;
            UnitVector up = null;
            // The front and up directions of the ground plane define the model's orientation; they
            // stay null for other document types, leaving the matrix as CreateMatrix made it.
            if (document != null && document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                AssemblyDocument assemblyDocument = document as AssemblyDocument;
                front = assemblyDocument.DisplaySettings.GroundPlaneSettings.FrontDirection;
                unit = assemblyDocument.UnitsOfMeasure.LengthUnits.ToString().ToLower();
                up = assemblyDocument.DisplaySettings.GroundPlaneSettings.UpDirection;
            }
            else if (document != null && document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                PartDocument partDocument = document as PartDocument;
                front = partDocument.DisplaySettings.GroundPlaneSettings.FrontDirection;
                unit = partDocument.UnitsOfMeasure.LengthUnits.ToString().ToLower();
                up = partDocument.DisplaySettings.GroundPlaneSettings.UpDirection;
            }

            if (front != null && up != null)
            {
                // Right is front × up, and the array is laid out as right, up, negated front, then
                // 0,0,0,1. For example, front (0,0,-1) and up (0,1,0) give right (1,0,0) and
                // negated front (0,0,1), which is the identity.
                UnitVector right = front.CrossProduct(up);
                double[] array = new double[] { right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, -front.X, -front.Y, -front.Z, 0, 0, 0, 0, 1 };
                tranformMatrix.PutMatrixData(ref array);
            }
            try
            {
                // Only the exact text "Z-Up" adds a rotation of π/2 radians about the X axis
                // through the origin, combined with the ground-plane matrix via PostMultiplyBy;
                // any other value keeps the matrix unchanged.
                if (modelOrientation == "Z-Up")
                {
                    Matrix rotationm_Ortho = inventorApp.TransientGeometry.CreateMatrix();
                    rotationm_Ortho.SetToRotation(1.5707963267948966, inventorApp.TransientGeometry.CreateVector(1, 0, 0), inventorApp.TransientGeometry.CreatePoint(0, 0, 0));
                    rotationm_Ortho.PostMultiplyBy(tranformMatrix);
                    tranformMatrix = rotationm_Ortho;
                }
            }
            catch
            {
                throw;
            }
            // set the Template world units and transformation matrix
            if (unit.Contains("meter"))
            {
                templateType = "Metric";
            }
            else if (unit.Contains("inch"))
            {
                templateType = "Imperial";
            }
            else if (unit.Contains("foot"))
            {
                templateType = "Foot";
            }
            else
            {
                templateType = "English";
            }
            // GetMatrixData fills all 16 entries of the array from the final matrix, which is
            // returned in place of the Matrix object.
            double[] arr = new double[16];
            tranformMatrix.GetMatrixData(ref arr);
            return arr;
        }
    }

    public class InventorPrimitives
    {
        /// <summary>
        /// Set by CheckForBlankDocument and read by CheckAssemblyDocument and CheckPartDocument, so
        /// those helpers depend on it being assigned first.
        /// </summary>
        Document document;

        /// <summary>
        /// Updated only when an assembly is checked; a part check leaves the earlier value in
        /// place.
        /// </summary>
        internal int componentCount;

        /// <summary>
        /// This method checks the document is blank or not.
        /// </summary>
        /// <param name="InventorApp"></param>
        public bool CheckForBlankDocument(Inventor.Application InventorApp, out IEnumerable<SketchLine> sketchLines,
                                          out IEnumerable<SketchCircle> sketchCircles,
                                          out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                          out IEnumerable<SketchPoint> sketchPoints)
        {
            // All five outputs start as empty lists, so a null active document or one that is
            // neither part nor assembly returns false with non-null, empty lists.
            document = InventorApp.ActiveDocument;
            sketchLines = new List<SketchLine>();
            sketchCircles = new List<SketchCircle>();
            sketchArcs = new List<SketchArc>();
            sketchEllipses = new List<SketchEllipse>();
            sketchPoints = new List<SketchPoint>();
            bool isPrimitiveCheck = false;

            if (document != null && document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                isPrimitiveCheck = CheckAssemblyDocument(out sketchLines, out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints);
            }

            // Check whether the document is a part.
            else if (document != null && document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                isPrimitiveCheck = CheckPartDocument(out sketchLines, out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints);
            }
            return isPrimitiveCheck;
        }

        /// <summary>
        /// Method to check whether the assembly document has content.
        /// </summary>
        /// <param name="sketchArcs"></param>
        /// <param name="sketchCircles"></param>
        /// <param name="sketchLines"></param>
        /// <param name="sketchPoints"></param>
        /// <returns></returns>
        private bool CheckAssemblyDocument(out IEnumerable<SketchLine> sketchLines, out IEnumerable<SketchCircle> sketchCircles,
                                           out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                           out IEnumerable<SketchPoint> sketchPoints)
        {
            // The document has content if its own sketches hold qualifying geometry or it has at
            // least one occurrence; false comes only when both are missing.
            AssemblyComponentDefinition ocompdefDoc = (document as AssemblyDocument).ComponentDefinition;
            ComponentOccurrences oOccurances = ocompdefDoc.Occurrences;
            // The Occurrences count is kept here as a side effect whatever the sketch check
            // returns.
            this.componentCount = oOccurances.Count;

            if (CheckPrimitiveData(ocompdefDoc, out sketchLines, out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints)) //validate primitive data
            {
                return true;
            }
            else if (oOccurances.Count < 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to check whether the part document has content.
        /// </summary>
        /// <param name="sketchArcs"></param>
        /// <param name="sketchCircles"></param>
        /// <param name="sketchLines"></param>
        /// <param name="sketchPoints"></param>
        /// <returns></returns>
        private bool CheckPartDocument(out IEnumerable<SketchLine> sketchLines, out IEnumerable<SketchCircle> sketchCircles,
                                       out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                       out IEnumerable<SketchPoint> sketchPoints)
        {
            PartComponentDefinition ocompdefDoc = (document as PartDocument).ComponentDefinition;

            // When a part has features, sketches are not collected at all: the outputs stay empty
            // and the result depends only on whether at least one surface body exists.
            if (ocompdefDoc.Features.Count > 0)
            {
                SurfaceBodies oSurfaceBodies = ocompdefDoc.SurfaceBodies;
                sketchLines = new List<SketchLine>();
                sketchCircles = new List<SketchCircle>();
                sketchArcs = new List<SketchArc>();
                sketchEllipses = new List<SketchEllipse>();
                sketchPoints = new List<SketchPoint>();
                if (oSurfaceBodies == null || oSurfaceBodies.Count == 0)
                {
                    return false;
                }
            }
            else if (!CheckPrimitiveData(ocompdefDoc, out sketchLines, out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to get sketch.
        /// </summary>
        /// <param name="sketchArcs"></param>
        /// <param name="sketchCircles"></param>
        /// <param name="sketchLines"></param>
        /// <param name="sketches"></param>
        /// <param name="sketchPoints"></param>
        /// <param name="objectType"></param>
        private static void GetSketchObjects(PlanarSketches sketches, ObjectTypeEnum objectType,
                                             out IEnumerable<SketchLine> sketchLines, out IEnumerable<SketchCircle> sketchCircles,
                                             out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                             out IEnumerable<SketchPoint> sketchPoints)
        {
            // Gathers lines, circles, arcs and ellipses from every sketch without filtering; only
            // points are filtered, according to objectType.
            List<SketchLine> aSketchLines = new List<SketchLine>();
            List<SketchCircle> aSketchCircles = new List<SketchCircle>();
            List<SketchArc> aSketchArcs = new List<SketchArc>();
            List<SketchEllipse> aSketchEllipses = new List<SketchEllipse>();
            List<SketchPoint> aSketchPoints = new List<SketchPoint>();
            // Inventor collections are 1-based, so the loop runs from 1 up to and including Count.
            for (int i = 1; i <= sketches.Count; ++i)
            {
                aSketchLines.AddRange(sketches[i].SketchLines.Cast<SketchLine>());
                aSketchCircles.AddRange(sketches[i].SketchCircles.Cast<SketchCircle>());
                aSketchArcs.AddRange(sketches[i].SketchArcs.Cast<SketchArc>());
                aSketchEllipses.AddRange(sketches[i].SketchEllipses.Cast<SketchEllipse>());

                // Part filtering keeps only points whose OwnedBy is empty; assembly filtering also
                // requires AttachedEntities to be empty.
                if (objectType == ObjectTypeEnum.kPartComponentDefinitionObject)
                    aSketchPoints.AddRange(sketches[i].SketchPoints.Cast<SketchPoint>().
                                    Where(s => s.OwnedBy.Count == 0));
                else if (objectType == ObjectTypeEnum.kAssemblyComponentDefinitionObject)
                    aSketchPoints.AddRange(sketches[i].SketchPoints.Cast<SketchPoint>().
                                     Where(s => s.OwnedBy.Count == 0 && s.AttachedEntities.Count == 0));
            }
            sketchLines = aSketchLines;
            sketchCircles = aSketchCircles;
            sketchArcs = aSketchArcs;
            sketchEllipses = aSketchEllipses;
            sketchPoints = aSketchPoints;
            sketchPoints = aSketchPoints;
        }

        /// <summary>
        /// method to get sketches.
        /// </summary>
        /// <param name="sketchArcs"></param>
        /// <param name="sketchCircles"></param>
        /// <param name="sketchLines"></param>
        /// <param name="sketches"></param>
        /// <param name="sketchPoints"></param>
        /// <returns></returns>
        public static bool GetSketch(PlanarSketches sketches, out IEnumerable<SketchLine> sketchLines,
                                     out IEnumerable<SketchCircle> sketchCircles,
                                     out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                     out IEnumerable<SketchPoint> sketchPoints)
        {
            // Passes the part filter for whatever sketches it is given, including those of an
            // assembly definition.
            GetSketchObjects(sketches, ObjectTypeEnum.kPartComponentDefinitionObject, out sketchLines,
                             out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints);
            // True as soon as any of the five collections holds an item; a sketch holding only
            // filtered-out points counts as empty.
            if (!sketchLines.Any() && !sketchArcs.Any() && !sketchCircles.Any() && !sketchEllipses.Any() &&
                !sketchPoints.Any())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to check primitive sketches of the assembly definition
        /// </summary>
        /// <param name="assemblyComponentDefinition"></param>
        /// <param name="sketchArcs"></param>
        /// <param name="sketchCircles"></param>
        /// <param name="sketchLines"></param>
        /// <param name="sketchPoints"></param>
        internal static bool CheckPrimitiveData(AssemblyComponentDefinition assemblyComponentDefinition,
                                                out IEnumerable<SketchLine> sketchLines, out IEnumerable<SketchCircle> sketchCircles,
                                                out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                                out IEnumerable<SketchPoint> sketchPoints)
        {
            PlanarSketches sketches = assemblyComponentDefinition.Sketches;
            // With no sketches, empty lists are returned with false, so callers still get non-null
            // outputs.
            if (sketches.Count == 0)
            {
                sketchLines = new List<SketchLine>();
                sketchCircles = new List<SketchCircle>();
                sketchArcs = new List<SketchArc>();
                sketchEllipses = new List<SketchEllipse>();
                sketchPoints = new List<SketchPoint>();
                return false;
            }
            return GetSketch(sketches, out sketchLines, out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints);
        }

        /// <summary>
        /// Method to check primitive documents..
        /// </summary>
        /// <param name="partComponentDefinition"></param>
        /// <param name="sketchArcs"></param>
        /// <param name="sketchCircles"></param>
        /// <param name="sketchLines"></param>
        /// <param name="sketchPoints"></param>
        /// <returns></returns>
        private static bool CheckPrimitiveData(PartComponentDefinition partComponentDefinition,
                                               out IEnumerable<SketchLine> sketchLines, out IEnumerable<SketchCircle> sketchCircles,
                                               out IEnumerable<SketchArc> sketchArcs, out IEnumerable<SketchEllipse> sketchEllipses,
                                               out IEnumerable<SketchPoint> sketchPoints)
        {
            PlanarSketches sketches = partComponentDefinition.Sketches;
            // Same rule as the assembly overload: no sketches gives empty lists and false,
            // otherwise GetSketch decides.
            if (sketches.Count == 0)
            {
                sketchLines = new List<SketchLine>();
                sketchCircles = new List<SketchCircle>();
                sketchArcs = new List<SketchArc>();
                sketchEllipses = new List<SketchEllipse>();
                sketchPoints = new List<SketchPoint>();
                return false;
            }
            return GetSketch(sketches, out sketchLines, out sketchCircles, out sketchArcs, out sketchEllipses, out sketchPoints);
        }
    }
}
