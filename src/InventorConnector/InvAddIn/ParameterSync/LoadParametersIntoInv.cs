/*
 * Copies parameters from a Data Exchange model into the standard and user-defined property sets of
 * Inventor part and assembly documents. ImportParameters first builds a lookup of document, then
 * occurrence or document name, then parameter name, mapped to a string value. For an assembly it
 * does this by matching every occurrence to an exchange element and a design asset. The
 * AssignParameter methods and AddParametersToDocument later read such a lookup from
 * ConnectorInventorModel, while ImportParametersIntoPart and ImportParametersIntoAsm take
 * parameter objects directly. Both paths route each name through ValidateAndAddProperty into
 * static name/value arrays, one pair per property set, and then write each non-empty pair in one
 * SetPropertyValues call. Before routing, the propertySet dictionary and the four PropertySet
 * properties must point at the target document's sets, and the arrays must be cleared.
 */
using Autodesk.DataExchange;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.Models;
using Inventor;
using Inventor24CADUtility.Models;
using InventorConnector;
using InventorConnector2027;
using System.Reflection;
using File = System.IO.File;
using Path = System.IO.Path;
using Parameter = Autodesk.DataExchange.SchemaObjects.Components.Parameter;

namespace InvAddIn.ParameterSync;

public class LoadParametersIntoInv
{
    /// <summary>
    /// Parallel name/value buffers, one pair per property set, filled by AddToGlobalArrays and
    /// written by SetPropertyValues. They are static, so every instance shares them. They stay null
    /// until ClearGlobalPropertyArrays first runs, so appending or checking Length before that
    /// would throw.
    /// </summary>
    public static string[] documentSummaryPropertSetNames;
    public static object[] documentSummaryPropertSetValues;
    public static string[] summaryInformationPropertSetNames;
    public static object[] summaryInformationPropertSetValues;
    public static string[] designTrackingPropertSetNames;
    public static object[] designTrackingPropertSetValues;
    public static string[] customPropertSetNames;
    public static object[] customPropertSetValues;

    /// <summary>
    /// Maps a property set name to the target document's set. It holds only the summary, document
    /// summary and design tracking sets; the user-defined set is reached through CustomPropertySet
    /// instead. It is null until ImportParameters or an AssignParameter method creates it, and the
    /// Import*Into methods call Clear on it.
    /// </summary>
    internal Dictionary<string, PropertySet> propertySet;

    /// <summary>
    /// Property sets of the document being written; ImportParametersIntoPart/Asm use them as they
    /// find them, so callers must assign them first.
    /// </summary>
    internal PropertySet DocumentSummaryPropertySet { get; set; }
    internal PropertySet SummaryInformationPropertySet { get; set; }
    internal PropertySet DesignTrackingPropertySet { get; set; }
    internal PropertySet CustomPropertySet { get; set; }
    /// <summary>
    /// Walks the occurrence tree depth first, adding each occurrence before its children, so the
    /// set ends up holding every occurrence at every level. An error is logged and swallowed, which
    /// leaves whatever was gathered before the failure.
    /// </summary>
    private void GetOccurrencesRecursive(ComponentOccurrences occurrences,
        HashSet<ComponentOccurrence> allOccurrences)
    {
        try
        {
            foreach (ComponentOccurrence occurrence in occurrences)
            {
                allOccurrences.Add(occurrence);

                if (occurrence.SubOccurrences.Count > 0)
                {
                    GetOccurrencesRecursive(occurrence.SubOccurrences, allOccurrences);
                }
            }
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in recursive process: {ex.Message}", nameof(GetOccurrencesRecursive));
        }
    }

    /// <summary>
    /// Overload for the enumerator returned by SubOccurrences; it has no catch of its own, so a
    /// failure deep in the tree unwinds to the catch in the top-level overload.
    /// </summary>
    private void GetOccurrencesRecursive(ComponentOccurrencesEnumerator occurrences,
        HashSet<ComponentOccurrence> allOccurrences)
    {
        foreach (ComponentOccurrence occurrence in occurrences)
        {
            allOccurrences.Add(occurrence);

            if (occurrence.SubOccurrences.Count > 0)
            {
                GetOccurrencesRecursive(occurrence.SubOccurrences, allOccurrences);
            }
        }
    }

