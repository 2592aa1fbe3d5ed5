/*
 * Walks an Inventor part or assembly and collects Category, Part Number and Description for the
 * document and for each visible component. The results go into the InventorProperties list and
 * into the delimited string IProperties. GetProperty resets both and calls ExtractProperties,
 * which records the root document and, for an assembly, recurses through occurrences via
 * TraverseAssembly and IterateComponents. Records are joined by ^ and fields by a backtick, and
 * child records carry the occurrence name and the InternalName of the parent document.
 * SanitizeString backslash-escapes the text fields before they are stored, and a failing
 * occurrence is logged and skipped rather than ending the walk.
 */
using Inventor;
using InventorConnector.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InventorConnector.CADFramework.UserData
{
    public class GetProperties
    {
        public string IProperties { get; set; }
        public List<Tuple<string, DocumentTypeEnum, string, string, string>> InvPropData { get; set; }
        public List<InventorProperty> InventorProperties { get; set; }

        /// <summary>
        /// Both outputs are reset first, so a call reflects only the given document. A document
        /// that is neither an assembly nor a part yields an empty string.
        /// </summary>
        public string GetProperty(Document document)
        {
            InventorProperties = new List<InventorProperty>();
            IProperties = string.Empty;
            ExtractProperties(document);
            return IProperties;
        }

        public void ExtractProperties(Document document)
        {
            if (document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                ExtractAssemblyProperties(document as AssemblyDocument);
            }
            else if (document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                ExtractPartProperties(document as PartDocument);
            }
        }

        public virtual void ExtractAssemblyProperties(AssemblyDocument assemblyDocument)
        {
            var properties = GetDocumentProperties(assemblyDocument);
            InventorProperty inventorProperty = CreateInventorProperty(assemblyDocument, properties);
            // Escaping happens after the record is built and before it is stored, so the list and
            // IProperties hold the same escaped text.
            inventorProperty.Category = SanitizeString(inventorProperty.Category);
            inventorProperty.PartNumber = SanitizeString(inventorProperty.PartNumber);
            inventorProperty.Description = SanitizeString(inventorProperty.Description);
            InventorProperties.Add(inventorProperty);

            // The root record is Category`Description`PartNumber``Guid. The fourth field, which
            // holds the occurrence name in child records, is empty, and the fifth holds this
            // document's own InternalName in place of a parent id. For example, category Bolts,
            // description M6 and part number P-1 give Bolts`M6`P-1`` followed by the internal
            // name.
            IProperties += inventorProperty.Category + "`" + inventorProperty.Description + "`" + inventorProperty.PartNumber + "`" + "`" + inventorProperty.Guid;
            // Top-level occurrences take the root's InternalName as their parent id.
            TraverseAssembly(assemblyDocument.ComponentDefinition.Occurrences, inventorProperty.Guid, InventorProperties);
        }

        public virtual void ExtractPartProperties(PartDocument partDocument)
        {
            var properties = GetDocumentProperties(partDocument);
            InventorProperty inventorProperty = CreateInventorProperty(partDocument, properties);
            inventorProperty.Category = SanitizeString(inventorProperty.Category);
            inventorProperty.PartNumber = SanitizeString(inventorProperty.PartNumber);
            inventorProperty.Description = SanitizeString(inventorProperty.Description);
            InventorProperties.Add(inventorProperty);

            // Same root record as for an assembly; a part has no occurrences, so nothing follows
            // it.
            IProperties += inventorProperty.Category + "`" + inventorProperty.Description + "`" + inventorProperty.PartNumber + "`" + "`" + inventorProperty.Guid;
        }

        /// <summary>
        /// Puts a backslash before each backslash, single quote, double quote, slash, carriage
        /// return, line feed, tab, form feed and backspace. Backslash comes first in the list, so
        /// backslashes added for later characters are not escaped again. For example, it's becomes
        /// it\'s and C:\x becomes C:\\x. Null returns null, and empty text passes through
        /// unchanged.
        /// </summary>
        public virtual string SanitizeString(string input)
        {
            if (input == null)
            {
                return null;
            }

            string[] specialCharacters = new[] { @"\", @"'", @"""", "/", "\r", "\n", "\t", "\f", "\b" };

            try
            {
                // The filter is evaluated lazily against the captured input, so each check sees
                // the text as already escaped by earlier steps.
                foreach (var specialCharacter in specialCharacters.Where(s => input.Contains(s)))
                {
                    input = input.Replace(specialCharacter, @"\" + specialCharacter);
                }
            }
            catch
            {
                throw;
            }

            return input;
        }

        /// <summary>
        /// Guid is the document's InternalName and OccName its DisplayName; the assembly and part
        /// overloads fill the same fields.
        /// </summary>
        public InventorProperty CreateInventorProperty(AssemblyDocument document, DocumentProperties properties)
        {
            return new InventorProperty
            {
                Guid = document.InternalName,
                OccName = document.DisplayName,
                Category = properties.Category,
                PartNumber = properties.PartNumber,
                Description = properties.Description,
                TypeEnum = document.DocumentType,
            };
        }

        public InventorProperty CreateInventorProperty(PartDocument document, DocumentProperties properties)
        {
            return new InventorProperty
            {
                Guid = document.InternalName,
                OccName = document.DisplayName,
                Category = properties.Category,
                PartNumber = properties.PartNumber,
                Description = properties.Description,
                TypeEnum = document.DocumentType,
            };
        }

        /// <summary>
        /// Both overloads visit occurrences in collection order and give each the same parent id.
        /// Records reach InventorProperties and IProperties through IterateComponents.
        /// </summary>
        public virtual void TraverseAssembly(ComponentOccurrences Occurrences, string parent_GUID, List<InventorProperty> inventorProperties)
        {
            foreach (ComponentOccurrence componentOccurrence in Occurrences)
            {
                IterateComponents(componentOccurrence, parent_GUID);
            }
        }

        public virtual void TraverseAssembly(ComponentOccurrencesEnumerator Occurrences, string parent_GUID)
        {
            foreach (ComponentOccurrence componentOccurrence in Occurrences)
            {
                IterateComponents(componentOccurrence, parent_GUID);
            }
        }

        /// <summary>
        /// Handles one occurrence and, for a subassembly, everything below it. Unresolved
        /// references are skipped before any descriptor is read. Invisible occurrences are skipped
        /// along with their whole subtree. A part adds one record, and a subassembly adds its
        /// record and then recurses with its own InternalName as parent id.
        /// </summary>
        public virtual void IterateComponents(ComponentOccurrence componentOccurrence, string parent_GUID)
        {
            // Per-component error isolation: an error on one occurrence is logged
            // and skipped so the walk of its siblings and parents goes on.
            string occName = OccurrenceComHelper.SafeDisplayName(componentOccurrence);
            try
            {
                // Gate on the non-throwing query first, so a broken reference never
                // reaches .ReferencedDocumentDescriptor further down this walk.
                string unresolvedError;
                if (OccurrenceComHelper.IsUnresolvedReference(componentOccurrence, out unresolvedError))
                {
                    // A non-null error means the reference state itself could not be read, and it
                    // is logged as an error. Null means the reference is known to be broken, and
                    // it is logged as a warning. Either way nothing is recorded for this
                    // occurrence or below it.
                    if (unresolvedError != null)
                    {
                        StandardAddInServer.Logger?.Error($"IterateComponents: could not read reference descriptor of '{occName}' ({unresolvedError}). Skipping.", "IterateComponents");
                    }
                    else
                    {
                        StandardAddInServer.Logger?.Warning($"IterateComponents: skipping unresolved occurrence '{occName}' (broken file reference).", "IterateComponents");
                    }
                    return;
                }

                // Only the definition type and the Visible flag choose the branch; any other
                // document type falls through both and adds nothing.
                if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject && componentOccurrence.Visible)
                {
                    if (componentOccurrence.ReferencedDocumentDescriptor != null)
                    {
                        // A descriptor whose referenced document is not a PartDocument is skipped
                        // without a log entry.
                        var partDocument = componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument as PartDocument;

                        if (partDocument != null)
                        {
                            var properties = GetDocumentProperties(partDocument);
                            InventorProperty inventorProperty = new InventorProperty
                            {
                                Guid = partDocument.InternalName,
                                OccName = componentOccurrence._DisplayName,
                                Category = SanitizeString(properties.Category),
                                PartNumber = SanitizeString(properties.PartNumber),
                                Description = SanitizeString(properties.Description),
                                TypeEnum = partDocument.DocumentType
                            };
                            InventorProperties.Add(inventorProperty);
                            // A child record is
                            // ^Category`Description`PartNumber`OccName`parent_GUID. OccName comes
                            // from _DisplayName, unlike the log name, which comes from
                            // SafeDisplayName. Two occurrences of one part give two records with
                            // the same Guid but different OccName.
                            IProperties += "^" + inventorProperty.Category + "`" + inventorProperty.Description + "`" + inventorProperty.PartNumber + "`" + inventorProperty.OccName + "`" + parent_GUID;
                        }
                    }
                }
                else if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject && componentOccurrence.Visible)
                {
                    if (componentOccurrence.ReferencedDocumentDescriptor != null)
                    {
                        var assemblyDocument = componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument as AssemblyDocument;

                        if (assemblyDocument != null)
                        {
                            var properties = GetDocumentProperties(assemblyDocument);
                            InventorProperty inventorProperty = new InventorProperty
                            {
                                Guid = assemblyDocument.InternalName,
                                OccName = componentOccurrence._DisplayName,
                                Category = SanitizeString(properties.Category),
                                PartNumber = SanitizeString(properties.PartNumber),
                                Description = SanitizeString(properties.Description),
                                TypeEnum = assemblyDocument.DocumentType
                            };
                            InventorProperties.Add(inventorProperty);
                            // The subassembly's record is added before its children, so in
                            // IProperties it always comes before its components.
                            IProperties += "^" + inventorProperty.Category + "`" + inventorProperty.Description + "`" + inventorProperty.PartNumber + "`" + inventorProperty.OccName + "`" + parent_GUID;

                            ComponentOccurrencesEnumerator subOccurrences;
                            int subCount;
                            string subOccurrencesError;
                            // If the read fails, a warning is logged and the subassembly's own
                            // record stays. An empty subassembly simply adds no children.
                            if (OccurrenceComHelper.TryGetSubOccurrences(componentOccurrence, out subOccurrences, out subCount, out subOccurrencesError))
                            {
                                if (subCount > 0)
                                {
                                    // Children use the subassembly document's InternalName as
                                    // parent id, so every occurrence of the same subassembly gives
                                    // its children the same parent id.
                                    TraverseAssembly(subOccurrences, inventorProperty.Guid);
                                }
                            }
                            else
                            {
                                StandardAddInServer.Logger?.Warning($"IterateComponents: could not read SubOccurrences of '{occName}' ({subOccurrencesError}). Skipping subtree.", "IterateComponents");
                            }
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException coe)
            {
                // The HRESULT is logged in hex. In both catch blocks the rest of this occurrence
                // and its subtree are dropped, while records already added for it stay.
                StandardAddInServer.Logger?.Error($"IterateComponents: COM error processing occurrence '{occName}' (HRESULT 0x{coe.HResult:X8}): {coe.Message}. Skipping.", "IterateComponents");
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error($"IterateComponents: error processing occurrence '{occName}': {ex.Message}. Skipping.", "IterateComponents");
            }
        }

        /// <summary>
        /// Reads Category from the document summary set, and Part Number and Description from the
        /// design tracking set. A value that is missing or fails to read becomes null.
        /// </summary>
        public virtual DocumentProperties GetDocumentProperties(PartDocument document)
        {
            DocumentProperties properties = new DocumentProperties();

            // Inventor Document Summary Information category
            PropertySet documentSummaryInformation = document.PropertySets["Inventor Document Summary Information"];
            properties.Category = GetPropertyValue(documentSummaryInformation, "Category");

            // Design Tracking Properties category
            PropertySet designTrackingProperties = document.PropertySets["Design Tracking Properties"];
            properties.PartNumber = GetPropertyValue(designTrackingProperties, "Part Number");
            properties.Description = GetPropertyValue(designTrackingProperties, "Description");

            // Return the extracted properties
            return properties;
        }

        /// <summary>
        /// Same lookups as the part overload, for an assembly document.
        /// </summary>
        public virtual DocumentProperties GetDocumentProperties(AssemblyDocument document)
        {
            DocumentProperties properties = new DocumentProperties();

            // Inventor Document Summary Information category
            PropertySet documentSummaryInformation = document.PropertySets["Inventor Document Summary Information"];
            properties.Category = GetPropertyValue(documentSummaryInformation, "Category");

            // Design Tracking Properties category
            PropertySet designTrackingProperties = document.PropertySets["Design Tracking Properties"];
            properties.PartNumber = GetPropertyValue(designTrackingProperties, "Part Number");
            properties.Description = GetPropertyValue(designTrackingProperties, "Description");

            // Return the extracted properties
            return properties;
        }

        /// <summary>
        /// Returns the value's ToString. It returns null when the set is null, when the property or
        /// its value is null, or when the lookup throws; the exception is swallowed so one
        /// unreadable property does not stop the walk.
        /// </summary>
        public virtual string GetPropertyValue(PropertySet propertySet, string propertyName)
        {
            if (propertySet != null)
            {
                try
                {
                    var property = propertySet[propertyName];
                    if (property != null && property.Value != null)
                    {
                        return property.Value.ToString();
                    }
                }
                catch (Exception)
                {
                }
            }
            return null; // Return null if the property is not found or has no value
        }
    }

    /// <summary>
    /// One collected record. Guid holds the document's InternalName, OccName the root DisplayName
    /// or the occurrence name, and the three text fields are stored already escaped.
    /// </summary>
    public class InventorProperty
    {
        public string Guid { get; set; }
        public string OccName { get; set; }
        public DocumentTypeEnum TypeEnum { get; set; }
        public string Category { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Raw, unescaped values as read by GetDocumentProperties; any of them may be null.
    /// </summary>
    public class DocumentProperties
    {
        public string Category { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
    }
}
