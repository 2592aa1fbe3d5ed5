/*
 * Copies parameter values from a data exchange model into Inventor document property sets.
 * Inventor never receives values one at a time: each value goes through AttachParameter,
 * AttchedInstanceProperties and ValidateAndAddProperty into a PropertyBatchCollector, and a single
 * ApplyTo call then writes the batch into the four property sets. ImportParameters only builds a
 * lookup: it maps each visible, resolved occurrence (or a lone part) to a dictionary of parameter
 * names and string values. The AssignParameterToSelected methods read such dictionaries back from
 * ConnectorInventorModel.PropertyCacheManager. Every write path shares the propertySet map, the
 * four property set properties and BatchCollector, so each one fills the set properties and
 * rebuilds the map before it stages anything.
 */
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using InventorConnector.CADFramework.Models;
using InventorConnector.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Parameter = Autodesk.DataExchange.SchemaObjects.Components.Parameter;
using ParameterSet = Autodesk.DataExchange.DataModels.ParameterSet;

namespace InventorConnector.ParameterSync
{
    public class LoadParametersIntoInv
    {
        /// <summary>
        /// Maps a set name to its Inventor property set for the three standard sets only. The
        /// user-defined set is never put in this map; ValidateAndAddProperty checks it through
        /// CustomPropertySet instead.
        /// </summary>
        internal Dictionary<string, Inventor.PropertySet> propertySet;
        /// <summary>
        /// Callers of the Import methods must assign the four set properties before the call. The
        /// AssignParameterToSelected methods fill them from the target document themselves.
        /// </summary>
        internal Inventor.PropertySet DocumentSummaryPropertySet { get; set; }
        internal Inventor.PropertySet SummaryInformationPropertySet { get; set; }
        internal Inventor.PropertySet DesignTrackingPropertySet { get; set; }
        /// <summary>
        /// When this is null, ValidateAndAddProperty drops every parameter name that
        /// propertyToSetMap does not know.
        /// </summary>
        internal Inventor.PropertySet CustomPropertySet { get; set; }
        /// <summary>
        /// Each import or assign path creates a new collector, so values staged in an earlier run
        /// are never applied twice.
        /// </summary>
        public PropertyBatchCollector BatchCollector { get; internal set; }

        /// <summary>
        /// This function iterates through the occurrence list and its sub-occurrences to create a list of occurrences used in the assembly.
        /// </summary>
        /// <param name="occurrences"></param>
        /// <param name="allOccurrences"></param>
        void GetOccurrencesRecursive(Inventor.ComponentOccurrences occurrences, HashSet<Inventor.ComponentOccurrence> allOccurrences)
        {
            // Turns the COM collection into a list and hands it to the list overload, which does
            // the actual walk.
            GetOccurrencesRecursive(OccurrenceComHelper.ToList(occurrences), allOccurrences);
        }