    /// <summary>
    /// Returns instance parameters followed by type parameters, in that order, which decides which
    /// value wins when a name appears in both. Null input or any exception yields an empty sequence
    /// rather than an error. ParameterSet entries are returned as they are, not expanded.
    /// </summary>
    public static IEnumerable<IParameter> GetAllParameters(Autodesk.DataExchange.DataModels.Element element)
    {
        try
        {
            if (element is not null)
            {
                var allParameters = new List<IParameter>();
                allParameters.AddRange(element.InstanceParameters);
                allParameters.AddRange(element.TypeParameters);
                return allParameters;
            }
            return Enumerable.Empty<IParameter>();
        }
        catch (Exception)
        {
            return Enumerable.Empty<IParameter>();
        }
    }

    /// <summary>
    /// Writes element and design asset parameters straight into the current property sets,
    /// independent of the ConnectorInventorModel lookup. Any failure is logged and rethrown wrapped
    /// in InvalidOperationException.
    /// </summary>
    internal void ImportParametersIntoPart(IEnumerable<IParameter>? elementProperties, IEnumerable<Parameter>? designAssetParameters, PartDocument partDoc)
    {
        try
        {
            // Re-registers the three standard sets on each call, because the dictionary is shared
            // with other methods that may have filled it for another document.
            propertySet.Clear();
            propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
            propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
            propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);
            // The buffers must be emptied before routing, or values queued for an earlier document
            // would be written into this one.
            ClearGlobalPropertyArrays();
            if (elementProperties != null)
            {
                foreach (IParameter parameter in elementProperties)
                {

                    AttachParameter(parameter, partDoc, propertySet);
                }
            }

            if (designAssetParameters != null)
            {
                foreach (Parameter parameter in designAssetParameters)
                {
                    AttachParameter(parameter, partDoc, propertySet);
                }
            }
            // Each set is written in one batch only when something was queued for it; empty
            // buffers are skipped.
            if (summaryInformationPropertSetNames.Length > 0)
                SummaryInformationPropertySet.SetPropertyValues(
                    ref summaryInformationPropertSetNames,
                    ref summaryInformationPropertSetValues);

            if (documentSummaryPropertSetNames.Length > 0)
                DocumentSummaryPropertySet.SetPropertyValues(
                    ref documentSummaryPropertSetNames,
                    ref documentSummaryPropertSetValues);

            if (designTrackingPropertSetNames.Length > 0)
                DesignTrackingPropertySet.SetPropertyValues(
                    ref designTrackingPropertSetNames,
                    ref designTrackingPropertSetValues);

            if (customPropertSetNames.Length > 0)
                CustomPropertySet.SetPropertyValues(
                    ref customPropertSetNames,
                    ref customPropertSetValues);
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in assigning the parameters to occurence: {ex.Message}", nameof(ImportParametersIntoPart));
            throw new InvalidOperationException($"Error in assigning the parameters to occurrence: {ex.Message}", ex);
        }
    }
    /// <summary>
    /// Element parameters can be nested: a ParameterSet is expanded recursively, and any other
    /// parameter is routed by name and value. The exact type comparison means a subclass of
    /// ParameterSet is treated as a plain parameter.
    /// </summary>
    private void AttachParameter(IParameter parameter, PartDocument partDoc, Dictionary<string, PropertySet> propertySet)
    {
        try
        {
            if (parameter.GetType() == typeof(Autodesk.DataExchange.DataModels.ParameterSet))
            {
                var parameterSet = parameter as Autodesk.DataExchange.DataModels.ParameterSet;

                if (parameterSet?.Parameters is not null)
                {
                    foreach (var param in parameterSet?.Parameters!)
                    {
                        AttachParameter(param, partDoc, propertySet);
                    }
                }
            }
            else
            {
                AttchedInstanceProperties(parameter.Name, parameter.Value, partDoc, propertySet);
            }

        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in assigning the parameters: {ex.Message}", nameof(AttachParameter));
            throw;
        }
    }


    /// <summary>
    /// Assembly counterpart of the part overload above; it walks nested ParameterSet entries the
    /// same way and routes every other parameter to the assembly's property sets.
    /// </summary>
    private void AttachParameter(IParameter parameter, Inventor.AssemblyDocument assemblyDoc, Dictionary<string, PropertySet> propertySet)
    {
        try
        {
            if (parameter.GetType() == typeof(Autodesk.DataExchange.DataModels.ParameterSet))
            {
                var parameterSet = parameter as Autodesk.DataExchange.DataModels.ParameterSet;

                foreach (var param in parameterSet!.Parameters)
                {
                    AttachParameter(param, assemblyDoc, propertySet);
                }
            }
            else
            {
                AttchedInstanceProperties(parameter.Name, parameter.Value, assemblyDoc, propertySet);
            }

        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in attaching the parameters: {ex.Message}", nameof(AttachParameter));
            throw;
        }
    }
    /// <summary>
    /// Design asset parameters carry their value in ParameterValue rather than Value.
    /// </summary>
    private void AttachParameter(Parameter parameter, Inventor.PartDocument partDoc, Dictionary<string, PropertySet> propertySet)
    {
        AttchedInstanceProperties(parameter.Name, parameter.ParameterValue, partDoc, propertySet);
    }

    private void AttachParameter(Parameter parameter, Inventor.AssemblyDocument assemblyDoc, Dictionary<string, PropertySet> propertySet)
    {
        AttchedInstanceProperties(parameter.Name, parameter.ParameterValue, assemblyDoc, propertySet);
    }

    /// <summary>
    /// Same sequence as ImportParametersIntoPart: reset the registered sets, clear the buffers,
    /// route the element parameters and then the design asset parameters, and write each non-empty
    /// set.
    /// </summary>
    internal void ImportParametersIntoAsm(IEnumerable<IParameter>? elementProperties, IEnumerable<Parameter>? designAssetParameters, AssemblyDocument assemblyDoc)
    {
        try
        {
            propertySet.Clear();
            propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
            propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
            propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);
            ClearGlobalPropertyArrays();
            if (elementProperties != null)
            {
                foreach (IParameter parameter in elementProperties)
                {

                    AttachParameter(parameter, assemblyDoc, propertySet);
                }
            }

            if (designAssetParameters != null)
            {
                foreach (Parameter parameter in designAssetParameters)
                {
                    AttachParameter(parameter, assemblyDoc, propertySet);
                }
            }

            if (summaryInformationPropertSetNames.Length > 0)
                SummaryInformationPropertySet.SetPropertyValues(
                    ref summaryInformationPropertSetNames,
                    ref summaryInformationPropertSetValues);

            if (documentSummaryPropertSetNames.Length > 0)
                DocumentSummaryPropertySet.SetPropertyValues(
                    ref documentSummaryPropertSetNames,
                    ref documentSummaryPropertSetValues);

            if (designTrackingPropertSetNames.Length > 0)
                DesignTrackingPropertySet.SetPropertyValues(
                    ref designTrackingPropertSetNames,
                    ref designTrackingPropertSetValues);

            if (customPropertSetNames.Length > 0)
                CustomPropertySet.SetPropertyValues(
                    ref customPropertSetNames,
                    ref customPropertSetValues);
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in assigning the parameters: {ex.Message}", nameof(ImportParametersIntoAsm));
            throw new InvalidOperationException($"Error in assigning the parameters: {0} {ex.Message}", ex);
        }
    }

    /// <summary>
    /// The document is only checked for null; routing depends on the current property set fields,
    /// not on this argument. An empty name is skipped without error.
    /// </summary>
    internal void AttchedInstanceProperties(string parameterName, Object parameterValue, PartDocument invDoc, Dictionary<string, PropertySet> propertySet)
    {
        if (invDoc is null || string.IsNullOrEmpty(parameterName))
        {
            return;
        }
        try
        {
            ValidateAndAddProperty(parameterName, parameterValue, propertySet);
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in attaching the instance parameters: {ex.Message}", nameof(AttchedInstanceProperties));
            // Records the failing name in a shared list before rethrowing, so the caller can
            // report which parameters could not be applied.
            ConnectorInventorModel.ParameterNameList.Add(parameterName);
            throw;
        }
    }
    internal void AttchedInstanceProperties(string parameterName, object parameterValue, AssemblyDocument invDoc, Dictionary<string, PropertySet> propertySet)
    {
        if (invDoc is null || string.IsNullOrEmpty(parameterName))
        {
            return;
        }
        try
        {
            ValidateAndAddProperty(parameterName, parameterValue, propertySet);
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in validating instance parameters: {ex.Message}", nameof(AttchedInstanceProperties));
            ConnectorInventorModel.ParameterNameList.Add(parameterName);
            throw;
        }
    }

    /// <summary>
    /// A name listed in Constants.propertyToSetMap goes to its mapped set, but only if that set is
    /// registered in the dictionary and not null. A name absent from the map goes to the
    /// user-defined set when one exists. A mapped name whose set is not registered is dropped
    /// rather than treated as user-defined.
    /// </summary>
    private void ValidateAndAddProperty(string parameterName, object parameterValue, Dictionary<string, PropertySet> propertySet)
    {
        try
        {
            if (Constants.propertyToSetMap.TryGetValue(parameterName, out string? setName))
            {
                if (propertySet.TryGetValue(setName, out PropertySet? set) && set != null)
                {
                    AddToGlobalArrays(setName, parameterName, parameterValue);
                }
            }
            else if (CustomPropertySet != null)
            {
                // Unmapped names, for example a custom "Material Grade", become user-defined
                // properties.
                AddToGlobalArrays("Inventor User Defined Properties", parameterName, parameterValue);
            }
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error($"Error in validating the propertyset: {ex.Message}", nameof(ValidateAndAddProperty));
            throw;
        }
    }

    /// <summary>
    /// Appends to the matching name/value pair and keeps both arrays at the same length, so index i
    /// of the names lines up with index i of the values. Each call copies both arrays. A set name
    /// outside the four handled here is ignored, and a repeated name is appended again rather than
    /// replaced.
    /// </summary>
    private void AddToGlobalArrays(string setName, string name, object value)
    {
        if (setName == "Design Tracking Properties")
        {
            designTrackingPropertSetNames = designTrackingPropertSetNames.Append(name).ToArray();
            designTrackingPropertSetValues = designTrackingPropertSetValues.Append(value).ToArray();
        }
        else if (setName == "Inventor Summary Information")
        {
            summaryInformationPropertSetNames = summaryInformationPropertSetNames.Append(name).ToArray();
            summaryInformationPropertSetValues = summaryInformationPropertSetValues.Append(value).ToArray();
        }
        else if (setName == "Inventor Document Summary Information")
        {
            documentSummaryPropertSetNames = documentSummaryPropertSetNames.Append(name).ToArray();
            documentSummaryPropertSetValues = documentSummaryPropertSetValues.Append(value).ToArray();
        }
        else if (setName == "Inventor User Defined Properties")
        {
            customPropertSetNames = customPropertSetNames.Append(name).ToArray();
            customPropertSetValues = customPropertSetValues.Append(value).ToArray();
        }
    }
    /// <summary>
    /// Resets all eight buffers to empty arrays, never null, so the Length checks before writing
    /// are valid.
    /// </summary>
    public static void ClearGlobalPropertyArrays()
    {
        documentSummaryPropertSetNames = Array.Empty<string>();
        documentSummaryPropertSetValues = Array.Empty<object>();
        summaryInformationPropertSetNames = Array.Empty<string>();
        summaryInformationPropertSetValues = Array.Empty<object>();
        designTrackingPropertSetNames = Array.Empty<string>();
        designTrackingPropertSetValues = Array.Empty<object>();
        customPropertSetNames = Array.Empty<string>();
        customPropertSetValues = Array.Empty<object>();
    }
    /// <summary>
    /// Produces a one-entry result keyed by doc; it is empty for a null model or document, or for a
    /// document that is neither a part nor an assembly. For an assembly the inner keys are
    /// occurrence names. For a part the single inner key is the part's DisplayName.
    /// </summary>
    internal Dictionary<Inventor.Document, Dictionary<string, Dictionary<string, string>>> ImportParameters(List<Autodesk.DataExchange.DataModels.Element> allElements, ElementDataModel exchangInfo, Inventor.Document doc)
    {
        var nestedDictionary = new Dictionary<Inventor.Document, Dictionary<string, Dictionary<string, string>>>();

        try
        {
            if (exchangInfo is null || doc is null)
                return nestedDictionary;

            // Only creates an empty dictionary; it is filled later when parameters are actually
            // written.
            propertySet = new Dictionary<string, PropertySet>();
            // Design assets are matched to occurrences by document name in
            // GetListOfParametersbyName.
            var designAssets = exchangInfo.ExchangeData.GetAssetsByType<DesignAsset>().ToArray();
            if (doc!.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                var asmDoc = doc as AssemblyDocument;
                var allOccurrences = new HashSet<ComponentOccurrence>();
                // Collects occurrences from all levels, not just the top one, so components in
                // subassemblies are also matched.
                GetOccurrencesRecursive(asmDoc!.ComponentDefinition.Occurrences, allOccurrences);
                Metrics.StartTracking($"Start: {MethodBase.GetCurrentMethod()}:AssignParametersToComponentsAsync");
                Dictionary<string, Dictionary<string, string>> allParameterList = GetListOfParametersbyName(allElements, exchangInfo.ExchangeData, designAssets, allOccurrences);
                nestedDictionary[doc] = allParameterList;
                Metrics.StopTracking($"Stop: {MethodBase.GetCurrentMethod()}:AssignParametersToComponentsAsync");
                return nestedDictionary;
            }
            else if (doc!.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                var partDoc = doc as PartDocument;
                Metrics.StopTracking($"Stop: {MethodBase.GetCurrentMethod()}:AssignParametersToComponentsAsync");
                // For a part, allElements and the design assets are not used; values come from the
                // model's own Parameters.
                Dictionary<string, Dictionary<string, string>> partParameterList = GetListOfParametersbyName(partDoc, exchangInfo);
                nestedDictionary[doc] = partParameterList;
                return nestedDictionary;
            }
            else
                return nestedDictionary;

        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error(ex);
            throw;
        }
    }

    /// <summary>
    /// Builds one inner dictionary per occurrence, holding that occurrence's element parameters and
    /// then its design asset parameters, with the first value seen for each name kept. Null input
    /// returns an empty result. An occurrence whose referenced document cannot be obtained, or that
    /// is neither a part nor an assembly, is skipped.
    /// </summary>
    internal Dictionary<string, Dictionary<string, string>> GetListOfParametersbyName(List<Autodesk.DataExchange.DataModels.Element> allElements, Autodesk.DataExchange.Models.ExchangeData exchangeInfo, DesignAsset[] designAssets, HashSet<ComponentOccurrence> allOccurrences)
    {
        Dictionary<string, Dictionary<string, string>> allParameters = new Dictionary<string, Dictionary<string, string>>();
        try
        {
            if (exchangeInfo is null || allOccurrences is null || allElements is null || designAssets is null)
            {
                return allParameters;
            }
            foreach (var occurrence in allOccurrences)
            {
                if (occurrence is not null)
                {
                    var occurrenceName = occurrence!.Name;
                    string documentName = string.Empty;

                    if (occurrence!.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        PartDocument? doc = occurrence.ReferencedDocumentDescriptor.ReferencedDocument as PartDocument;

                        if (doc is not null)
                        {
                            // Drops the extension from the display name, so "Bracket.ipt" becomes
                            // "Bracket"; element Ids and design asset names are compared against
                            // this form.
                            documentName = Path.GetFileNameWithoutExtension(doc.DisplayName);
                        }
                        else continue;
                    }
                    else if (occurrence!.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        AssemblyDocument? doc = occurrence.ReferencedDocumentDescriptor.ReferencedDocument as AssemblyDocument;


                        if (doc is not null)
                        {
                            documentName = Path.GetFileNameWithoutExtension(doc.DisplayName);
                        }
                        else continue;

                    }
                    else continue;

                    // Picks the best element by rank: 0 when both the name and the Id match, 1 for
                    // an Id match alone, 2 for an asset OriginalSystemId equal to the occurrence
                    // name, and 3 for a name match alone. For occurrence "Bracket:1" in
                    // "Bracket.ipt", an element with Name "Bracket:1" and Id "Bracket" ranks 0 and
                    // beats one with only Id "Bracket". OrderBy is stable, so ties keep
                    // allElements order.
                    Autodesk.DataExchange.DataModels.Element? matchingElement = allElements
            .Where(e => (e.Name == occurrenceName && e.Id == documentName) ||
                        e.asset?.OriginalSystemId == occurrenceName || e.Id == documentName ||
                        e.Name == occurrenceName)
            .OrderBy(e =>
                (e.Name == occurrenceName && e.Id == documentName) ? 0 :
                (e.Id == documentName) ? 1 :
                (e.asset?.OriginalSystemId == occurrenceName) ? 2 : 3
            )
            .FirstOrDefault();

                    // If no match was found, loop through allElements to find matching document name
                    if (matchingElement == null)
                    {
                        // Loose fallback: the first element whose Name is contained in the
                        // document name, so an element named "Brack" matches "Bracket".
                        matchingElement = allElements.FirstOrDefault(e => documentName.Contains(e.Name));
                    }


                    if (matchingElement is not null)
                    {
                        // Matched by document name, so every occurrence of the same document
                        // receives the same design asset parameters.
                        var designAsset = designAssets.FirstOrDefault(d => d.ObjectInfo.Name == documentName);
                        var innerDictionary = new Dictionary<string, string>();

                        // Element values are added before asset values and the first entry for a
                        // name is kept, so an element parameter hides an asset parameter of the
                        // same name. Values are stored as strings, and a null value stays null.
                        foreach (var param in GetAllParameters(matchingElement))
                        {
                            if (!string.IsNullOrEmpty(param.Name) && !innerDictionary.ContainsKey(param.Name))
                            {
                                innerDictionary[param.Name] = param.Value?.ToString();
                            }
                        }
                        foreach (var ap in designAsset?.Parameters ?? Enumerable.Empty<Parameter>())
                        {
                            if (!string.IsNullOrEmpty(ap.Name) && !innerDictionary.ContainsKey(ap.Name))
                            {
                                innerDictionary[ap.Name] = ap.ParameterValue?.ToString();
                            }
                        }
                        // Keyed by occurrence name; if two occurrences in the set share a name,
                        // the one enumerated later replaces the earlier.
                        allParameters[occurrenceName] = innerDictionary;
                    }
                }
            }
            Metrics.StopTracking($"Stop: {MethodBase.GetCurrentMethod()}:GetListOfParameters");
            return allParameters;
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error(ex);
            throw;
        }
    }

    /// <summary>
    /// Single-document variant used for a part: it takes all of the model's parameters, keeping the
    /// first value per name, under one key.
    /// </summary>
    internal Dictionary<string, Dictionary<string, string>> GetListOfParametersbyName(PartDocument partDocument, ElementDataModel exchangeInfo)
    {
        Dictionary<string, Dictionary<string, string>> allParameters = new Dictionary<string, Dictionary<string, string>>();
        try
        {
            if (partDocument is null || exchangeInfo is null)
            {
                return allParameters;
            }
            // Unlike the assembly path, the full DisplayName is kept here, extension included;
            // lookups by partDoc.DisplayName rely on this key.
            var documentName = partDocument.DisplayName;

            var innerDictionary = new Dictionary<string, string>();

            foreach (var param in exchangeInfo.Parameters)
            {
                if (!string.IsNullOrEmpty(param.Name) && !innerDictionary.ContainsKey(param.Name))
                {
                    innerDictionary[param.Name] = param.Value?.ToString();
                }

            }
            allParameters[documentName] = innerDictionary;
            return allParameters;
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error(ex);
            throw;
        }
    }
    /// <summary>
    /// Points the four property set fields at the document referenced by the occurrence, then fills
    /// them from the stored lookup. The top document selects the lookup, and the occurrence's
    /// display name selects the inner entry. Errors are logged and not rethrown, so a failure
    /// leaves the selection unchanged instead of interrupting the caller.
    /// </summary>
    public void AssignParameterToSelectedComponent(Document document, ComponentOccurrence componentOccurrence)
    {
        try
        {
            propertySet = new Dictionary<string, PropertySet>();

            if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
            {
                var doc = componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument as PartDocument;
                if (doc is not null)
                {

                    // The same four standard set names are read for both parts and assemblies; an
                    // indexer failure lands in the catch below.
                    DocumentSummaryPropertySet = doc.PropertySets["Inventor Document Summary Information"];
                    DesignTrackingPropertySet = doc.PropertySets["Design Tracking Properties"];
                    CustomPropertySet = doc.PropertySets["Inventor User Defined Properties"];
                    SummaryInformationPropertySet = doc.PropertySets["Inventor Summary Information"];
                    AddParametersToDocument(document, componentOccurrence._DisplayName);
                }
            }
            else if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                var doc = componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument as AssemblyDocument;
                if (doc is not null)
                {

                    DocumentSummaryPropertySet = doc.PropertySets["Inventor Document Summary Information"];
                    DesignTrackingPropertySet = doc.PropertySets["Design Tracking Properties"];
                    CustomPropertySet = doc.PropertySets["Inventor User Defined Properties"];
                    SummaryInformationPropertySet = doc.PropertySets["Inventor Summary Information"];
                    AddParametersToDocument(document, componentOccurrence._DisplayName);
                }
            }
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error(ex);
        }
    }

    /// <summary>
    /// Applies the stored lookup to a standalone part. Its DisplayName is used both to pick the
    /// outer entry and as the inner key, which matches the part branch of ImportParameters.
    /// </summary>
    public void AssignParameterToSelectedImpComponent(PartDocument partDoc)
    {
        try
        {
            propertySet = new Dictionary<string, PropertySet>();
            DocumentSummaryPropertySet = partDoc.PropertySets["Inventor Document Summary Information"];
            DesignTrackingPropertySet = partDoc.PropertySets["Design Tracking Properties"];
            CustomPropertySet = partDoc.PropertySets["Inventor User Defined Properties"];
            SummaryInformationPropertySet = partDoc.PropertySets["Inventor Summary Information"];

            propertySet.Clear();
            propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
            propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
            propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);
            // Buffers are emptied after the sets are registered and before any values are routed.
            ClearGlobalPropertyArrays();
            Dictionary<string, Dictionary<string, string>>? allParameterList = null;

            // Try to get from keyValuePairs
            if (ConnectorInventorModel.keyValuePairs.Count > 0)
            {
                // When no key matches, FirstOrDefault returns a default pair whose Key is null,
                // which the next check filters out.
                var matchedEntry = ConnectorInventorModel.keyValuePairs
                    .FirstOrDefault(kvp => kvp.Key.DisplayName.Equals(partDoc.DisplayName, StringComparison.OrdinalIgnoreCase));

                if (matchedEntry.Key is not null && !string.IsNullOrEmpty(matchedEntry.Key.DisplayName))
                {
                    allParameterList = matchedEntry.Value;
                }
            }
            // Try to get from keyValuePairsAfterDoc
            else if (ConnectorInventorModel.keyValuePairsAfterDoc.Count > 0)
            {
                // The after-document lookup is consulted only when keyValuePairs is empty; a
                // non-empty keyValuePairs with no match leaves nothing to apply.
                allParameterList = ConnectorInventorModel.keyValuePairsAfterDoc;
            }

            // Nothing is written when no entry exists for this part's name. In that case the
            // property sets keep their current values.
            if (allParameterList is not null && allParameterList.TryGetValue(partDoc.DisplayName, out var parameterValues))
            {
                foreach (var parameter in parameterValues)
                {
                    // All values on this path are strings, or null, taken from the lookup.
                    ValidateAndAddProperty(parameter.Key, parameter.Value, propertySet);
                }
                if (summaryInformationPropertSetNames.Length > 0)
                    SummaryInformationPropertySet.SetPropertyValues(
                        ref summaryInformationPropertSetNames,
                        ref summaryInformationPropertSetValues);

                if (documentSummaryPropertSetNames.Length > 0)
                    DocumentSummaryPropertySet.SetPropertyValues(
                        ref documentSummaryPropertSetNames,
                        ref documentSummaryPropertSetValues);

                if (designTrackingPropertSetNames.Length > 0)
                    DesignTrackingPropertySet.SetPropertyValues(
                        ref designTrackingPropertSetNames,
                        ref designTrackingPropertSetValues);

                if (customPropertSetNames.Length > 0)
                    CustomPropertySet.SetPropertyValues(
                        ref customPropertSetNames,
                        ref customPropertSetValues);
            }
        }
        catch (Exception ex)
        {
            StandardAddInServer.Logger.Error(ex);
        }
    }
    /// <summary>
    /// Shared body of AssignParameterToSelectedComponent. The property set fields and propertySet
    /// must already be set for the target document, because this method registers and writes
    /// through them.
    /// </summary>
    internal void AddParametersToDocument(Document document, string name)
    {
        propertySet.Clear();
        propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
        propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
        propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);
        ClearGlobalPropertyArrays();
        Dictionary<string, Dictionary<string, string>>? allParameterList = null;

        // Try to get from keyValuePairs
        if (ConnectorInventorModel.keyValuePairs.Count > 0)
        {
            // Matching by display name ignores case, so "Frame.iam" and "frame.iam" select the
            // same entry.
            var matchedEntry = ConnectorInventorModel.keyValuePairs
                .FirstOrDefault(kvp => kvp.Key.DisplayName.Equals(document.DisplayName, StringComparison.OrdinalIgnoreCase));

            if (matchedEntry.Key is not null && !string.IsNullOrEmpty(matchedEntry.Key.DisplayName))
            {
                allParameterList = matchedEntry.Value;
            }
        }
        // Try to get from keyValuePairsAfterDoc
        else if (ConnectorInventorModel.keyValuePairsAfterDoc.Count > 0)
        {
            allParameterList = ConnectorInventorModel.keyValuePairsAfterDoc;
        }

        // Name is the occurrence display name, matching the occurrence-name keys built by the
        // assembly lookup.
        if (allParameterList is not null && allParameterList.TryGetValue(name, out var parameterValues))
        {
            foreach (var parameter in parameterValues)
            {
                ValidateAndAddProperty(parameter.Key, parameter.Value, propertySet);
            }

            if (summaryInformationPropertSetNames.Length > 0)
                SummaryInformationPropertySet.SetPropertyValues(
                    ref summaryInformationPropertSetNames,
                    ref summaryInformationPropertSetValues);

            if (documentSummaryPropertSetNames.Length > 0)
                DocumentSummaryPropertySet.SetPropertyValues(
                    ref documentSummaryPropertSetNames,
                    ref documentSummaryPropertSetValues);

            if (designTrackingPropertSetNames.Length > 0)
                DesignTrackingPropertySet.SetPropertyValues(
                    ref designTrackingPropertSetNames,
                    ref designTrackingPropertSetValues);

            if (customPropertSetNames.Length > 0)
                CustomPropertySet.SetPropertyValues(
                    ref customPropertSetNames,
                    ref customPropertSetValues);
        }
    }
}
