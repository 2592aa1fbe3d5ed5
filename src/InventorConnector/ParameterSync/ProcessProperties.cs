/*
 * Reads Inventor part, assembly and occurrence properties into a NameValueCollection, then turns
 * each key/value pair into a custom parameter and writes it into an ElementDataModel as a type
 * parameter, an instance parameter on an Element, or a model-level parameter. Each value's type is
 * inferred from its string: bool first, then double, otherwise the string itself. For each key, a
 * parameter that already exists is updated in place, and missing ones are collected and created
 * afterwards. Most failures are logged per key and then skipped, so one bad property does not stop
 * the rest. The class has no fields, so calls share no state and need no particular order.
 */
using System;
using Autodesk.DataExchange;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Collections;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.Parameters;
using Inventor;
using InventorConnector.CADFramework.Models;

using Parameter = Autodesk.DataExchange.DataModels.Parameter;


namespace InventorConnector.ParameterSync
{
    public class ProcessProperties
    {
        /// <summary>
        /// Builds a definition for every key first. Then, for each key, it either updates the type
        /// parameter already held under `type` or queues the matching definition. Queued
        /// definitions are created after the loop. It returns the "Revit Category" entry of the
        /// collection, or string.Empty when the collection is null or anything fails.
        /// </summary>
        public async Task<string> AddTypeParameterAsync(string type, NameValueCollection nameValueCollection, Element element, ElementDataModel elementDataModel)
        {
            try
            {
                if (nameValueCollection != null)
                {
                    // Definitions are built for all keys, including ones that will only be
                    // updated, because GetParametersToCreate picks from this set by name. If the
                    // set is empty, nothing is updated or created at all, even for parameters that
                    // already exist.
                    var parameters = await CreateAllParameterDefinitionsAsync(nameValueCollection).ConfigureAwait(false);

                    if (parameters != null && parameters.Any())
                    {
                        try
                        {
                            var parametersToCreate = new List<IParameter>();

                            //to find the type parameter
                            foreach (string rhparam in nameValueCollection.AllKeys)
                            {
                                // The try is per key, so a failed lookup or update is logged and
                                // the loop moves on to the next key.
                                try
                                {
                                    var existingParameter = elementDataModel.FindTypeParameter(type, rhparam.ToString());

                                    if (existingParameter != null)
                                    {
                                        UpdateExistingTypeParameter(nameValueCollection, rhparam, elementDataModel, type, existingParameter);
                                    }
                                    else
                                    {
                                        GetParametersToCreate(nameValueCollection, rhparam, parameters, parametersToCreate);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    StandardAddInServer.Logger?.Error($"Failed to update parameter '{rhparam}': {ex.Message}", nameof(AddTypeParameterAsync));
                                }
                            }

                            //if the without updating the parameter to create any params exists
                            if (parametersToCreate.Any())
                            {
                                // Create type parameters for the element
                                foreach (var parameterToCreate in parametersToCreate)
                                {
                                    // Each creation is awaited on its own, so an "already exists"
                                    // conflict skips just that parameter while the rest are still
                                    // created. Any other exception goes to the catch below, which
                                    // logs and rethrows.
                                    try
                                    {
                                        await elementDataModel.CreateTypeParameterAsync(type, parameterToCreate);
                                    }
                                    catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                    {
                                        StandardAddInServer.Logger?.Warning(
                                            $"Type parameter '{parameterToCreate.Name}' already exists; skipping.",
                                            nameof(AddTypeParameterAsync));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            StandardAddInServer.Logger?.Error($"Error in parameter operations: {ex.Message}", nameof(AddTypeParameterAsync));
                            // The rethrow is caught by the outermost catch, so the caller receives
                            // string.Empty rather than an exception.
                            throw;
                        }
                    }
                    else
                    {
                        StandardAddInServer.Logger?.Warning("No parameters were created from the collection", nameof(AddTypeParameterAsync));
                    }

                    // The NameValueCollection indexer returns null for a missing key. For example,
                    // a collection holding "Revit Category"="Walls" returns "Walls", and one
                    // without that key returns null.
                    return nameValueCollection["Revit Category"];
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in adding parameter to element: {ex.Message}", nameof(AddTypeParameterAsync));
                return string.Empty;
            }
        }

        /// <summary>
        /// Queues the definition whose Name equals the key exactly, with ordinal string equality,
        /// but only when the key's value is non-empty. A key that CreateAllParameterDefinitions
        /// skipped as invalid or duplicate has no definition here, so it only produces the warning.
        /// </summary>
        internal void GetParametersToCreate(NameValueCollection nameValueCollection, string rhparam, IEnumerable<IParameter> parameters, List<IParameter> parametersToCreate)
        {
            // Get returns null for a missing key. For a key added more than once, it returns the
            // values joined by commas. The `?? ""` turns null into an empty string before the
            // emptiness test.
            if (!string.IsNullOrEmpty(nameValueCollection.Get(rhparam) ?? ""))
            {
                // Find a parameter
                var parameterToCreate = parameters.FirstOrDefault(p => p.Name == rhparam.ToString());
                if (parameterToCreate != null)
                {
                    parametersToCreate.Add(parameterToCreate);
                }
                else
                {
                    StandardAddInServer.Logger?.Warning($"Parameter definition not found for: {rhparam}", nameof(GetParametersToCreate));
                }
            }
            else
            {
                StandardAddInServer.Logger?.Debug($"Skipping parameter with empty value: {rhparam}", nameof(GetParametersToCreate));
            }
        }
        /// <summary>
        /// Infers the value's type from its string and writes it by SchemaId under the given type
        /// name. An empty value leaves the parameter untouched. An ArgumentException is logged and
        /// ends the method, so the debug line is written only after a successful update. Other
        /// exceptions reach the per-key catch in AddTypeParameterAsync.
        /// </summary>
        public void UpdateExistingTypeParameter(NameValueCollection nameValueCollection, string rhparam, ElementDataModel elementDataModel, string type, IParameter existingParameter)
        {
            var parameterValue = nameValueCollection.Get(rhparam) ?? "";
            if (!string.IsNullOrEmpty(parameterValue))
            {
                // The inferred value is typed as object, and holding it as dynamic makes the
                // constructor call below bind at run time to the actual bool, double or string.
                dynamic parameterValueType = GetDataTypeFromStringValue(parameterValue);
                try
                {
                    //update
                    ParameterDataType param = new ParameterDataType(parameterValueType);
                    elementDataModel.UpdateTypeParameter(type, existingParameter.SchemaId, param);
                }
                catch (ArgumentException ex)
                {
                    StandardAddInServer.Logger?.Error($"Invalid parameter value type for '{rhparam}': {ex.Message}", nameof(UpdateExistingTypeParameter));
                    return;
                }
                StandardAddInServer.Logger?.Debug($"Updated parameter: {rhparam} = {parameterValue}", nameof(UpdateExistingTypeParameter));
            }
        }
        /// <summary>
        /// Same flow as UpdateExistingTypeParameter, except the update is written straight onto the
        /// Element by SchemaId with no type scope. Other exceptions reach the per-key catch in
        /// AddInstanceParameterAsync.
        /// </summary>
        public void UpdateExistingInstanceParameter(NameValueCollection nameValueCollection, string rhparam, Element element, IParameter existingParameter)
        {
            var parameterValue = nameValueCollection.Get(rhparam) ?? "";
            if (!string.IsNullOrEmpty(parameterValue))
            {
                // Update param as needed
                dynamic parameterValueType = GetDataTypeFromStringValue(parameterValue);
                try
                {
                    ParameterDataType param = new ParameterDataType(parameterValueType);
                    element.UpdateInstanceParameter(existingParameter.SchemaId, param);
                }
                catch (ArgumentException ex)
                {
                    StandardAddInServer.Logger?.Error($"Invalid parameter value type for '{rhparam}': {ex.Message}", nameof(UpdateExistingInstanceParameter));
                    return;
                }
                StandardAddInServer.Logger?.Debug($"Updated parameter: {rhparam} = {parameterValue}", nameof(UpdateExistingInstanceParameter));
            }
        }

        /// <summary>
        /// When the element already has instance parameters, each key is updated or queued, and the
        /// queued definitions are created in a single batch call. When it has none, every
        /// definition is created in one call with no per-key lookup. Its return value and error
        /// handling match AddTypeParameterAsync.
        /// </summary>
        public async Task<string> AddInstanceParameterAsync(NameValueCollection nameValueCollection, Element element)
        {
            try
            {
                if (nameValueCollection != null)
                {
                    var parameters = await CreateAllParameterDefinitionsAsync(nameValueCollection).ConfigureAwait(false);

                    if (parameters != null && parameters.Any())
                    {
                        try
                        {
                            // This test picks the path. For example, an element with zero instance
                            // parameters takes the else branch, and all definitions are created,
                            // including those whose value was empty, because the empty-value
                            // filter in GetParametersToCreate is only used on this branch.
                            if (element.InstanceParameters.Any())
                            {
                                //if parameters exist then make required changes.
                                var parametersToCreate = new List<IParameter>();

                                //to find the instance parameter if already exists
                                foreach (string rhparam in nameValueCollection.AllKeys)
                                {
                                    try
                                    {
                                        var existingParameter = element.FindInstanceParameter(rhparam.ToString());

                                        if (existingParameter != null)
                                        {
                                            UpdateExistingInstanceParameter(nameValueCollection, rhparam, element, existingParameter);
                                        }
                                        else
                                        {
                                            GetParametersToCreate(nameValueCollection, rhparam, parameters, parametersToCreate);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        StandardAddInServer.Logger?.Error($"Failed to update parameter '{rhparam}': {ex.Message}", nameof(AddInstanceParameterAsync));
                                    }
                                }

                                //if the without updating the parameter to create any params exists
                                if (parametersToCreate.Any())
                                {
                                    // Create instance parameters for the element
                                    try
                                    {
                                        // Creation is one batch call. An "already exists"
                                        // ArgumentException is logged as a warning and the method
                                        // goes on to return the category.
                                        await element.CreateInstanceParametersAsync(parametersToCreate).ConfigureAwait(false);
                                    }
                                    catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                    {
                                        StandardAddInServer.Logger?.Warning("Some instance parameters already exist, attempting individual creation", nameof(AddInstanceParameterAsync));
                                    }
                                }
                            }
                            else
                            {
                                // Create instance parameters for the element
                                try
                                {
                                    await element.CreateInstanceParametersAsync(parameters).ConfigureAwait(false);
                                }
                                catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                {
                                    StandardAddInServer.Logger?.Warning("Some instance parameters already exist, attempting individual creation", nameof(AddInstanceParameterAsync));
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            StandardAddInServer.Logger?.Error($"Error in bulk parameter operations: {ex.Message}", nameof(AddInstanceParameterAsync));
                            throw;
                        }
                    }
                    else
                    {
                        StandardAddInServer.Logger?.Warning("No parameters were created from the collection", nameof(AddInstanceParameterAsync));
                    }

                    return nameValueCollection["Revit Category"];
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in adding parameter to element: {ex.Message}", nameof(AddInstanceParameterAsync));
                return string.Empty;
            }
        }
        /// <summary>
        /// Reads properties from the document the occurrence references, not from the occurrence
        /// itself. Only assembly and part definition types are read. Any other type, or a
        /// referenced document that does not match the expected interface, yields an empty
        /// collection. Exceptions are logged and also give an empty collection.
        /// </summary>
        public NameValueCollection InvParameterList(Inventor.ComponentOccurrence componentOccurrence)
        {

            try
            {
                NameValueCollection parameterList = new NameValueCollection();

                if (componentOccurrence != null)
                {
                    switch (componentOccurrence.DefinitionDocumentType)
                    {
                        case DocumentTypeEnum.kAssemblyDocumentObject:

                            if (componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument is AssemblyDocument assemblyDocument)
                            {
                                parameterList = InventorProcessProperties.PropertyData(assemblyDocument);
                            }

                            break;

                        case DocumentTypeEnum.kPartDocumentObject:

                            if (componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument is PartDocument partDocument)
                            {
                                parameterList = InventorProcessProperties.PropertyData(partDocument);
                            }

                            break;

                    }
                }

                return parameterList;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, nameof(InvParameterList));
                return new NameValueCollection();
            }
        }

        /// <summary>
        /// A null document gives an empty collection without logging, and exceptions from reading
        /// properties are logged and also give an empty collection.
        /// </summary>
        public NameValueCollection InvParameterList(PartDocument partDocument)
        {
            try
            {
                if (partDocument != null)
                {
                    return InventorProcessProperties.PropertyData(partDocument);
                }
                return new NameValueCollection();
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, nameof(InvParameterList));
                return new NameValueCollection();
            }
        }

        /// <summary>
        /// Unlike the part overload, a null document is logged as an error before the empty
        /// collection is returned.
        /// </summary>
        public NameValueCollection InvParameterList(AssemblyDocument assemDocument)
        {
            try
            {

                if (assemDocument is null)
                {
                    StandardAddInServer.Logger.Error("AssemblyDocument is null", nameof(InvParameterList));
                    return new NameValueCollection();
                }

                return InventorProcessProperties.PropertyData(assemDocument);
            }

            catch (Exception ex)
            {

                StandardAddInServer.Logger.Error(ex.Message, nameof(InvParameterList));
                return new NameValueCollection();
            }
        }

        /// <summary>
        /// Takes the key from invparam's ToString, looks up its value through the
        /// InventorProcessProperties helper, infers the value's type, and builds the parameter
        /// structure. It returns null on any failure, so CreateAllParameterDefinitions counts a
        /// failure instead of stopping.
        /// </summary>
        public Parameter CreateParameterDefinition(object invparam, NameValueCollection parameterCreateList)
        {
            try
            {
                string paramKey = invparam?.ToString();
                // Get the parameter value
                string paramValue = InventorProcessProperties.GetElementParameterValueByKeyForParameters(parameterCreateList, paramKey);

                // Determine data type based on value
                dynamic dataType = GetDataTypeFromStringValue(paramValue);

                // Create the parameter structure with full null checking
                Parameter paramStruct = CustomParameterStructureAccordingToDataType(invparam, dataType);

                if (paramStruct == null)
                {
                    StandardAddInServer.Logger?.Error($"Failed to create parameter structure for: {paramKey}", nameof(CreateParameterDefinition));
                    return null;
                }

                StandardAddInServer.Logger?.Debug($"Successfully created parameter definition for: {paramKey}", nameof(CreateParameterDefinition));
                return paramStruct;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(
                    $"Unexpected error creating parameter definition for '{invparam}': {ex.Message}",
                    nameof(CreateParameterDefinition));
                return null;
            }
        }
        /// <summary>
        /// Order matters: bool is tried before double, and anything else is returned unchanged. For
        /// example, "True" gives bool true, "12.5" gives double 12.5, and "12 mm" stays a string.
        /// bool.TryParse ignores case, and double.TryParse without a provider uses the current
        /// culture. A null input fails both parses and is returned as null.
        /// </summary>
        public object GetDataTypeFromStringValue(string parameterStringValue)
        {

            try
            {
                if (bool.TryParse(parameterStringValue, out bool isBool))
                {
                    return isBool;
                }
                if (double.TryParse(parameterStringValue, out double dblValue))
                {
                    return dblValue;
                }
                else
                {
                    return parameterStringValue;
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in getting the data type of parameter: {ex.Message}", nameof(GetDataTypeFromStringValue));
            }

            return parameterStringValue;
        }
        /// <summary>
        /// Uses the key's ToString as name and sample text and appends "-Custom Parameter" for the
        /// description. For example, key "Material" gives the description "Material-Custom
        /// Parameter". The parameter is writable, flagged as custom, and placed in the Model group.
        /// The dynamic cast picks the Parameter constructor by the value's runtime type. A null key
        /// throws, and every caller catches that.
        /// </summary>
        public Parameter CustomParameterStructureAccordingToDataType(object rhparam, object parameterValue)
        {

            // Create the structure of the parameter and its value as per the value datatype
            return new Parameter(rhparam.ToString(), (dynamic)parameterValue)
            {
                Name = rhparam.ToString(),
                SampleText = rhparam.ToString(),
                Description = rhparam + "-Custom Parameter",
                ReadOnly = false,
                GroupID = Group.Model.DisplayName(),
                IsCustomParameter = true
            };
        }
        /// <summary>
        /// Reads the part document's properties, then creates or updates one model-level parameter
        /// per key. An empty collection does nothing.
        /// </summary>
        public async Task AddParameterAsync(PartDocument partDocument, ElementDataModel elementDataModel)
        {
            try
            {
                var parameterCreateList = InvParameterList(partDocument);

                if (parameterCreateList.Count > 0)
                {
                    // Enumerating a NameValueCollection yields its keys as strings, so rhparam is
                    // the key and its value is looked up inside CreateCustomParameter.
                    foreach (var rhparam in parameterCreateList)
                    {
                        // The try is per key, so one key's failure is logged and the remaining
                        // keys are still processed.
                        try
                        {
                            await CreateCustomParameter(partDocument.DisplayName, elementDataModel, rhparam, parameterCreateList).ConfigureAwait(false);
                        }
                        catch (Exception ex)
                        {
                            StandardAddInServer.Logger.Error($"Failed to create parameter {rhparam?.ToString() ?? "unknown"}: {ex.Message}", nameof(AddParameterAsync));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in getting list of parameters: {ex.Message}", nameof(AddParameterAsync));
            }
        }

        /// <summary>
        /// Same flow as the part overload, but it reads the assembly document. An empty collection
        /// makes the loop run zero times.
        /// </summary>
        public async Task AddParameterAsync(AssemblyDocument assemDocument, ElementDataModel elementDataModel)
        {
            try
            {
                var parameterCreateList = InvParameterList(assemDocument);
                if (parameterCreateList != null)
                {
                    foreach (var rhparam in parameterCreateList)
                    {
                        try
                        {
                            await CreateCustomParameter(assemDocument.DisplayName, elementDataModel, rhparam, parameterCreateList).ConfigureAwait(false);
                        }
                        catch (Exception ex)
                        {
                            // A per-key failure is logged with the whole exception and the loop
                            // goes on.
                            StandardAddInServer.Logger.Error(ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in adding the parameters to datamodel: {ex.Message}", nameof(AddParameterAsync));
            }
        }

        /// <summary>
        /// Builds the typed parameter for one key. It then looks in elementDataModel.Parameters for
        /// a parameter with the same name: a match is updated by SchemaId with the new value, and
        /// otherwise the parameter is added. Errors are logged rather than thrown.
        /// </summary>
        public async Task CreateCustomParameter(string typeName, ElementDataModel elementDataModel, object rhparam, NameValueCollection parameterCreateList)
        {
            try
            {
                //Get Parameter Value
                string paramValue = InventorProcessProperties.GetElementParameterValueByKeyForParameters(
                    parameterCreateList, rhparam.ToString());

                //checking data type
                dynamic datatypeOfParamValue = GetDataTypeFromStringValue(paramValue);

                Parameter customParameter = null;

                customParameter = CustomParameterStructureAccordingToDataType(rhparam, datatypeOfParamValue);

                if (customParameter is null)
                {
                    StandardAddInServer.Logger.Warning("Custom parameter is null, skipping parameter processing", nameof(CreateCustomParameter));
                    return;
                }


                // Check if parameter already exists
                var existingParameter = elementDataModel.Parameters.FirstOrDefault(s => s.Name == customParameter.Name);
                try
                {
                    if (existingParameter is not null)
                    {
                        // Update existing parameter
                        elementDataModel.UpdateParameter(existingParameter.SchemaId, customParameter._value);
                    }
                    else
                    {
                        // Add new parameter
                        await elementDataModel.AddParameterAsync(customParameter);
                    }
                }
                catch (Exception ex)
                {
                    // The log names the branch that failed, "updating" or "adding", using the same
                    // test that chose it.
                    var operation = existingParameter is not null ? "updating" : "adding";
                    StandardAddInServer.Logger.Error(
                        $"Error {operation} parameter '{customParameter?.Name}': {ex.Message}",
                        nameof(CreateCustomParameter));
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, nameof(CreateCustomParameter));
            }
        }



        /// <summary>
        /// Turns every key into a definition, in AllKeys order. It skips keys that fail the name
        /// check and keys already seen, then counts successes, failures and duplicates for the
        /// summary log. For example, keys "Part Number"="A-1" and "Mass"="2.5" give a string and a
        /// double definition, with Success: 2. A null collection throws at AllKeys, before the
        /// loop, and the callers check for null first.
        /// </summary>
        public IEnumerable<IParameter> CreateAllParameterDefinitions(NameValueCollection parameterCreateList)
        {
            List<IParameter> parameters = new List<IParameter>();
            // The ordinal comparer keeps keys that differ only in case as separate names.
            var seenParameterNames = new System.Collections.Generic.HashSet<string>(System.StringComparer.Ordinal);
            int successCount = 0;
            int failureCount = 0;
            int duplicateCount = 0;

            foreach (string rhparam in parameterCreateList.AllKeys)
            {
                try
                {
                    // Defense: skip keys whose name fails sanity check (likely encoding-corrupt).
                    if (!InventorProcessProperties.IsValidPropertyName(rhparam))
                    {
                        failureCount++;
                        StandardAddInServer.Logger?.Warning(
                            $"Skipping parameter with invalid/corrupted name (length {rhparam?.Length})",
                            nameof(CreateAllParameterDefinitions));
                        continue;
                    }

                    // Skip duplicates by name. This guards against cases where the
                    // upstream NameValueCollection itself contains the same key twice
                    // (for example non-ASCII culture-mangled parameter names that map
                    // to the same displayed string).
                    if (!seenParameterNames.Add(rhparam))
                    {
                        duplicateCount++;
                        StandardAddInServer.Logger?.Warning(
                            $"Skipping duplicate parameter name: '{rhparam}'",
                            nameof(CreateAllParameterDefinitions));
                        continue;
                    }

                    // A null result means CreateParameterDefinition already logged the error, so
                    // here it is only counted and logged as a warning.
                    var paramDefinition = CreateParameterDefinition(rhparam, parameterCreateList);
                    if (paramDefinition != null)
                    {
                        parameters.Add(paramDefinition);
                        successCount++;
                    }
                    else
                    {
                        failureCount++;
                        StandardAddInServer.Logger?.Warning(
                            $"Failed to create parameter for key: {rhparam}",
                            nameof(CreateAllParameterDefinitions));
                    }
                }
                catch (Exception ex)
                {
                    failureCount++;
                    StandardAddInServer.Logger?.Error(
                        $"Error creating parameter for key '{rhparam}': {ex.Message}",
                        nameof(CreateAllParameterDefinitions));
                }
            }

            // The duplicate summary is logged only when at least one key was skipped this way.
            if (duplicateCount > 0)
            {
                StandardAddInServer.Logger?.Warning(
                    $"CreateAllParameterDefinitions: {duplicateCount} duplicate parameter name(s) skipped. " +
                    $"This may indicate encoding corruption of non-ASCII property names.",
                    nameof(CreateAllParameterDefinitions));
            }

            StandardAddInServer.Logger?.Debug(
                $"CreateAllParameterDefinitions completed. Success: {successCount}, Failures: {failureCount}, Duplicates: {duplicateCount}",
                nameof(CreateAllParameterDefinitions));

            return parameters;
        }
        /// <summary>
        /// Calls the synchronous version directly and awaits nothing, so the returned task is
        /// already complete when the caller gets it.
        /// </summary>
        public async Task<IEnumerable<IParameter>> CreateAllParameterDefinitionsAsync(NameValueCollection parameterCreateList)
        {
            return CreateAllParameterDefinitions(parameterCreateList);
        }
        /// <summary>
        /// Reads the occurrence's own properties from its first property set, since Inventor
        /// collections count from 1, and only when occurrence property sets are enabled. Each value
        /// is stored as its ToString. Any exception, including a property whose Value is null,
        /// discards everything gathered so far and returns an empty collection.
        /// </summary>
        public NameValueCollection InvInstanceParameterList(Inventor.ComponentOccurrence componentOccurrence)
        {
            try
            {
                NameValueCollection rhinonameValueCollection = new NameValueCollection();


                if (componentOccurrence != null)
                {
                    if (componentOccurrence.OccurrencePropertySets != null && componentOccurrence.OccurrencePropertySetsEnabled == true)
                    {
                        foreach (Property property in componentOccurrence.OccurrencePropertySets[1])
                        {
                            // Defense: skip properties whose DisplayName is corrupted by
                            // non-ASCII encoding issues.
                            if (InventorProcessProperties.IsValidPropertyName(property.DisplayName))
                            {
                                // Add appends rather than replaces. If two properties share a
                                // DisplayName, Get later returns both values joined by a comma.
                                rhinonameValueCollection.Add(property.DisplayName, property.Value.ToString());
                            }
                            else
                            {
                                StandardAddInServer.Logger?.Warning(
                                    $"Skipping occurrence property with corrupted DisplayName (length {property.DisplayName?.Length}). " +
                                    $"Non-ASCII encoding issue suspected.",
                                    nameof(InvInstanceParameterList));
                            }
                        }                      
                    }
                }
                return rhinonameValueCollection;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Warning("No Instance Properties are available: " + ex.Message, nameof(InvInstanceParameterList));
                return new NameValueCollection();
            }
        }
    }
}