        /// <summary>
        /// This function iterates through the occurrence list and its sub-occurrences to create a list of
        /// occurrences used in the assembly. Suppressed, hidden and unresolved occurrences are skipped.
        /// </summary>
        /// <param name="occurrences"></param>
        /// <param name="allOccurrences"></param>
        void GetOccurrencesRecursive(List<Inventor.ComponentOccurrence> occurrences, HashSet<Inventor.ComponentOccurrence> allOccurrences)
        {
            // A null list ends this branch of the recursion quietly, so an occurrence without
            // children needs no special case.
            if (occurrences is null) return;

            foreach (Inventor.ComponentOccurrence current in occurrences)
            {
                // The name is read outside the try so both catch blocks can still put it in their
                // log messages.
                string occurrenceName = OccurrenceComHelper.SafeDisplayName(current);
                try
                {
                    // The occurrence is skipped before any recursion happens, so a suppressed or
                    // hidden occurrence drops its whole subtree as well.
                    if (current.Suppressed || !current.Visible) continue;

                    // A reference that cannot be read at all is logged as an error. A broken file
                    // reference is only logged as a warning. Both cases are skipped together with
                    // their children.
                    if (OccurrenceComHelper.IsUnresolvedReference(current, out string? descriptorError))
                    {
                        if (descriptorError != null)
                        {
                            StandardAddInServer.Logger?.Error($"LoadParametersIntoInv: could not read reference descriptor of '{occurrenceName}' ({descriptorError}). Skipping.", nameof(GetOccurrencesRecursive));
                        }
                        else
                        {
                            StandardAddInServer.Logger?.Warning($"LoadParametersIntoInv: skipping unresolved occurrence '{occurrenceName}' (broken file reference).", nameof(GetOccurrencesRecursive));
                        }
                        continue;
                    }

                    // The parent is added before its children are read, so it stays in the set
                    // even when reading its children fails. Adding an occurrence a second time
                    // leaves the set unchanged.
                    allOccurrences.Add(current);

                    // The walk descends only when the children were read successfully and there is
                    // at least one of them.
                    if (OccurrenceComHelper.TryGetSubOccurrences(current, out Inventor.ComponentOccurrencesEnumerator subOccurrences, out int subCount, out string? error))
                    {
                        if (subCount > 0)
                        {
                            GetOccurrencesRecursive(OccurrenceComHelper.ToList(subOccurrences), allOccurrences);
                        }
                    }
                    else
                    {
                        // Fault isolation: a corrupted child subtree is skipped (and logged) rather than
                        // aborting the walk of every other occurrence.
                        StandardAddInServer.Logger?.Warning($"Error in recursive process: could not read SubOccurrences of '{occurrenceName}' ({error}). Skipping subtree.", nameof(GetOccurrencesRecursive));
                    }
                }
                catch (COMException comException)
                {
                    // This per-occurrence catch makes an exception skip only the current
                    // occurrence, and the loop goes on with its siblings. The HRESULT is printed
                    // as eight hexadecimal digits.
                    StandardAddInServer.Logger?.Error($"Error in recursive process: COM error walking occurrence '{occurrenceName}' (HRESULT 0x{comException.HResult:X8}): {comException.Message}. Skipping.", nameof(GetOccurrencesRecursive));
                }
                catch (Exception exception)
                {
                    StandardAddInServer.Logger?.Error($"Error in recursive process: error walking occurrence '{occurrenceName}': {exception.Message}. Skipping.", nameof(GetOccurrencesRecursive));
                }
            }
        }
        /// <summary>
        /// Instance parameters come before type parameters, and that order later decides which
        /// value wins when names repeat. A null element or any exception while reading gives an
        /// empty sequence. A list that is only partly filled is thrown away, because it is returned
        /// only after both AddRange calls succeed.
        /// </summary>
        public static IEnumerable<IParameter> GetAllParameters(Element element)
        {
            try
            {
                if (element != null)
                {
                    var parameters = new List<IParameter>();
                    parameters.AddRange(element.InstanceParameters);
                    parameters.AddRange(element.TypeParameters);

                    return parameters;
                }
            }
            catch (Exception)
            {
            }
            return Enumerable.Empty<IParameter>();
        }

