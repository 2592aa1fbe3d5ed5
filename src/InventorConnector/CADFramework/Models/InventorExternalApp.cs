/*
 * Converts a part or assembly into an .atfxz file with Inventor's ATFX translator, then runs the
 * bundled InvConvertor.exe on that file and waits for it. The call order is export, then read the
 * missing-file list from the translator's XML log, then start the converter with quoted arguments.
 * Success is reported through the converter's exit code.
 */
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using Inventor;
using File = System.IO.File;
using Path = System.IO.Path;

namespace InventorConnector.CADFramework.Models
{
    public static class InventorExternalApp
    {
        /// <summary>
        /// Fills the translator option map: invisible content, PMI and work features are excluded,
        /// and only active views are exported. The listed ids are passed as the ExportExtensionData
        /// option.
        /// </summary>
        private static void SetATFXZOptions(NameValueMap options, bool isUpdate)
        {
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

            var guids = new System.Collections.ArrayList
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
            options.Add("ExportExtensionData", guids);
        }

        /// <summary>
        /// Throws for a null document, for documents other than part or assembly, and when the
        /// translator add-in is not found.
        /// </summary>
        public static string ExportToATFXZ(Inventor.Application inventorApp, Inventor.Document doc, bool isUpdate)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc), "The document cannot be null.");
            }

            if (!(doc is Inventor.PartDocument || doc is Inventor.AssemblyDocument))
            {
                throw new InvalidOperationException("Only part or assembly documents can be exported to ATFXZ.");
            }

            // get_ItemById looks up the add-in by its class id. The result is cast to
            // TranslatorAddIn so that SaveCopyAs can be called on it.
            var translator = (Inventor.TranslatorAddIn)inventorApp.ApplicationAddIns
                .get_ItemById("{17BEFC07-D397-4CB2-B349-02A6DDA25623}"); // ATFX translator (handles .atfxz)

            if (translator == null)
            {
                throw new InvalidOperationException("ATFXZ translator is not available.");
            }

            var context = inventorApp.TransientObjects.CreateTranslationContext();
            var options = inventorApp.TransientObjects.CreateNameValueMap();
            context.Type = Inventor.IOMechanismEnum.kFileBrowseIOMechanism;
            SetATFXZOptions(options, isUpdate);

            // The output sits next to the source with the extension appended. For example,
            // Bracket.ipt becomes Bracket.ipt.atfxz.
            string fullFileName = doc.FullFileName + ".atfxz";
            Inventor.DataMedium medium = inventorApp.TransientObjects.CreateDataMedium();
            medium.FileName = fullFileName;

            try
            {
                // ATFXZ translator *saves* via AddIn.SaveCopyAs
                translator.SaveCopyAs(doc, context, options, medium);
                return fullFileName;
            }
            catch (System.Exception ex)
            {
                // Translator failures are rethrown as InvalidOperationException, with the original
                // exception kept as the inner exception.
                throw new InvalidOperationException("Failed to convert the document to ATFXZ format.", ex);
            }
        }
        /// <summary>
        /// arguments must hold at least eight entries, indexes 0 to 7. Entry 3 is compared exactly
        /// to "update".
        /// </summary>
        public static bool InvokeInvConverter(Inventor.Application InventorApp, Inventor.Document doc, string[] arguments, out List<string> missingComponents)
        {
            try
            {

                bool isModelOrAllView = false;
                if (arguments[3] == "update")
                {
                    isModelOrAllView = true;
                }
                string atfxzFilePath = ExportToATFXZ(InventorApp, doc, isModelOrAllView);
                // The log is read right after the export. missingComponents is filled before the
                // converter's existence is checked.
                missingComponents = QueryMissingComponentsFromLog(atfxzFilePath);

                string assemblyExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string location = Path.GetDirectoryName(assemblyExePath);
                // The converter is expected in an InvConvertor folder beside this add-in's own
                // assembly. A missing file throws FileNotFoundException.
                string dllPath = Path.Combine(location, "InvConvertor", "InvConvertor.exe");

                if (!File.Exists(dllPath))
                {
                    throw new FileNotFoundException($"The file {dllPath} could not be found.");
                }

                Process ps = new Process();
                ps.StartInfo.FileName = dllPath;

                // The exported file path is inserted as the second argument, between entry 0 and
                // entry 1. The converter receives nine quoted arguments in total.
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[0]);       // Exchange URN
                ps.StartInfo.Arguments += " " + QuoteArgument(atfxzFilePath);      // Inventor File Path or ATFXZ File Path
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[1]);       // Domain
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[2]);       // Hub ID
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[3]);       // Model or All View(s)
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[4]);       // Active View(s)
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[5]);       // Template Data
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[6]);       // Suggested Destination File Name
                ps.StartInfo.Arguments += " " + QuoteArgument(arguments[7]);       // Schema Namespace

                ps.StartInfo.WindowStyle = ProcessWindowStyle.Hidden; //don't show the dos box of console

                ps.Start();
                // The call blocks until the converter exits. The window is hidden, so no console
                // appears.
                ps.WaitForExit();
                // Only exit code 0 counts as success. Any other code returns false, without an
                // exception.
                return ps.ExitCode == 0;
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
            // A null value becomes an empty quoted argument, "".
            if (value == null)
            {
                return "\"\"";
            }
            // Follows the usual Windows command-line quoting rules. Backslashes are counted and
            // written only once the next character shows whether they need escaping.
            System.Text.StringBuilder builder = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled, and one more is added to escape the
                // quote itself. For example, a\"b becomes "a\\\"b".
                if (c == '"')
                {
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Backslashes that are not followed by a quote are copied unchanged.
                    builder.Append('\\', backslashes);
                }
                builder.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they do not escape the closing quote. For
            // example, C:\dir\ becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Reads the translator log written next to the export, at the atfxz path plus ".log.xml".
        /// A missing log or any read or parse error gives an empty list.
        /// </summary>
        public static List<string> QueryMissingComponentsFromLog(string atfxzFilePath)
        {
            string logPath = atfxzFilePath + ".log.xml";
            if (!File.Exists(logPath))
                return new List<string>();

            var missingComponents = new List<string>();

            try
            {
                var xml = new System.Xml.XmlDocument();
                xml.Load(logPath);

                // XPath to find all missing file names. This targets the file name within exception details.
                var nodeList = xml.SelectNodes("//m_exception/m_fileName/strData");
                // Blank entries are skipped. The others are trimmed and kept in document order,
                // and duplicates are not removed.
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    if (!string.IsNullOrWhiteSpace(node.InnerText))
                    {
                        // Trim any leading/trailing whitespace and add to the list.
                        missingComponents.Add(node.InnerText.Trim());
                    }
                }

                return missingComponents;
            }
            catch (System.Exception)
            {
                // Handle exceptions, such as file not found, XML parsing errors, etc.
                return new List<string>();
            }
        }

    }
}
