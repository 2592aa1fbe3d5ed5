using Autodesk.DataExchange;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.Parameters;
using Inventor;
using Inventor24CADUtility.Models;
using CADFramework.InventorSync.AddIn;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Parameter = Autodesk.DataExchange.DataModels.Parameter;
using Path = System.IO.Path;

namespace InvAddIn.UserData
{
    /// <summary>
    /// Turns Inventor property collections into DataExchange parameters, either as type or instance
    /// parameters on an element or as parameters of an element data model. Most failures are logged
    /// and swallowed per key, so one bad property does not stop the others.
    /// </summary>
    public class ProcessProperties
    {
        /// <summary>
        /// Adds type parameters to an element's data model asynchronously.
        /// Creates parameter definitions from the provided name-value collection and adds them as type parameters.
        /// </summary>
        /// <param name="typeName">The type name/identifier for the parameters.</param>
        /// <param name="nameValueCollection">Collection of parameter names and their values.</param>
        /// <param name="element">The element that contains the parameters.</param>
        /// <param name="elementDataModel">The target data model to which parameters will be added.</param>
        /// <returns>The 'Category' value from the collection if present, otherwise returns string.Empty. Returns string.Empty if an exception occurs.</returns>
        public async Task<string> AddTypeParameterAsync(string typeName, NameValueCollection nameValueCollection, Element element, ElementDataModel elementDataModel)
        {
            try
            {
                if (nameValueCollection != null)
                {
                    // Definitions are built for every key, including keys whose value is empty;
                    // the branch below decides which of them are used.
                    var parameters = await CreateAllParameterDefinitionsAsync(nameValueCollection).ConfigureAwait(false);

                    if (parameters != null && parameters.Any())
                    {
                        try
                        {
                            // Whether the element has any type parameters only picks the path.
                            // With none, every definition is created, including empty-valued ones.
                            // With some, each key is checked on its own: existing ones are updated
                            // and empty values are skipped.
                            if (element.TypeParameters.Any())
                            {
                                // Element has existing type parameters, update or add selectively
                                var newParameters = new List<IParameter>();

                                foreach (var rhparam in nameValueCollection.AllKeys)
                                {
                                    try
                                    {
                                        // Check if parameter already exists as type parameter
                                        var existingParam = elementDataModel.FindTypeParameter(Path.GetFileNameWithoutExtension(typeName), rhparam.ToString());

                                        if (existingParam != null)
                                        {
                                            // Parameter exists, update its value
                                            var paramValue = nameValueCollection.Get(rhparam);
                                            // An existing parameter whose incoming value is empty
                                            // keeps its current value rather than being cleared.
                                            if (!string.IsNullOrEmpty(paramValue))
                                            {
                                                // The value is reparsed to bool, double or string.
                                                // Because it is dynamic, the ParameterDataType
                                                // constructor overload is chosen at run time from
                                                // that type.
                                                dynamic dataType = GetDataTypeFromStringValue(paramValue);
                                                try
                                                {
                                                    var paramDataType = new ParameterDataType(dataType);
                                                    elementDataModel.UpdateTypeParameter(
                                                          Path.GetFileNameWithoutExtension(typeName),
                                                          existingParam.SchemaId,
                                                          paramDataType);
                                                }
                                                catch (ArgumentException ex)
                                                {
                                                    InventorConnector2027.StandardAddInServer.Logger?.Error(
                                                        $"Invalid parameter value type for '{rhparam}': {ex.Message}", "AddTypeParameterAsync");
                                                    // Continue processing other parameters instead of failing the entire operation
                                                    continue;
                                                }
                                                InventorConnector2027.StandardAddInServer.Logger?.Debug(
                                                    $"Updated parameter: {rhparam} = {paramValue}", "AddTypeParameterAsync");
                                            }

                                            continue; // Skip to next parameter, don't add to new list
                                        }

                                        // Parameter doesn't exist, find its definition to add it
                                        if (!string.IsNullOrEmpty(nameValueCollection.Get(rhparam)))
                                        {
                                            // Definitions carry their key as Name, so a miss here
                                            // only happens when building the definition for this
                                            // key failed.
                                            var paramDefinition = parameters.FirstOrDefault(p => p.Name == rhparam.ToString());
                                            if (paramDefinition != null)
                                            {
                                                newParameters.Add(paramDefinition);
                                            }
                                            else
                                            {
                                                InventorConnector2027.StandardAddInServer.Logger?.Warning(
                                                    $"Parameter definition not found for: {rhparam}", "AddTypeParameterAsync");
                                            }
                                        }
                                        else
                                        {
                                            InventorConnector2027.StandardAddInServer.Logger?.Debug(
                                                $"Skipping parameter with empty value: {rhparam}", "AddTypeParameterAsync");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        InventorConnector2027.StandardAddInServer.Logger?.Error(
                                            $"Failed to update parameter '{rhparam}': {ex.Message}", "AddTypeParameterAsync");
                                        // Continue processing other parameters
                                    }
                                }

                                // Add only the new parameters that don't exist
                                if (newParameters.Any())
                                {
                                    // Add each new parameter individually using the available methods
                                    try
                                    {
                                        // Type parameters are created one at a time under the same
                                        // file stem used for lookup. The first ArgumentException
                                        // whose message contains "already exists" ends this loop,
                                        // so entries after it in newParameters are not created in
                                        // this call.
                                        foreach (var newParam in newParameters)
                                        {
                                            await elementDataModel.CreateTypeParameterAsync(Path.GetFileNameWithoutExtension(typeName), newParam);
                                        }
                                    }
                                    catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                    {
                                        InventorConnector2027.StandardAddInServer.Logger?.Warning(
                                            "Some instance parameters already exist, attempting individual creation", "AddTypeParameterAsync");
                                    }
                                }
                            }
                            else
                            {
                                // Element has no existing type parameters, add all parameters
                                try
                                {
                                    foreach (var param in parameters)
                                    {
                                        // The first ArgumentException containing "already exists"
                                        // ends this loop, and the remaining definitions are not
                                        // created in this call. Any other exception goes to the
                                        // catch below and is rethrown.
                                        await elementDataModel.CreateTypeParameterAsync(Path.GetFileNameWithoutExtension(typeName), param);
                                    }
                                }
                                catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                {
                                    InventorConnector2027.StandardAddInServer.Logger?.Warning(
                                        "Some instance parameters already exist, attempting individual creation", "AddTypeParameterAsync");
                                }
                            }
                        }
                        catch (Exception paramEx)
                        {
                            InventorConnector2027.StandardAddInServer.Logger?.Error(
                                $"Error in parameter operations: {paramEx.Message}", "AddTypeParameterAsync");
                            // The rethrow lands in the outer catch, which logs and returns
                            // string.Empty. The caller gets no exception from this method and
                            // receives the same value as for a null collection.
                            throw; // Re-throw if it's not an "already exists" issue
                        }
                    }
                    else
                    {
                        InventorConnector2027.StandardAddInServer.Logger?.Warning(
                            "No parameters were created from the collection", "AddTypeParameterAsync");
                    }

                    // Returns null, not string.Empty, when the collection has no "Category" key.
                    // If several values were added under that key, they come back comma-joined.
                    // This happens even when no parameters were created or some of them failed.
                    return nameValueCollection["Category"];
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    string.Format("Error in adding parameter to element: {0}", ex.Message), "AddTypeParameterAsync");
                return string.Empty;
            }

        }

        /// <summary>
        /// Adds instance parameters to an element's data model asynchronously.
        /// Creates parameter definitions from the provided name-value collection and adds them as instance parameters.
        /// </summary>
        /// <param name="nameValueCollection">Collection of parameter names and their values.</param>
        /// <param name="element">The element to which instance parameters will be added.</param>
        /// <returns>The 'Category' value from the collection if present, otherwise returns string.Empty. Returns string.Empty if an exception occurs.</returns>
        public async Task<string> AddInstanceParameterAsync(NameValueCollection nameValueCollection, Element element)
        {
            try
            {
                if (nameValueCollection != null)
                {
                    IEnumerable<IParameter> parameters = await CreateAllParameterDefinitionsAsync(nameValueCollection).ConfigureAwait(false);

                    if (parameters != null && parameters.Any())
                    {
                        try
                        {
                            if (element.InstanceParameters.Any())
                            {
                                // Element has existing instance parameters, update or add selectively
                                var newParameters = new List<IParameter>();

                                foreach (var rhparam in nameValueCollection.AllKeys)
                                {
                                    try
                                    {
                                        // Check if parameter already exists
                                        var existingParam = element.FindInstanceParameter(rhparam.ToString());

                                        if (existingParam != null)
                                        {
                                            // Parameter exists, update its value
                                            var paramValue = nameValueCollection.Get(rhparam);
                                            if (!string.IsNullOrEmpty(paramValue))
                                            {
                                                // The value is reparsed to bool, double or string,
                                                // and the ParameterDataType overload is resolved at
                                                // run time from that type. An ArgumentException
                                                // skips only this key.
                                                dynamic dataType = GetDataTypeFromStringValue(paramValue);
                                                try
                                                {
                                                    var paramDataType = new ParameterDataType(dataType);
                                                    element.UpdateInstanceParameter(existingParam.SchemaId, paramDataType);
                                                }
                                                catch (ArgumentException ex)
                                                {
                                                    InventorConnector2027.StandardAddInServer.Logger?.Error(
                                                        $"Invalid parameter value type for '{rhparam}': {ex.Message}", "AddInstanceParameterAsync");
                                                    // Continue processing other parameters instead of failing the entire operation
                                                    continue;
                                                }
                                                InventorConnector2027.StandardAddInServer.Logger?.Debug(
                                                    $"Updated parameter: {rhparam} = {paramValue}", "AddInstanceParameterAsync");
                                            }

                                            continue; // Skip to next parameter, don't add to new list
                                        }

                                        // Parameter doesn't exist, find its definition to add it
                                        if (!string.IsNullOrEmpty(nameValueCollection.Get(rhparam)))
                                        {
                                            var paramDefinition = parameters.FirstOrDefault(p => p.Name == rhparam.ToString());
                                            if (paramDefinition != null)
                                            {
                                                newParameters.Add(paramDefinition);
                                            }
                                            else
                                            {
                                                InventorConnector2027.StandardAddInServer.Logger?.Warning(
                                                    $"Parameter definition not found for: {rhparam}", "AddInstanceParameterAsync");
                                            }
                                        }
                                        else
                                        {
                                            InventorConnector2027.StandardAddInServer.Logger?.Debug(
                                                $"Skipping parameter with empty value: {rhparam}", "AddInstanceParameterAsync");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        InventorConnector2027.StandardAddInServer.Logger?.Error(
                                            $"Failed to update parameter '{rhparam}': {ex.Message}", "AddInstanceParameterAsync");
                                        // Continue processing other parameters
                                    }
                                }

                                // Add only the new parameters that don't exist
                                if (newParameters.Any())
                                {
                                    try
                                    {
                                        // All new instance parameters go in a single call. An
                                        // "already exists" ArgumentException is logged and
                                        // swallowed; any other exception is rethrown below.
                                        await element.CreateInstanceParametersAsync(newParameters).ConfigureAwait(false);
                                    }
                                    catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                    {
                                        InventorConnector2027.StandardAddInServer.Logger?.Warning(
                                            "Some instance parameters already exist, attempting individual creation", "AddInstanceParameterAsync");
                                    }
                                }
                            }
                            else
                            {
                                // Element has no existing instance parameters, add all parameters
                                try
                                {
                                    // Every definition is passed here, including keys with empty
                                    // values, which the other branch skips.
                                    await element.CreateInstanceParametersAsync(parameters).ConfigureAwait(false);
                                }
                                catch (ArgumentException ex) when (ex.Message.Contains("already exists"))
                                {
                                    InventorConnector2027.StandardAddInServer.Logger?.Warning(
                                        "Some instance parameters already exist, attempting individual creation", "AddInstanceParameterAsync");
                                }
                            }
                        }
                        catch (Exception paramEx)
                        {
                            InventorConnector2027.StandardAddInServer.Logger?.Error(
                                $"Error in bulk parameter operations: {paramEx.Message}", "AddInstanceParameterAsync");
                            // The rethrow reaches the outer catch, which logs and returns
                            // string.Empty instead of propagating.
                            throw; // Re-throw if it's not an "already exists" issue
                        }
                    }
                    else
                    {
                        InventorConnector2027.StandardAddInServer.Logger?.Warning(
                            "No parameters were created from the collection", "AddInstanceParameterAsync");
                    }

                    // Null when there is no "Category" key, and comma-joined when several values
                    // share it.
                    return nameValueCollection["Category"];
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    string.Format("Error in adding parameter to element: {0}", ex.Message), "AddInstanceParameterAsync");
                return string.Empty;
            }
        }

        /// <summary>
        /// Extracts parameters from a component occurrence and returns them as a NameValueCollection.
        /// </summary>
        /// <param name="componentOccurrence">The component occurrence to extract parameters from.</param>
        /// <returns>A NameValueCollection containing the parameters and their values, or an empty collection if no parameters are found or an error occurs.</returns>
        public NameValueCollection InvParameterList(ComponentOccurrence componentOccurrence)
        {
            try
            {
                NameValueCollection invparameters = new NameValueCollection();

                if (componentOccurrence != null)
                {
                    // Only part and assembly definitions are read; any other document type yields
                    // an empty collection.
                    if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        // The pattern match is false when the referenced document is null or of
                        // another type, which also leaves the collection empty.
                        if (componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument is AssemblyDocument invAssemDoc)
                        {
                            invparameters = InventorProcessProperties.PropertyData(invAssemDoc);
                        }
                    }
                    else if (componentOccurrence.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        if (componentOccurrence.ReferencedDocumentDescriptor.ReferencedDocument is PartDocument invPartDoc)
                        {
                            invparameters = InventorProcessProperties.PropertyData(invPartDoc);
                        }
                    }
                }

                return invparameters;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(ex.Message, "InvParameterList");
                return new NameValueCollection();
            }
        }

        /// <summary>
        /// Extracts parameters from a part document and returns them as a NameValueCollection.
        /// </summary>
        /// <param name="partDocument">The part document to extract parameters from.</param>
        /// <returns>A NameValueCollection containing the parameters and their values, or an empty collection if no parameters are found or an error occurs.</returns>
        public NameValueCollection InvParameterList(PartDocument partDocument)
        {
            try
            {
                // A null part document returns an empty collection without logging, whereas the
                // assembly overload logs an error for null.
                if (partDocument != null)
                {
                    return InventorProcessProperties.PropertyData(partDocument);
                }
                else
                {
                    return new NameValueCollection();
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(ex.Message, "InvParameterList");
                return new NameValueCollection();
            }
        }

        /// <summary>
        /// Extracts parameters from an assembly document and returns them as a NameValueCollection.
        /// </summary>
        /// <param name="assemDocument">The assembly document to extract parameters from.</param>
        /// <returns>A NameValueCollection containing the parameters and their values, or an empty collection if no parameters are found or an error occurs.</returns>
        public NameValueCollection InvParameterList(AssemblyDocument assemDocument)
        {
            try
            {
                if (assemDocument == null)
                {
                    InventorConnector2027.StandardAddInServer.Logger.Error(
                        "AssemblyDocument is null", "InvParameterList");
                    return new NameValueCollection();
                }

                return InventorProcessProperties.PropertyData(assemDocument);
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(ex.Message, "InvParameterList");
                return new NameValueCollection();
            }
        }

        /// <summary>
        /// Converts an Inventor parameter into a DataExchange parameter definition.
        /// </summary>
        /// <param name="invparam">The Inventor parameter object containing the parameter key/name.</param>
        /// <param name="parameterCreateList">Collection of key-value pairs containing the parameter values from the Inventor document.</param>
        /// <returns>A DataExchange Parameter object with the appropriate data type and value, or null if creation fails.</returns>
        public Parameter CreateParameterDefinition(object invparam, NameValueCollection parameterCreateList)
        {
            // A null invparam reaches CustomParameterStructureAccordingToDataType, whose ToString
            // call throws. The catch below turns that into a null return, which
            // CreateAllParameterDefinitions counts as a failure.
            try
            {
                // Extract parameter key and value
                string parameterKey = invparam?.ToString();
                string parameterStringValue = InventorProcessProperties.GetElementParameterValueByKeyForParameters(
                    parameterCreateList, parameterKey);

                // Determine appropriate data type
                dynamic dataType = GetDataTypeFromStringValue(parameterStringValue);

                // Create parameter definition with proper error handling
                Parameter parameterDefinition = CustomParameterStructureAccordingToDataType(invparam, dataType);

                if (parameterDefinition == null)
                {
                    InventorConnector2027.StandardAddInServer.Logger?.Error(
                        $"Failed to create parameter structure for: {parameterKey}", "CreateParameterDefinition");
                    return null;
                }

                InventorConnector2027.StandardAddInServer.Logger?.Debug(
                    $"Successfully created parameter definition for: {parameterKey}", "CreateParameterDefinition");

                return parameterDefinition;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger?.Error(
                    $"Unexpected error creating parameter definition for '{invparam}': {ex.Message}", "CreateParameterDefinition");
                return null;
            }
        }

        /// <summary>
        /// Determines the appropriate .NET data type from a string parameter value.
        /// Converts string values to appropriate boolean, numeric, or string types.
        /// </summary>
        /// <param name="parameterStringValue">The string representation of the parameter value.</param>
        /// <returns>The parsed value as the appropriate .NET type (bool, double, or string).</returns>
        public dynamic GetDataTypeFromStringValue(String parameterStringValue)
        {
            // Boolean is tried before double so that "true" or "False" stay booleans; the check
            // ignores case and surrounding whitespace. A null input fails both parses and is
            // returned as a null string.
            try
            {
                // Try to parse as boolean first
                if (bool.TryParse(parameterStringValue, out bool boolValue))
                {
                    return boolValue;
                }

                // Try to parse as double (covers both integers and decimals)
                if (double.TryParse(parameterStringValue, out double doubleValue))
                {
                    // Parsing uses the current culture with thousands separators allowed, so under
                    // en-US "1,000" becomes 1000.0. Leading zeros are lost, so "007" becomes 7.0,
                    // and "NaN" or "Infinity" also parse as doubles. Whole numbers always come
                    // back as double, so "5" becomes 5.0.
                    return doubleValue;
                }

                // Keep as string if neither bool nor numeric
                return parameterStringValue;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(string.Format("Error in getting the data type of parameter: {0}", ex.Message), "GetDataTypeFromStringValue");
                return parameterStringValue; // Fallback to string
            }
        }

        /// <summary>
        /// Creates a DataExchange Parameter structure from an Inventor parameter key-value pair.
        /// Uses the dynamic data type to create the appropriate parameter value wrapper.
        /// </summary>
        /// <param name="rhparam">The Inventor parameter key/name.</param>
        /// <param name="parameterValue">The parameter value with appropriate .NET type.</param>
        /// <returns>A configured Parameter object ready for DataExchange registration.</returns>
        public Parameter CustomParameterStructureAccordingToDataType(object rhparam, dynamic parameterValue)
        {
            // parameterValue is dynamic, so the Parameter constructor overload is picked at run
            // time from the parsed type. Name is set to the key, and definitions and data model
            // parameters are matched by Name elsewhere in this class, so the two must stay equal.
            Parameter parameter = new Parameter(rhparam.ToString(), parameterValue);

            // Configure parameter metadata
            parameter.Name = rhparam.ToString();
            parameter.SampleText = rhparam.ToString();
            // For example, key "Material" gives "Material-Custom Parameter".
            parameter.Description = rhparam + "-Custom Parameter";
            parameter.ReadOnly = false;
            // Every parameter goes into the common group regardless of which document or property
            // set it came from.
            parameter.GroupID = EnumExtensions.DisplayName(Group.COMMON);
            parameter.IsCustomParameter = true;

            return parameter;
        }

        /// <summary>
        /// Adds part document custom properties as parameters to an element's data model.
        /// Extracts custom properties from the Inventor part and creates corresponding DataExchange parameters.
        /// </summary>
        /// <param name="partDocument">The Inventor part document containing custom properties.</param>
        /// <param name="elementDataModel">The target data model that will receive the parameters.</param>
        public async Task AddParameterAsync(PartDocument partDocument, ElementDataModel elementDataModel)
        {
            try
            {
                NameValueCollection parameterCreateList = InvParameterList(partDocument);
                // Enumerating a NameValueCollection yields each distinct key once, because
                // repeated keys share one entry with comma-joined values.
                if (parameterCreateList.Count > 0)
                {
                    foreach (object rhparam in parameterCreateList)
                    {
                        try
                        {
                            // A failure for one key is logged and the loop moves on to the next.
                            await CreateCustomParameter(partDocument.DisplayName, elementDataModel, rhparam, parameterCreateList).ConfigureAwait(false);
                        }
                        catch (System.Exception ex)
                        {
                            InventorConnector2027.StandardAddInServer.Logger.Error(
                                $"Failed to create parameter {rhparam?.ToString() ?? "unknown"}: {ex.Message}", "AddParameterAsync");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    String.Format("Error in getting list of parameters: {0}", ex.Message), "AddParameterAsync");
            }
        }

        /// <summary>
        /// Adds assembly document custom properties as parameters to an element's data model.
        /// Extracts custom properties from the Inventor assembly and creates corresponding DataExchange parameters.
        /// </summary>
        /// <param name="assemDocument">The Inventor assembly document containing custom properties.</param>
        /// <param name="elementDataModel">The target data model that will receive the parameters.</param>
        public async Task AddParameterAsync(AssemblyDocument assemDocument, ElementDataModel elementDataModel)
        {
            try
            {
                NameValueCollection parameterCreateList = InvParameterList(assemDocument);
                if (parameterCreateList != null)
                {
                    // As in the part overload, each distinct key is processed once, and a failure
                    // on one is logged without stopping the rest.
                    foreach (object rhparam in parameterCreateList)
                    {
                        try
                        {
                            await CreateCustomParameter(assemDocument.DisplayName, elementDataModel, rhparam, parameterCreateList).ConfigureAwait(false);
                        }
                        catch (Exception ce)
                        {
                            InventorConnector2027.StandardAddInServer.Logger.Error(ce);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    String.Format("Error in adding the parameters to datamodel: {0}", ex.Message), "AddParameterAsync");
            }
        }

        /// <summary>
        /// Creates a custom parameter and adds it to the element's data model.
        /// Retrieves the parameter value from the Inventor document, determines its data type,
        /// creates a DataExchange parameter, and either adds it to the data model or updates an existing parameter.
        /// </summary>
        /// <param name="elementDataModel">The target data model for the parameter.</param>
        /// <param name="rhparam">The Inventor parameter key/name.</param>
        /// <param name="parameterCreateList">Collection of parameter values from the Inventor document.</param>
        public async Task CreateCustomParameter(string typeName, ElementDataModel elementDataModel, object rhparam, NameValueCollection parameterCreateList)
        {
            try
            {
                string parameterStringValue = InventorProcessProperties.GetElementParameterValueByKeyForParameters(parameterCreateList, rhparam.ToString());
                dynamic dataType = GetDataTypeFromStringValue(parameterStringValue);

                Parameter customParameter = null;
                customParameter = CustomParameterStructureAccordingToDataType(rhparam, dataType);
                if (customParameter == null)
                {
                    InventorConnector2027.StandardAddInServer.Logger.Warning(
                        "Custom parameter is null, skipping parameter processing", "CreateCustomParameter");
                    return;
                }

                // Matched by Name; the first data model parameter with that name wins. The update
                // passes only the new value, so the description and group of an existing parameter
                // are left as they were.
                var existingParameter = elementDataModel.Parameters.FirstOrDefault(s => s.Name == customParameter.Name);

                try
                {
                    if (existingParameter != null)
                    {
                        // Parameter exists, update its value
                        elementDataModel.UpdateParameter(existingParameter.SchemaId, customParameter.Value);
                    }
                    else
                    {
                        // Parameter doesn't exist, add it
                        await elementDataModel.AddParameterAsync(customParameter);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from adding or updating are logged here and never reach the caller.
                    var operation = existingParameter != null ? "updating" : "adding";
                    var logger = InventorConnector2027.StandardAddInServer.Logger;
                    logger.Error($"Error {operation} parameter '{customParameter?.Name}': {ex.Message}", "CreateCustomParameter");
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(ex.Message, "CreateCustomParameter");
            }
        }

        /// <summary>
        /// Creates all parameter definitions from a NameValueCollection.
        /// </summary>
        /// <param name="parameterCreateList">List of parameters to create</param>
        /// <returns>Collection of created parameters</returns>
        public IEnumerable<IParameter> CreateAllParameterDefinitions(NameValueCollection parameterCreateList)
        {
            // The collection must be non-null, because AllKeys is read without a check; both async
            // callers check for null first. Keys whose definition fails are counted and skipped,
            // so the result can have fewer entries than there are keys.
            var parameterDefinitions = new List<IParameter>();
            var successCount = 0;
            var failureCount = 0;

            foreach (string key in parameterCreateList.AllKeys)
            {
                try
                {
                    var definition = CreateParameterDefinition(key, parameterCreateList);
                    if (definition != null)
                    {
                        parameterDefinitions.Add(definition);
                        successCount++;
                    }
                    else
                    {
                        failureCount++;
                        InventorConnector2027.StandardAddInServer.Logger?.Warning(
                            $"Failed to create parameter for key: {key}", "CreateAllParameterDefinitions");
                    }
                }
                catch (Exception ex)
                {
                    failureCount++;
                    InventorConnector2027.StandardAddInServer.Logger?.Error(
                        $"Error creating parameter for key '{key}': {ex.Message}", "CreateAllParameterDefinitions");
                    // Continue processing other parameters instead of failing completely
                }
            }

            InventorConnector2027.StandardAddInServer.Logger?.Debug(
                $"CreateAllParameterDefinitions completed. Success: {successCount}, Failures: {failureCount}", "CreateAllParameterDefinitions");

            return parameterDefinitions;
        }

        /// <summary>
        /// Asynchronously creates all parameter definitions from a NameValueCollection.
        /// Wraps the synchronous CreateAllParameterDefinitions method for async usage.
        /// </summary>
        /// <param name="parameterCreateList">List of parameters to create</param>
        /// <returns>Collection of created parameters</returns>
        public async Task<IEnumerable<IParameter>> CreateAllParameterDefinitionsAsync(NameValueCollection parameterCreateList)
        {
            // The work runs synchronously on the caller's thread and a completed task is returned.
            // Awaiting it with ConfigureAwait(false) therefore does not move the definition
            // building to another thread.
            return CreateAllParameterDefinitions(parameterCreateList);
        }


        /// <summary>
        /// Extracts instance parameters from a component occurrence and returns them as a NameValueCollection.
        /// </summary>
        /// <param name="componentOccurrence">The component occurrence to extract instance parameters from.</param>
        /// <returns>A NameValueCollection containing the instance parameters and their values, or an empty collection if no parameters are found or an error occurs.</returns>
        public NameValueCollection InvInstanceParameterList(ComponentOccurrence componentOccurrence)
        {
            try
            {
                NameValueCollection invparameters = new NameValueCollection();

                // Occurrence properties are read only when property sets exist and are enabled on
                // this occurrence; otherwise the result is empty.
                if (componentOccurrence != null && componentOccurrence.OccurrencePropertySets != null && componentOccurrence.OccurrencePropertySetsEnabled)
                {
                    // Inventor collections are 1-based, so this reads the first occurrence
                    // property set.
                    foreach (Property prop in componentOccurrence.OccurrencePropertySets[1])
                    {
                        // A property with a null Value throws here, and the catch below discards
                        // everything gathered so far and returns an empty collection. Repeated
                        // display names are joined under one key.
                        invparameters.Add(prop.DisplayName, prop.Value.ToString());
                    }
                }

                return invparameters;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Warning("No Instance Properties are available: " + ex.Message, "InvInstanceParameterList");
                return new NameValueCollection();
            }
        }
    }
}
