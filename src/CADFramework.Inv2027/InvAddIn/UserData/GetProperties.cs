/*
 * Collects the Category, Part Number and Description properties of a part or assembly and, for an
 * assembly, of each visible part and subassembly beneath it, into one delimited string plus a
 * parallel list of records. GetProperty resets the shared IProperties string and
 * InventorProperties list, then ExtractProperties picks the part or assembly path by document
 * type. The assembly path walks occurrences depth-first through TraverseAssembly and
 * IterateComponents, so a subassembly's record always comes before its children's. Records are
 * joined with "^" and fields with "`", and each child record ends with its parent's InternalName
 * so the tree can be rebuilt from the string alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace InvAddIn.UserData
{
    public class GetProperties
    {
        /// <summary>
        /// Output string shared by every extraction method; only GetProperty clears it, so calling
        /// the Extract or Traverse methods directly appends to whatever text is already there.
        /// </summary>
        public string IProperties { get; set; }

        public List<Tuple<string, Inventor.DocumentTypeEnum, string, string, string>> InvPropData { get; set; }

        /// <summary>
        /// Holds one record per segment of IProperties, in the same order. It is null until
        /// GetProperty runs, so Add in the extraction methods needs GetProperty to have been called
        /// first.
        /// </summary>
        public List<InventorProperty> InventorProperties { get; set; }


        #region PROPERTY DEFINITION

        /// <summary>
        /// Returns an empty string for any document that is neither a part nor an assembly, because
        /// ExtractProperties then adds nothing.
        /// </summary>
        public string GetProperty(Inventor.Document document)
        {
            InventorProperties = new List<InventorProperty>();
            IProperties = string.Empty;

            ExtractProperties(document);
            return IProperties;
        }

        /// <summary>
        /// Any other document type falls through both branches and leaves IProperties and
        /// InventorProperties unchanged.
        /// </summary>
        public void ExtractProperties(Inventor.Document document)
        {
            if (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                ExtractAssemblyProperties(document as Inventor.AssemblyDocument);
            }
            else if (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
            {
                ExtractPartProperties(document as Inventor.PartDocument);
            }
        }

        public virtual void ExtractAssemblyProperties(Inventor.AssemblyDocument assemblyDocument)
        {
            DocumentProperties properties = GetDocumentProperties(assemblyDocument);

            InventorProperty inventorProperty = CreateInventorProperty(assemblyDocument, properties);

            // CreateInventorProperty copies the raw values, so escaping has to happen here before
            // the record is stored and written to the string.
            inventorProperty.Category = SanitizeString(inventorProperty.Category);
            inventorProperty.PartNumber = SanitizeString(inventorProperty.PartNumber);
            inventorProperty.Description = SanitizeString(inventorProperty.Description);

            InventorProperties.Add(inventorProperty);

            // The root record has an empty OccName slot and ends with the document's own
            // InternalName instead of a parent id. For example, Category "Bolt", Description "M6",
            // PartNumber "B-1" and InternalName G give "Bolt`M6`B-1``G".
            IProperties += inventorProperty.Category + "`" + inventorProperty.Description + "`" +
                           inventorProperty.PartNumber + "`" + "`" + inventorProperty.Guid;


            // Passes the root's InternalName as the parent id, so each direct child record ends
            // with it.
            TraverseAssembly(assemblyDocument.ComponentDefinition.Occurrences, inventorProperty.Guid, InventorProperties);
        }

        public virtual void ExtractPartProperties(Inventor.PartDocument partDocument)
        {
            DocumentProperties properties = GetDocumentProperties(partDocument);

            InventorProperty inventorProperty = CreateInventorProperty(partDocument, properties);

            inventorProperty.Category = SanitizeString(inventorProperty.Category);
            inventorProperty.PartNumber = SanitizeString(inventorProperty.PartNumber);
            inventorProperty.Description = SanitizeString(inventorProperty.Description);

            InventorProperties.Add(inventorProperty);

            // Uses the same layout as the root assembly record, but a part has no occurrences, so
            // the string holds only this one record.
            IProperties += inventorProperty.Category + "`" + inventorProperty.Description + "`" +
                           inventorProperty.PartNumber + "`" + "`" + inventorProperty.Guid;
        }

        /// <summary>
        /// Puts a backslash in front of each backslash, quote, slash and control character; null or
        /// empty input comes back unchanged. The backslash is first in the array, so backslashes
        /// already in the text are doubled before the other escapes add new ones, and those new
        /// ones are never doubled again. For example, a"b\c becomes a"b\\c and then a\"b\\c.
        /// </summary>
        public virtual string SanitizeString(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            string[] specialSymbols = { @"\", @"'", "\"", @"/", "\r", "\n", "\t", "\f", "\b" };
            try
            {
                // ToList runs the lazy Where once, against the unmodified input, so the set of
                // symbols to escape is fixed before any Replace changes the captured variable.
                var containedSymbols = specialSymbols.Where(s => input.Contains(s));
                containedSymbols.ToList().ForEach(symbol =>
                {
                    input = input.Replace(symbol, @"\" + symbol);
                });
            }
            catch
            {
                throw;
            }
            return input;
        }

        /// <summary>
        /// Copies raw, unescaped values; Guid comes from InternalName and OccName from the
        /// document's DisplayName rather than from an occurrence name.
        /// </summary>
        public InventorProperty CreateInventorProperty(Inventor.AssemblyDocument document, DocumentProperties properties)
        {
            return new InventorProperty()
            {
                Guid = document.InternalName,
                OccName = document.DisplayName,
                Category = properties.Category,
                PartNumber = properties.PartNumber,
                Description = properties.Description,
                TypeEnum = document.DocumentType
            };

        }

        public InventorProperty CreateInventorProperty(Inventor.PartDocument document, DocumentProperties properties)
        {
            return new InventorProperty()
            {
                Guid = document.InternalName,
                OccName = document.DisplayName,
                Category = properties.Category,
                PartNumber = properties.PartNumber,
                Description = properties.Description,
                TypeEnum = document.DocumentType
            };
        }




        /// <summary>
        /// Entry point for the root assembly's direct occurrences; deeper levels go through the
        /// enumerator overload below.
        /// </summary>
        public virtual void TraverseAssembly(Inventor.ComponentOccurrences Occurrences, string parent_GUID, List<InventorProperty> inventorProperties)
        {
            foreach (Inventor.ComponentOccurrence componentOccurrence in Occurrences)
            {
                IterateComponents(componentOccurrence, parent_GUID);

            }
        }

        /// <summary>
        /// Handles a subassembly's SubOccurrences; parent_GUID is that subassembly's InternalName.
        /// </summary>
        public virtual void TraverseAssembly(Inventor.ComponentOccurrencesEnumerator Occurrences, string parent_GUID)
        {
            foreach (Inventor.ComponentOccurrence componentOccurrence in Occurrences)
            {
                IterateComponents(componentOccurrence, parent_GUID);
            }
        }

        /// <summary>
        /// Records one occurrence only if it is visible, has a descriptor, and its referenced
        /// document casts to the type its definition type names. A hidden or unresolved subassembly
        /// is skipped along with its whole subtree, and any other definition type is ignored.
        /// </summary>
        public virtual void IterateComponents(Inventor.ComponentOccurrence componentOccurrence, string parent_GUID)
        {
            if (componentOccurrence.DefinitionDocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
            {
                if (componentOccurrence.Visible)
                {
                    if (componentOccurrence.ReferencedDocumentDescriptor != null)
                    {
                        // The as cast yields null when the referenced document is not a part, and
                        // the record is then skipped.
                        Inventor.PartDocument PartDocument = componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument as Inventor.PartDocument;
                        if (PartDocument != null)
                        {
                            DocumentProperties properties = GetDocumentProperties(PartDocument);
                            // OccName comes from the occurrence, so two occurrences of the same
                            // file give two records with the same Guid but different names.
                            InventorProperty inventorProperty = new InventorProperty()
                            {
                                Guid = PartDocument.InternalName,
                                OccName = componentOccurrence._DisplayName,
                                Category = SanitizeString(properties.Category),
                                PartNumber = SanitizeString(properties.PartNumber),
                                Description = SanitizeString(properties.Description),
                                TypeEnum = PartDocument.DocumentType
                            };

                            InventorProperties.Add(inventorProperty);
                            // Child layout is "^Category`Description`PartNumber`OccName`parentId".
                            // For example, "^Bolt`M6`B-1`Bolt:1`G".
                            IProperties += "^" + inventorProperty.Category + "`" + inventorProperty.Description
                                + "`" +
                                inventorProperty.PartNumber + "`" + inventorProperty.OccName + "`" + parent_GUID;
                        }
                    }

                }

            }
            else if (componentOccurrence.DefinitionDocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                if (componentOccurrence.Visible)
                {
                    if (componentOccurrence.ReferencedDocumentDescriptor != null)
                    {
                        Inventor.AssemblyDocument AssemblyDocument = componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument as Inventor.AssemblyDocument;

                        if (AssemblyDocument != null)
                        {
                            DocumentProperties properties = GetDocumentProperties(AssemblyDocument);
                            InventorProperty inventorProperty = new InventorProperty()
                            {
                                Guid = AssemblyDocument.InternalName,
                                OccName = componentOccurrence._DisplayName,
                                Category = SanitizeString(properties.Category),
                                PartNumber = SanitizeString(properties.PartNumber),
                                Description = SanitizeString(properties.Description),
                                TypeEnum = AssemblyDocument.DocumentType
                            };

                            InventorProperties.Add(inventorProperty);

                            IProperties += "^" + inventorProperty.Category + "`" + inventorProperty.Description
                                + "`" +
                                inventorProperty.PartNumber + "`" + inventorProperty.OccName + "`" + parent_GUID;


                            // Recurses only after this subassembly's record is written; its
                            // children carry this subassembly's InternalName as their parent.
                            TraverseAssembly(componentOccurrence.SubOccurrences, inventorProperty.Guid);
                        }
                    }

                }

            }


        }

        /// <summary>
        /// Reads Category from the summary information set, and Part Number and Description from
        /// the design tracking set; any value that cannot be read comes back as null.
        /// </summary>
        public virtual DocumentProperties GetDocumentProperties(Inventor.PartDocument document)
        {
            DocumentProperties properties = new DocumentProperties();

            Inventor.PropertySet summaryInfo = document.PropertySets["Inventor Document Summary Information"];
            properties.Category = GetPropertyValue(summaryInfo, "Category");

            Inventor.PropertySet designTrackingProps = document.PropertySets["Design Tracking Properties"];
            properties.PartNumber = GetPropertyValue(designTrackingProps, "Part Number");
            properties.Description = GetPropertyValue(designTrackingProps, "Description");

            return properties;
        }

        /// <summary>
        /// Same lookups as the part overload, applied to an assembly document.
        /// </summary>
        public virtual DocumentProperties GetDocumentProperties(Inventor.AssemblyDocument document)
        {
            DocumentProperties properties = new DocumentProperties();

            Inventor.PropertySet summaryInfo = document.PropertySets["Inventor Document Summary Information"];
            properties.Category = GetPropertyValue(summaryInfo, "Category");

            Inventor.PropertySet designTrackingProps = document.PropertySets["Design Tracking Properties"];
            properties.PartNumber = GetPropertyValue(designTrackingProps, "Part Number");
            properties.Description = GetPropertyValue(designTrackingProps, "Description");

            return properties;
        }

        /// <summary>
        /// Returns null when the set is null, when the property lookup throws (the exception is
        /// swallowed), or when the property or its value is null; otherwise returns the value's
        /// string form.
        /// </summary>
        public virtual string GetPropertyValue(Inventor.PropertySet propertySet, string propertyName)
        {
            if (propertySet != null)
            {
                try
                {
                    var property = propertySet[propertyName];
                    if (property != null)
                    {
                        return property.Value?.ToString();
                    }
                }
                catch (Exception)
                {

                }
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// One record per root document or recorded occurrence; Category, PartNumber and Description
    /// are stored already escaped.
    /// </summary>
    public class InventorProperty
    {
        public InventorProperty()
        {

        }
        public string Guid { get; set; }
        public string OccName { get; set; }
        public Inventor.DocumentTypeEnum TypeEnum { get; set; }
        public string Category { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
    }


    /// <summary>
    /// Holds raw property values as read, before any escaping; a field may be null.
    /// </summary>
    public class DocumentProperties
    {
        public string Category { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
    }
}
