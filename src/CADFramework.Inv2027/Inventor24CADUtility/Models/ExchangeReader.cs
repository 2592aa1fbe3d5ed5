/*
 * Finds associatively imported data-exchange components in an Inventor part or assembly, and reads
 * exchange records stored as attribute sets on a document. The static lookup branches on document
 * type, and each branch feeds the definition's occurrences into one shared loop. That loop returns
 * the first associatively imported component whose URN ends with the given value. The instance
 * reader turns each attribute set named with an "exchange_" prefix into an ExchangeStoreItem, and
 * returns the items sorted newest first by their creation text.
 */
using Inventor24CADUtility.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor24CADUtility.Models
{
    public class ExchangeReader : IExchangeReader
    {
        /// <summary>
        /// Returns null for a null document and for any type other than part or assembly. It also
        /// returns null when no occurrence matches.
        /// </summary>
        public static Inventor.ImportedDataExchangeComponent ReadExistingExchangeInDocument(
            Inventor.Document document, string urn)
        {
            if (document == null) return null;

            switch (document.DocumentType)
            {
                case Inventor.DocumentTypeEnum.kPartDocumentObject:
                    return ProcessOccurrences(document as Inventor.PartDocument, urn);

                case Inventor.DocumentTypeEnum.kAssemblyDocumentObject:
                    return ProcessOccurrences(document as Inventor.AssemblyDocument, urn);
            }

            return null;
        }

        /// <summary>
        /// The part and assembly overloads exist because the two document types expose different
        /// component definition types. Both hand off to ProcessComponentOccurrences.
        /// </summary>
        private static Inventor.ImportedDataExchangeComponent ProcessOccurrences(
            Inventor.AssemblyDocument assemblyDocument,
            string urn)
        {
            return ProcessComponentOccurrences(assemblyDocument.ComponentDefinition.Occurrences, urn);
        }

        private static Inventor.ImportedDataExchangeComponent ProcessOccurrences(
            Inventor.PartDocument partDocument,
            string urn)
        {
            return ProcessComponentOccurrences(partDocument.ComponentDefinition.Occurrences, urn);
        }

        private static Inventor.ImportedDataExchangeComponent ProcessComponentOccurrences
            (Inventor.ComponentOccurrences occurrences, string urn)
        {
            // Occurrences are checked in collection order and the loop stops at the first match,
            // so any later match is never returned.
            foreach (Inventor.ComponentOccurrence compOcc in occurrences)
            {
                if (IsValidImportedComponent(compOcc, out Inventor.ImportedDataExchangeComponent comp) &&
                    MatchesUrn(comp, urn))
                {
                    return comp;
                }
            }

            return null;
        }

        private static bool IsValidImportedComponent(Inventor.ComponentOccurrence compOcc,
            out Inventor.ImportedDataExchangeComponent comp)
        {
            // The cast runs before the checks so that the out parameter is always assigned. It
            // yields null when the imported component is not a data-exchange component.
            comp = compOcc.ImportedComponent as Inventor.ImportedDataExchangeComponent;
            return compOcc.IsAssociativelyImported &&
                   compOcc.HasAssociativeImportedComponent &&
                   comp != null;
        }

        private static bool MatchesUrn(Inventor.ImportedDataExchangeComponent comp, string urn)
        {
            // Only the text after the last "==" is compared. For example, "a==b==c" splits into
            // "a", "b", "c" and is matched against "c". A URN with no "==" is compared whole.
            var urnList = comp.Urn.ToString().Split(new[] { "==" }, StringSplitOptions.None);
            return urnList[urnList.Length - 1] == urn;
        }

        public List<ExchangeStoreItem> ReadAssemblyExchange(Inventor.Document document)
        {
            var exchangeItems = new List<ExchangeStoreItem>();
            foreach (Inventor.AttributeSet item in document.AttributeSets)
            {
                if (item.Name.StartsWith("exchange_", StringComparison.OrdinalIgnoreCase))
                {
                    // Each matching set yields one item. Properties whose attributes are absent
                    // keep their defaults.
                    var exchangeStoreItem = new ExchangeStoreItem();
                    foreach (Inventor.Attribute attribute in item)
                    {
                        // An attribute with a null value is skipped, so it cannot overwrite the
                        // property's default.
                        if (attribute.Value == null) continue;

                        switch (attribute.Name)
                        {
                            case "CollectionID": exchangeStoreItem.CollectionID = attribute.Value.ToString(); break;
                            case "ExchangeID": exchangeStoreItem.ExchangeID = attribute.Value.ToString(); break;
                            case "FileUrn": exchangeStoreItem.FileUrn = attribute.Value.ToString(); break;
                            case "FileVersionUrn": exchangeStoreItem.FileVersionUrn = attribute.Value.ToString(); break;
                            case "ProjectUrn": exchangeStoreItem.ProjectUrn = attribute.Value.ToString(); break;
                            case "FolderUrn": exchangeStoreItem.FolderUrn = attribute.Value.ToString(); break;
                            case "IsExchangeFromRead": exchangeStoreItem.IsExchangeFromRead = GetBooleanValue(attribute); break;
                            case "ExternalGuid": exchangeStoreItem.ExternalGuid = GetGuidValue(attribute); break;
                            case "ViewID": exchangeStoreItem.ViewID = attribute.Value.ToString(); break;
                            case "ModelState": exchangeStoreItem.ModelState = attribute.Value.ToString(); break;
                            case "HubId": exchangeStoreItem.HubId = attribute.Value.ToString(); break;
                            case "HubRegion": exchangeStoreItem.HubRegion = attribute.Value.ToString(); break;
                            case "SchemaNamespace": exchangeStoreItem.SchemaNamespace = attribute.Value.ToString(); break;
                            case "ModelOrientation": exchangeStoreItem.ModelOrientation = attribute.Value.ToString(); break;
                            case "CreatedDateTime": exchangeStoreItem.CreatedDateTime = attribute.Value.ToString(); break;
                            case "ModifiedDateTime": exchangeStoreItem.ModifiedDateTime = attribute.Value.ToString(); break;
                            case "IsExchangeVisible": exchangeStoreItem.IsExchangeVisible = GetBooleanValue(attribute); break;
                            case "ExchangeImportDetails":
                                // The stored text is parsed as JSON into ExchangeImportDetails. If
                                // Newtonsoft rejects the text, the exception escapes this method
                                // and no list is returned.
                                exchangeStoreItem.ExchangeImportDetails = JsonConvert.DeserializeObject<ExchangeImportDetails>(attribute.Value.ToString());
                                break;
                            // Unrecognised attribute names are ignored. Here continue has the same
                            // effect as break.
                            default:
                                continue;
                        }
                    }
                    exchangeItems.Add(exchangeStoreItem);
                }
            }
            // CreatedDateTime is a string, so the order is by text comparison rather than by
            // parsed time. Items with no creation value sort last.
            return exchangeItems.OrderByDescending(exchangeStoreItem => exchangeStoreItem.CreatedDateTime).ToList();
        }

        private static bool GetBooleanValue(Inventor.Attribute attribute)
        {
            // A failed parse, including on a null value, leaves the flag false. Parsing ignores
            // case, so "True" and "false" are both accepted.
            bool.TryParse(attribute?.Value?.ToString(), out bool flag);
            return flag;
        }

        private static Guid GetGuidValue(Inventor.Attribute attribute)
        {
            // A failed or null parse returns Guid.Empty.
            Guid.TryParse(attribute?.Value?.ToString(), out Guid guid);
            return guid;
        }
    }
}
