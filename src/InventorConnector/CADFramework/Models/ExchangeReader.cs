/*
 * Reads exchange data back out of an Inventor document in two ways. One path scans the document's
 * component occurrences for an associatively imported data-exchange component whose URN ends with
 * a given id. The other path collects every attribute set whose name starts with "exchange_" and
 * turns each into an ExchangeStoreItem. The item list is then sorted by creation text. None of the
 * methods keep state between calls.
 */
using Newtonsoft.Json;
using Inventor;
using ComponentOccurrence = Inventor.ComponentOccurrence;
using InventorConnector.CADFramework.Interfaces;
using Attribute = Inventor.Attribute;

namespace InventorConnector.CADFramework.Models
{
    public class ExchangeReader : IExchangeReader
    {
        /// <summary>
        /// Returns null for a null document, for any type other than part or assembly, or when no
        /// occurrence matches.
        /// </summary>
        public static ImportedDataExchangeComponent ReadExistingExchangeInDocument(Document document, string urn)
        {
            if (document == null)
            {
                return null;
            }

            switch (document.DocumentType)
            {
                case DocumentTypeEnum.kPartDocumentObject:
                    return ProcessOccurrences(document as PartDocument, urn);

                case DocumentTypeEnum.kAssemblyDocumentObject:
                    return ProcessOccurrences(document as AssemblyDocument, urn);

                default:
                    return null;
            }
        }

        private static ImportedDataExchangeComponent ProcessOccurrences(AssemblyDocument assemblyDocument, string urn)
        {
            return ProcessComponentOccurrences(assemblyDocument?.ComponentDefinition?.Occurrences, urn);
        }

        private static ImportedDataExchangeComponent ProcessOccurrences(PartDocument partDocument, string urn)
        {
            return ProcessComponentOccurrences(partDocument?.ComponentDefinition?.Occurrences, urn);
        }

        /// <summary>
        /// Returns the first occurrence that passes both checks, in the order the collection
        /// enumerates. Later matches are ignored.
        /// </summary>
        private static ImportedDataExchangeComponent ProcessComponentOccurrences(ComponentOccurrences occurrences, string urn)
        {
            if (occurrences == null)
            {
                return null;
            }

            foreach (ComponentOccurrence compOcc in occurrences)
            {
                if (IsValidImportedComponent(compOcc, out var comp) &&
                    MatchesUrn(comp, urn))
                {
                    return comp;
                }
            }

            return null;
        }

        private static bool IsValidImportedComponent(ComponentOccurrence compOcc, out ImportedDataExchangeComponent comp)
        {
            comp = compOcc.ImportedComponent as ImportedDataExchangeComponent;
            // All three conditions must hold. The cast result is assigned before the check, so
            // comp can be non-null even when the method returns false.
            return compOcc.IsAssociativelyImported &&
                   compOcc.HasAssociativeImportedComponent &&
                   comp != null;
        }

        private static bool MatchesUrn(ImportedDataExchangeComponent comp, string urn)
        {
            var compUrn = comp?.Urn?.ToString();
            if (compUrn == null) return false;

            // Only the text after the last "==" is compared. For example, "abc==xyz" splits into
            // "abc" and "xyz", so it matches urn "xyz". A URN without "==" is compared whole.
            var parts = compUrn.Split(new[] { "==" }, StringSplitOptions.None);
            return parts[^1] == urn;
        }

        /// <summary>
        /// A null document gives an empty list. Each matching attribute set yields one item, even
        /// if none of its attributes are recognized.
        /// </summary>
        public List<ExchangeStoreItem> ReadAssemblyExchange(Document document)
        {
            var exchangeDetails = new List<ExchangeStoreItem>();
            
            if (document == null)
                return exchangeDetails;

            foreach (AttributeSet attributeSet in document.AttributeSets)
            {
                // The name prefix check ignores case, so "Exchange_1" and "EXCHANGE_1" both
                // qualify.
                if (!attributeSet.Name.StartsWith("exchange_", StringComparison.OrdinalIgnoreCase))
                    continue;

                var item = new ExchangeStoreItem();
                
                foreach (Attribute attribute in attributeSet)
                {
                    // Attributes with a null value are skipped, so the item keeps that property's
                    // default. For IsExchangeVisible, that default is true.
                    if (attribute.Value == null) continue;

                    switch (attribute.Name)
                    {
                        case "CollectionID":
                            item.CollectionID = attribute.Value.ToString();
                            break;
                        case "ExchangeID":
                            item.ExchangeID = attribute.Value.ToString();
                            break;
                        case "FileUrn":
                            item.FileUrn = attribute.Value.ToString();
                            break;
                        case "FileVersionUrn":
                            item.FileVersionUrn = attribute.Value.ToString();
                            break;
                        case "ProjectUrn":
                            item.ProjectUrn = attribute.Value.ToString(); ;
                            break;
                        case "FolderUrn":
                            item.FolderUrn = attribute.Value.ToString();
                            break;
                        case "IsExchangeFromRead":
                            // An unparseable value becomes false. A present but unreadable
                            // IsExchangeVisible therefore turns the default true into false.
                            item.IsExchangeFromRead = GetBooleanValue(attribute);
                            break;
                        case "ExternalGuid":
                            item.ExternalGuid = GetGuidValue(attribute);
                            break;
                        case "ViewID":
                            item.ViewID = attribute.Value.ToString();
                            break;
                        case "ModelState":
                            item.ModelState = attribute.Value.ToString();
                            break;
                        case "HubId":
                            item.HubId = attribute.Value.ToString();
                            break;
                        case "HubRegion":
                            item.HubRegion = attribute.Value.ToString();
                            break;
                        case "SchemaNamespace":
                            item.SchemaNamespace = attribute.Value.ToString();
                            break;
                        case "ModelOrientation":
                            item.ModelOrientation = attribute.Value.ToString();
                            break;
                        case "CreatedDateTime":
                            item.CreatedDateTime = attribute.Value.ToString();
                            break;
                        case "ModifiedDateTime":
                            item.ModifiedDateTime = attribute.Value.ToString();
                            break;
                        case "IsExchangeVisible":
                            item.IsExchangeVisible = GetBooleanValue(attribute);
                            break;
                        case "ExchangeImportDetails":
                            // The attribute text is parsed as JSON into ExchangeImportDetails.
                            // Invalid JSON throws out of this method.
                            item.ExchangeImportDetails = JsonConvert.DeserializeObject<ExchangeImportDetails>(attribute.Value.ToString());
                            break;
                    }
                }

                exchangeDetails.Add(item);
            }
            
            // CreatedDateTime is compared as a string, largest first. Items with a null value
            // compare lowest, so they end up last.
            return exchangeDetails.OrderByDescending(exchangeStoreItem => exchangeStoreItem.CreatedDateTime).ToList();
        }

        private static bool GetBooleanValue(Attribute attribute)
        {
            bool.TryParse(attribute?.Value?.ToString(), out bool value);
            return value;
        }

        /// <summary>
        /// Unparseable text yields Guid.Empty.
        /// </summary>
        private static Guid GetGuidValue(Attribute attribute)
        {
            Guid.TryParse(attribute?.Value?.ToString(), out Guid value);
            return value;
        }
    }
}
