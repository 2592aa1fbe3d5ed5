// Stands in for Inventor's ATFX translator add-in {17BEFC07-D397-4CB2-B349-02A6DDA25623} (part of the Inventor
// stand-in). SaveCopyAs writes, to the data medium's file (the add-in names it "<document>.atfxz"), a JSON
// export of the document instead of Autodesk's ATF archive:
//   { "format": "atfx-standin", "source": "<FullFileName>", "options": { <the options passed> },
//     "document": { <the document as in DocumentFile.cs, every placed document inline> } }
// Invisible occurrences and sketches are left out unless ExportInvisibleInstance / ExportInvisibleSketch are
// true; suppressed occurrences always are. Beside it, "<file>.log.xml" lists each placed document whose file
// is missing as //m_exception/m_fileName/strData, the log the add-in reads for missing components.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Inventor.StandIn
{
    public class AtfxTranslatorAddIn : TranslatorAddIn
    {
        public const string Id = "{17BEFC07-D397-4CB2-B349-02A6DDA25623}";

        public string ClientId => Id;
        public string DisplayName => "Translator: ATFX";

        public void SaveCopyAs(object SourceObject, TranslationContext Context, NameValueMap Options, DataMedium TargetData)
        {
            if (!(SourceObject is InventorDocument document))
            {
                throw ComError.InvalidArgument("The ATFX translator exports part and assembly documents.");
            }
            string target = TargetData?.FileName;
            if (string.IsNullOrEmpty(target))
            {
                throw ComError.InvalidArgument("No target file name.");
            }
            var options = Options as NameValueMapObject ?? new NameValueMapObject();
            var filter = new DocumentFile.ExportFilter
            {
                InvisibleInstances = options.Get("ExportInvisibleInstance") as bool? ?? false,
                InvisibleSketches = options.Get("ExportInvisibleSketch") as bool? ?? false
            };
            string baseDir = string.IsNullOrEmpty(document.FullFileName) ? Path.GetDirectoryName(Path.GetFullPath(target)) : Path.GetDirectoryName(document.FullFileName);
            var export = new JObject
            {
                ["format"] = "atfx-standin",
                ["source"] = document.FullFileName,
                ["options"] = new JObject(options.Entries.Select(entry => new JProperty(entry.Key, DocumentFile.Token(entry.Value)))),
                ["document"] = DocumentFile.Write(document, baseDir, filter)
            };
            File.WriteAllText(target, export.ToString(Formatting.Indented));

            var missing = new[] { document }.Concat(document.Dependents())
                .SelectMany(owner => owner.Definition.OccurrenceList.Items)
                .Where(occurrence => occurrence.Referenced == null && occurrence.ReferencePath != null)
                .Select(occurrence => occurrence.ReferencePath)
                .Distinct();
            new XDocument(new XElement("log", missing.Select(path =>
                new XElement("m_exception", new XElement("m_fileName", new XElement("strData", path)))))).Save(target + ".log.xml");
        }
    }

    /// <summary>An add-in a host program loaded into the stand-in (InventorApplication.LoadAddIn).</summary>
    public class LoadedAddIn : ApplicationAddIn
    {
        internal LoadedAddIn(string clientId, ApplicationAddInServer server)
        {
            ClientId = clientId;
            Server = server;
        }

        public string ClientId { get; }
        public ApplicationAddInServer Server { get; }
    }

    public class ApplicationAddInsObject : ItemList<ApplicationAddIn>, ApplicationAddIns
    {
        public ApplicationAddIn this[object Index] => Find(Index);

        public ApplicationAddIn get_ItemById(string ClientId)
        {
            string id = Normalize(ClientId);
            return Items.FirstOrDefault(addIn => Normalize((addIn as AtfxTranslatorAddIn)?.ClientId ?? (addIn as LoadedAddIn)?.ClientId) == id)
                ?? throw ComError.InvalidArgument($"No add-in with id {ClientId}.");
        }

        private static string Normalize(string id) => id?.Trim('{', '}').ToUpperInvariant();
    }
}