        /// <summary>
        /// Stages the element parameters first and the design-asset parameters second, then applies
        /// everything at once. If any step throws, nothing reaches the property sets, because
        /// ApplyTo runs only after both loops. The error is logged and rethrown wrapped in an
        /// InvalidOperationException.
        /// </summary>
        internal void ImportParametersIntoPart(IEnumerable<IParameter> elementProperties,
            IEnumerable<Parameter> designAssetParameters, Inventor.PartDocument partDoc)
        {
            try
            {
                if (propertySet == null)
                    propertySet = new Dictionary<string, Inventor.PropertySet>();
                else
                    propertySet.Clear();
                {
                    // These keys are the set names that the values of Constants.propertyToSetMap
                    // are looked up against. A set property that is null is still added here, and
                    // ValidateAndAddProperty then ignores it.
                    propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
                    propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
                    propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);
                }

                BatchCollector = new PropertyBatchCollector();

                if (elementProperties != null)
                {
                    foreach (var parameter in elementProperties)
                    {
                        // Compile-time overload resolution sends IParameter items to the
                        // IParameter overload, which flattens ParameterSet entries.
                        AttachParameter(parameter, partDoc, propertySet);
                    }
                }
                if (designAssetParameters != null)
                {
                    foreach (var parameter in designAssetParameters)
                    {
                        // These items have the static type Parameter, so the Parameter overload is
                        // chosen and their ParameterValue is read rather than Value.
                        AttachParameter(parameter, partDoc, propertySet);
                    }
                }

                // The user-defined set is passed here even though it is missing from propertySet;
                // values routed to it are written only at this point.
                BatchCollector.ApplyTo(SummaryInformationPropertySet, DocumentSummaryPropertySet, DesignTrackingPropertySet, CustomPropertySet);
            }
            catch (Exception exception)
            {
                StandardAddInServer.Logger.Error($"Error in assigning the parameters to occurence: {exception.Message}", nameof(ImportParametersIntoPart));
                throw new InvalidOperationException($"Error in assigning the parameters to occurrence: {exception.Message}", exception);
            }
        }
        /// <summary>
        /// The check is an exact type comparison, so only a ParameterSet itself is flattened and
        /// not a subclass of it. Nested sets recurse to any depth. A failure is logged at each
        /// level of nesting it passes through and is then rethrown to the caller.
        /// </summary>
        public void AttachParameter(IParameter parameter, Inventor.PartDocument partDoc, Dictionary<string, Inventor.PropertySet> propertySet)
        {
            try
            {
                if (parameter.GetType() == typeof(ParameterSet))
                {
                    var Parameters = (parameter as ParameterSet)?.Parameters;
                    foreach (var parameterIParam in Parameters)
                    {
                        AttachParameter(parameterIParam, partDoc, propertySet);
                    }
                    return;
                }
                // The part is passed as an Inventor.Document only so the callee can check it for
                // null. Property values are always routed by name through the shared set
                // properties.
                this.AttchedInstanceProperties(parameter.Name, parameter.Value, partDoc as Inventor.Document, propertySet);
            }
            catch (Exception exception)
            {
                StandardAddInServer.Logger.Error($"Error in assigning the parameters: {exception.Message}", nameof(AttachParameter));
                throw;
            }
        }
        /// <summary>
        /// Mirrors the part overload for assemblies. Here the ParameterSet cast has no
        /// null-conditional, which makes no difference because the exact type check before it
        /// guarantees the cast succeeds.
        /// </summary>
        internal void AttachParameter(IParameter parameter, Inventor.AssemblyDocument assemblyDoc, Dictionary<string, Inventor.PropertySet> propertySet)
        {
            try
            {
                if (parameter.GetType() == typeof(ParameterSet))
                {
                    var Parameters = (parameter as ParameterSet).Parameters;
                    foreach (var parameterIParam in Parameters)
                    {
                        AttachParameter(parameterIParam, assemblyDoc, propertySet);
                    }
                    return;
                }
                this.AttchedInstanceProperties(parameter.Name, parameter.Value, assemblyDoc as Inventor.Document, propertySet);

            }
            catch (Exception exception)
            {
                StandardAddInServer.Logger.Error($"Error in attaching the parameters: {exception.Message}", nameof(AttachParameter));
                throw;
            }
        }

        /// <summary>
        /// Design-asset parameters carry their value in ParameterValue. No exception handling is
        /// done here; failures surface through AttchedInstanceProperties.
        /// </summary>
        void AttachParameter(Parameter parameter, Inventor.PartDocument partDoc, Dictionary<string, Inventor.PropertySet> propertySet)
        {
            this.AttchedInstanceProperties(parameter.Name, parameter.ParameterValue, partDoc as Inventor.Document, propertySet);

        }

        void AttachParameter(Parameter parameter, Inventor.AssemblyDocument assemblyDoc, Dictionary<string, Inventor.PropertySet> propertySet)
        {
            this.AttchedInstanceProperties(parameter.Name, parameter.ParameterValue, assemblyDoc as Inventor.Document, propertySet);

        }
        /// <summary>
        /// Works like ImportParametersIntoPart except that propertySet must already exist, since it
        /// is cleared without a null check. ImportParameters and the assign methods create the map.
        /// </summary>
        internal void ImportParametersIntoAsm(IEnumerable<IParameter> elementProperties,
            IEnumerable<Parameter> designAssetParameters, Inventor.AssemblyDocument assemblyDoc)
        {
            try
            {
                propertySet.Clear();
                {
                    propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
                    propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
                    propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);

                };
                // A fresh collector keeps this assembly's values apart from any earlier import.
                BatchCollector = new PropertyBatchCollector();

                if (elementProperties != null)
                {
                    foreach (var parameter in elementProperties)
                    {
                        AttachParameter(parameter, assemblyDoc, propertySet);
                    }
                }
                if (designAssetParameters != null)
                {
                    foreach (var parameter in designAssetParameters)
                    {
                        AttachParameter(parameter, assemblyDoc, propertySet);
                    }
                }

                BatchCollector.ApplyTo(SummaryInformationPropertySet, DocumentSummaryPropertySet, DesignTrackingPropertySet, CustomPropertySet);
            }
            catch (Exception exception)
            {
                StandardAddInServer.Logger.Error($"Error in assigning the parameters: {exception.Message}", nameof(ImportParametersIntoAsm));
                throw new InvalidOperationException($"Error in assigning the parameters: {{0}} {exception.Message}", exception);
            }
        }

        /// <summary>
        /// A null document or an empty name is skipped without logging. On failure the parameter
        /// name is added to ConnectorInventorModel.ParameterNameList before the exception is
        /// rethrown, so callers can report which names failed.
        /// </summary>
        internal void AttchedInstanceProperties(string parameterName, object parameterValue, Inventor.Document invDoc, Dictionary<string, Inventor.PropertySet> propertySet)
        {
            if (invDoc == null || string.IsNullOrEmpty(parameterName)) return;

            try
            {
                this.ValidateAndAddProperty(parameterName, parameterValue, propertySet);
            }
            catch (Exception exception)
            {
                StandardAddInServer.Logger.Error($"Error in attaching the instance parameters: {exception.Message}", nameof(AttchedInstanceProperties));
                ConnectorInventorModel.ParameterNameList.Add(parameterName);
                throw;
            }
        }
        /// <summary>
        /// Only queues values; nothing is written to Inventor until ApplyTo runs. A name found in
        /// propertyToSetMap is queued under its mapped set only if that set is registered in
        /// propertySet and not null. Otherwise it is dropped and is not sent to the user-defined
        /// set. Example: if a name maps to Design Tracking Properties while
        /// DesignTrackingPropertySet is null, it is lost. Unmapped names go to Inventor User
        /// Defined Properties.
        /// </summary>
        public void ValidateAndAddProperty(string parameterName, object parameterValue, Dictionary<string, Inventor.PropertySet> propertySet)
        {
            try
            {
                if (Constants.propertyToSetMap.TryGetValue(parameterName, out string setName))
                {
                    if (propertySet.TryGetValue(setName, out Inventor.PropertySet? ps) && ps != null)
                    {
                        BatchCollector.Add(setName, parameterName, parameterValue);
                    }
                }
                else
                {
                    if (CustomPropertySet != null)
                    {
                        BatchCollector.Add("Inventor User Defined Properties", parameterName, parameterValue);
                    }
                }
            }
            catch (Exception parameterException)
            {
                StandardAddInServer.Logger.Error($"Error in validating the propertyset: {parameterException.Message}", nameof(ValidateAndAddProperty));
                throw;
            }
        }
        /// <summary>
        /// Read the metadata from EDM and assign it to corresponding Component
        /// </summary>
        /// <param name="allElements"></param>
        /// <param name="exchangInfo"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        internal Dictionary<Inventor.Document, Dictionary<string, Dictionary<string, string>>> ImportParameters(List<Element> allElements,
            ElementDataModel exchangInfo, Inventor.Document doc)
        {
            // Returns at most one entry, keyed by the top-level document passed in. Null input, or
            // a document that is neither a part nor an assembly, gives an empty dictionary. This
            // method does not write any properties.
            Dictionary<Inventor.Document, Dictionary<string, Dictionary<string, string>>> resultCollection = new Dictionary<Inventor.Document, Dictionary<string, Dictionary<string, string>>>();
            try
            {
                if (exchangInfo == null || doc == null) return resultCollection;

                // Starts a new empty map so that the later Clear calls in the other methods find
                // an object to work on.
                propertySet = new Dictionary<string, Inventor.PropertySet>();

                // The design assets are read into an array once, so matching each occurrence scans
                // this array instead of querying the exchange again.
                var designAssets = exchangInfo.ExchangeData.GetAssetsByType<DesignAsset>().ToArray();

                HashSet<Inventor.ComponentOccurrence>? allOccurrences = new HashSet<Inventor.ComponentOccurrence>();
                Inventor.Document trackingDoc = doc;
                if (trackingDoc.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    Inventor.AssemblyDocument asmDoc = trackingDoc as Inventor.AssemblyDocument;

                    // Collects every visible, resolved occurrence at any depth before any matching
                    // starts.
                    GetOccurrencesRecursive(asmDoc.ComponentDefinition.Occurrences, allOccurrences);

                    Autodesk.DataExchange.Insights.Metrics.StartTracking($"Start: {MethodBase.GetCurrentMethod()?.ToString()}:AssignParametersToComponentsAsync");

                    Dictionary<string, Dictionary<string, string>> exchangePartParamName = GetListOfParametersbyName(allElements, exchangInfo.ExchangeData, designAssets, allOccurrences);

                    resultCollection[doc] = exchangePartParamName;

                    Autodesk.DataExchange.Insights.Metrics.StopTracking($"Stop: {MethodBase.GetCurrentMethod()?.ToString()}:AssignParametersToComponentsAsync");
                    return resultCollection;
                }
                else if (trackingDoc.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    Inventor.PartDocument partDoc = trackingDoc as Inventor.PartDocument;

                    Autodesk.DataExchange.Insights.Metrics.StopTracking($"Stop: {MethodBase.GetCurrentMethod()?.ToString()}:AssignParametersToComponentsAsync");
                    // A part has no occurrences, so its parameters come straight from the data
                    // model and are keyed by the part's display name.
                    Dictionary<string, Dictionary<string, string>> exchangePartParamName = GetListOfParametersbyName(partDoc, exchangInfo);
                    resultCollection[doc] = exchangePartParamName;
                    return resultCollection;
                };
                return resultCollection;
            }
            catch (Exception exception)
            {
                StandardAddInServer.Logger.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// For each collected occurrence this finds its referenced document, picks the best
        /// matching element, and merges its parameters. Occurrences with no match get no entry. Any
        /// exception is logged and rethrown, so one bad occurrence aborts the whole lookup.
        /// </summary>
        internal Dictionary<string, Dictionary<string, string>> GetListOfParametersbyName(
            List<Element> allElements,
            ExchangeData exchangeInfo,
            DesignAsset[] designAssets,
            HashSet<Inventor.ComponentOccurrence> allOccurrences)
        {
            Dictionary<string, Dictionary<string, string>> pairs = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                if (exchangeInfo == null || allOccurrences == null || allElements == null || designAssets == null)
                {
                    return pairs;
                };

                foreach (Inventor.ComponentOccurrence? occurrence in allOccurrences)
                {
                    if (occurrence != null)
                    {
                        string occurrenceName = occurrence.Name;
                        string documentName = string.Empty;
                        Element? element = null;
                        // Only part and assembly occurrences are matched. Other definition types,
                        // and occurrences whose referenced document cannot be cast, are skipped by
                        // continue.
                        switch (occurrence.DefinitionDocumentType)
                        {
                            case Inventor.DocumentTypeEnum.kPartDocumentObject:
                                {
                                    Inventor.PartDocument tmpDoc = occurrence.ReferencedDocumentDescriptor.ReferencedDocument as Inventor.PartDocument;
                                    if (tmpDoc == null) continue;
                                    // The extension is removed so the file name can be compared
                                    // with element Ids and asset names. For example, a display
                                    // name of Bracket.ipt becomes Bracket.
                                    documentName = Path.GetFileNameWithoutExtension(tmpDoc.DisplayName);
                                    break;
                                }
                            case Inventor.DocumentTypeEnum.kAssemblyDocumentObject:
                                {
                                    Inventor.AssemblyDocument? tmpAsmDoc = occurrence.ReferencedDocumentDescriptor.ReferencedDocument as Inventor.AssemblyDocument;
                                    if (tmpAsmDoc == null) continue;
                                    documentName = Path.GetFileNameWithoutExtension(tmpAsmDoc.DisplayName);
                                    break;
                                }
                            default:
                                {
                                    continue;
                                }
                        }

                        //Need to identify the occrences whose part/assembly is replicate. Although, these parts/assemblies possess unique name and id,
                        //in total we can't consider it as a unique occurrence. E.g., If any changes are made in occurrences metadata, it will affect all the occurrences whose filename is same. 
                        //To unqiuely identify the occurrences whose filenmae is same, we are using further filtration on the bases on name, id and filename.
                        //But for some randome scenario we have to run a check and retrieve the data exchange metadata which matches with filename or occurrence name.

                        element = allElements.Where(e => (e.Name == occurrenceName && e.Id == documentName) || (e.asset?.OriginalSystemId == occurrenceName || e.Id == documentName) || e.Name == occurrenceName)?.OrderBy(e => (e.Name == occurrenceName && e.Id == documentName) ? 0 :
                                                    (e.Id == documentName) ? 1 : (e.asset?.OriginalSystemId == occurrenceName) ? 2 : 3).FirstOrDefault();
                        // The ranked query above accepts an element if its Name equals the
                        // occurrence name, its Id equals the file name, or its asset's
                        // OriginalSystemId equals the occurrence name. It then ranks the matches:
                        // 0 when both Name and Id match, 1 for an Id match only, 2 for an
                        // OriginalSystemId match, 3 for a Name match only. Example: for occurrence
                        // Bracket:2 in file Bracket, an element with Id Bracket (rank 1) beats one
                        // named Bracket:2 with another Id (rank 3). If nothing qualifies, the
                        // fallback takes the first element whose Name is a substring of the file
                        // name; an empty Name matches any file.
                        if (element == null)
                        {
                            element = allElements.Where(e => documentName.Contains(e.Name)).FirstOrDefault();
                        }
                        if (element != null)
                        {
                            // The design asset is matched by file name, not by occurrence name, so
                            // every occurrence of the same file shares the same asset.
                            var designAsset = designAssets?.FirstOrDefault(d => d.ObjectInfo.Name == documentName);


                            Dictionary<string, string> parameters = new Dictionary<string, string> ();
                            // The first value seen for a name wins, so element parameters override
                            // design-asset parameters with the same name. A null value is stored
                            // as null.
                            foreach (var parameter in GetAllParameters(element))
                            {
                                if (!string.IsNullOrEmpty(parameter.Name) && !parameters.ContainsKey(parameter.Name))
                                    parameters[parameter.Name] = parameter.Value?.ToString();
                            }
                            if (designAsset?.Parameters != null)
                            {
                                foreach (var parameter in designAsset?.Parameters)
                                {
                                    if (!string.IsNullOrEmpty(parameter.Name) && !parameters.ContainsKey(parameter.Name))
                                        parameters[parameter.Name] = parameter.ParameterValue?.ToString();
                                }
                            }

                            // Entries are keyed by occurrence name, so a later occurrence with the
                            // same Name replaces an earlier one.
                            pairs[occurrenceName] = parameters;
                        };
                    }
                }
                Autodesk.DataExchange.Insights.Metrics.StopTracking($"Stop: {MethodBase.GetCurrentMethod()?.ToString()}:GetListOfParameters");
                return pairs;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                throw;
            };
        }

        /// <summary>
        /// Takes every top-level parameter of the data model and keys the result by the part's full
        /// DisplayName, without removing the extension. Duplicate and empty names are handled as in
        /// the assembly version, with the first value winning.
        /// </summary>
        internal Dictionary<string, Dictionary<string, string>> GetListOfParametersbyName(
                  Inventor.PartDocument partDocument,
                  ElementDataModel exchangeInfo)
        {
            Dictionary<string, Dictionary<string, string>> pairs = new Dictionary<string, Dictionary<string, string>>();
            try
            {

                if (partDocument == null || exchangeInfo == null) return pairs;

                Dictionary<string, string> parameters = new Dictionary<string, string>();

                foreach (var parameter in exchangeInfo.Parameters)
                {
                    if (!string.IsNullOrEmpty(parameter.Name) && !parameters.ContainsKey(parameter.Name))
                        parameters[parameter.Name] = parameter.Value?.ToString();
                }

                pairs[partDocument.DisplayName] = parameters;
                return pairs;

            }
            catch (Exception ex)
            {

                StandardAddInServer.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Writes into the property sets of the document the occurrence references, so the values
        /// affect every occurrence of that file. The cache is found through the host document, and
        /// its entry is found through the occurrence's display name. Other definition types do
        /// nothing. Exceptions are logged and swallowed.
        /// </summary>
        public void AssignParameterToSelectedComponent(Inventor.Document document, Inventor.ComponentOccurrence componentOccurrence)
        {
            try
            {
                // A new map is needed here because AddParametersToDocument clears propertySet
                // without checking it for null.
                this.propertySet = new Dictionary<string, Inventor.PropertySet>();

                if (componentOccurrence.DefinitionDocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    if (componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument is Inventor.PartDocument partDoc)
                    {
                        this.DocumentSummaryPropertySet = partDoc.PropertySets["Inventor Document Summary Information"];
                        this.DesignTrackingPropertySet = partDoc.PropertySets["Design Tracking Properties"];
                        this.CustomPropertySet = partDoc.PropertySets["Inventor User Defined Properties"];
                        this.SummaryInformationPropertySet = partDoc.PropertySets["Inventor Summary Information"];
                        this.AddParametersToDocument(document, componentOccurrence._DisplayName);
                    }

                }
                else if (componentOccurrence.DefinitionDocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    if (componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument is Inventor.AssemblyDocument asmDoc)
                    {

                        this.DocumentSummaryPropertySet = asmDoc.PropertySets["Inventor Document Summary Information"];
                        this.DesignTrackingPropertySet = asmDoc.PropertySets["Design Tracking Properties"];
                        this.CustomPropertySet = asmDoc.PropertySets["Inventor User Defined Properties"];
                        this.SummaryInformationPropertySet = asmDoc.PropertySets["Inventor Summary Information"];
                        this.AddParametersToDocument(document, componentOccurrence._DisplayName);
                    }

                }
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error(e);
            }
        }

        /// <summary>
        /// Used for a standalone part: both the cache and the entry inside it are looked up by the
        /// part's DisplayName. Exceptions are logged and not rethrown, so a missing property set
        /// leaves the document unchanged.
        /// </summary>
        public void AssignParameterToSelectedImpComponent(Inventor.PartDocument partDoc)
        {
            try
            {
                this.propertySet = new Dictionary<string, Inventor.PropertySet>();

                DocumentSummaryPropertySet = partDoc.PropertySets["Inventor Document Summary Information"];
                DesignTrackingPropertySet = partDoc.PropertySets["Design Tracking Properties"];
                CustomPropertySet = partDoc.PropertySets["Inventor User Defined Properties"];
                SummaryInformationPropertySet = partDoc.PropertySets["Inventor Summary Information"];
                propertySet.Clear();
                {
                    propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
                    propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
                    propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);

                };
                BatchCollector = new PropertyBatchCollector();

                DocumentPropertyCacheManager cacheManager = ConnectorInventorModel.PropertyCacheManager;
                ExchangePropertyCache? cache = cacheManager.FindDocumentCacheByDisplayName(partDoc.DisplayName);
                // When no cache exists for this document, a non-empty restored cache is used
                // instead.
                if (cache == null && cacheManager.RestoredCache.Count > 0)
                {
                    cache = cacheManager.RestoredCache;
                }

                // If no properties are stored under this name, ApplyTo is skipped and the document
                // is left unchanged.
                if (cache != null && cache.TryGetProperties(partDoc.DisplayName, out Dictionary<string, string>? parameters))
                {
                    foreach (var param in parameters)
                    {
                        this.ValidateAndAddProperty(param.Key, param.Value, propertySet);
                    }
                    BatchCollector.ApplyTo(SummaryInformationPropertySet, DocumentSummaryPropertySet, DesignTrackingPropertySet, CustomPropertySet);
                }
            }
            catch (Exception e)
            {
                StandardAddInServer.Logger.Error(e);
            }
        }
        /// <summary>
        /// Expects propertySet to be non-null and the four set properties to be assigned already.
        /// It has no exception handling of its own, so failures reach the caller's catch.
        /// </summary>
        internal void AddParametersToDocument(Inventor.Document document, string name)
        {
            this.propertySet.Clear();
            {
                this.propertySet.Add("Inventor Summary Information", SummaryInformationPropertySet);
                this.propertySet.Add("Inventor Document Summary Information", DocumentSummaryPropertySet);
                this.propertySet.Add("Design Tracking Properties", DesignTrackingPropertySet);

            };
            BatchCollector = new PropertyBatchCollector();

            DocumentPropertyCacheManager cacheManager = ConnectorInventorModel.PropertyCacheManager;
            // The per-document cache is looked up by the host document's name, while the entry
            // inside it is looked up by the name argument. The restored cache again serves as the
            // fallback.
            ExchangePropertyCache? cache = cacheManager.FindDocumentCacheByDisplayName(document.DisplayName);
            if (cache == null && cacheManager.RestoredCache.Count > 0)
            {
                cache = cacheManager.RestoredCache;
            }

            // ApplyTo runs only when cached properties exist for the name, so an unknown name
            // leaves the property sets untouched.
            if (cache != null && cache.TryGetProperties(name, out Dictionary<string, string>? parameters))
            {
                foreach (var param in parameters)
                {
                    this.ValidateAndAddProperty(param.Key, param.Value, this.propertySet);
                }
                BatchCollector.ApplyTo(SummaryInformationPropertySet, DocumentSummaryPropertySet, DesignTrackingPropertySet, CustomPropertySet);
            }
        }
    }
}
