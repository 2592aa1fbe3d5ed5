/*
 * Converts schema parameter components held on instance, design and geometry assets into
 * data-model parameters, and derives hashed identifiers for parameters. GetCombinedParameters
 * picks the asset's plain, reference and name-only reference lists. Each plain parameter goes
 * through GetParameter, which recurses into parameter sets and hands scalar types to
 * CreateParameter. The two reference lists are mapped inline. FindParameter looks a parameter up
 * by name, IsValidParameterValue checks a value's case against a type name, and
 * FormulateUniqueHashedID hashes the name plus a spec ID, falling back to GetSpecID when the
 * parameter has no spec.
 */
using System;
using Autodesk.DataExchange.Core.Interface;
using System.Collections.Generic;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using System.Linq;
using Autodesk.DataExchange.Extensions.Loader;
using Parameter = Autodesk.DataExchange.SchemaObjects.Components.Parameter;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Parameters;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// This class is used to get the parameters for the asset
    /// </summary>
    internal class ParameterUtilites
    {
        /// <summary>
        /// This function gets all the parameters from original, references and named references
        /// </summary>
        /// <param name="baseAsset">baseAsset to get the parameters from</param>
        /// <returns>parameters of the asset</returns>
        public IEnumerable<IParameter> GetCombinedParameters(BaseAsset baseAsset)
        {
            try
            {
                // A list of every parameter found from base asset.
                var baseParameters = new List<IParameter>();
                // These lists start empty, so an asset type that matches no branch below yields an
                // empty result. They are later replaced by asset properties that may be null,
                // which is why each is null-checked before use.
                List<Parameter> assetParams = new List<Parameter>();
                List<ReferenceParameter> assetRefParams = new List<ReferenceParameter>();
                List<ReferenceNameOnlyParameter> assetNamedRefParams = new List<ReferenceNameOnlyParameter>();

                if (baseAsset == null)
                {
                    string message = "Asset is null in GetCombinedParameters";
                    Logging.logger?.Information(message, nameof(GetCombinedParameters));
                    // The message is logged here, and the catch block below logs it again before
                    // rethrowing.
                    throw new ArgumentNullException(message);


                }

                if (baseAsset is InstanceAsset instanceAsset)
                {
                    assetParams = instanceAsset.Parameters;
                    assetRefParams = instanceAsset.ReferenceParameters;
                    assetNamedRefParams = instanceAsset.ReferenceNameOnlyParameters;

                }
                else if (baseAsset is DesignAsset designAsset)
                {
                    assetParams = designAsset.Parameters;
                    assetRefParams = designAsset.ReferenceParameters;
                    assetNamedRefParams = designAsset.ReferenceNameOnlyParameters;

                }
                else if (baseAsset is GeometryAsset geoAsset)
                {
                    // Geometry assets contribute only plain parameters; both reference lists stay
                    // empty.
                    assetParams = geoAsset.Parameters;
                }
                // Process params and refParams in the base asset.
                if (assetParams != null)
                {
                    foreach (var baseParamInAsset in assetParams)
                    {
                        var param = GetParameter(baseParamInAsset);
                        if (param != null)
                        {
                            baseParameters.Add(param);
                        }
                    }
                }

                if (assetRefParams != null)
                {
                    // Reference parameters take the referenced entity's Id, cast to
                    // ParameterDataType, as their value and are flagged IsReferenceParameter.
                    // Group and Spec are optional, so GroupName and SpecName may be null.
                    var baseRefParamsList = assetRefParams.ConvertAll(refParam => new DataModels.Parameter((ParameterDataType)refParam.Reference.Id)
                    {
                        Description = refParam.Description,
                        Name = refParam.Name,
                        ReadOnly = refParam.ReadOnly,
                        SampleText = refParam.SampleText,
                        GroupName = refParam.Group?.Name,
                        SpecName = refParam.Spec?.Name,
                        IsReferenceParameter = true
                    });
                    baseParameters.AddRange(baseRefParamsList);
                }

                if (assetNamedRefParams != null)
                {
                    // Name-only references use the referenced entity name as their value. They are
                    // not flagged as reference parameters, and they get no GroupID or SpecID.
                    var baseNamedRefParamsList = assetNamedRefParams.ConvertAll(refNameOnlyParam =>
                        new DataModels.Parameter((ParameterDataType)refNameOnlyParam.ReferencedEntityName)
                        {
                            Description = refNameOnlyParam.Description,
                            Name = refNameOnlyParam.Name,
                            ReadOnly = refNameOnlyParam.ReadOnly,
                            SampleText = refNameOnlyParam.SampleText,
                            GroupName = refNameOnlyParam.Group?.Name,
                            SpecName = refNameOnlyParam.Spec?.Name,
                        }

                    );
                    baseParameters.AddRange(baseNamedRefParamsList);
                }

                // Result order is plain parameters, then reference parameters, then name-only
                // references.
                return baseParameters;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e.Message, $"Error in GetCombinedParameters for asset {baseAsset}");
                // The bare throw keeps the original stack trace; the log entry names the asset
                // through its ToString text.
                throw;
            }
        }

        internal DataModels.Parameter GetParameter(Parameter param)
        {
            // Parameter sets are checked before the type switch, because their Type would
            // otherwise reach the default branch and throw.
            if (param is SchemaObjects.Components.ParameterSet paramSet)
            {
                // Going through dynamic lets the runtime type of the value pick the ParameterSet
                // constructor overload.
                dynamic dynParamValue = param.ParameterValue;

                var retVal = new DataModels.ParameterSet(dynParamValue)
                {
                    Description = param.Description,
                    Name = param.Name,
                    ReadOnly = param.ReadOnly,
                    SampleText = param.SampleText,
                    GroupName = param.Group?.Name,
                    GroupID = param.Group?.TypeId,
                    SpecName = param.Spec?.Name,
                    SpecID = param.Spec?.TypeId
                };
                retVal.Id = paramSet.Id;
                retVal.Description = paramSet.Description;
                // Children are converted depth-first in list order. A child with an unsupported
                // type throws NotImplementedException, which aborts the whole set.
                foreach (var childParam in paramSet.Parameters)
                {
                    retVal.Parameters.Add(GetParameter(childParam));
                }
                return retVal;
            }

            DataModels.Parameter paramValue = null;
            // Only these five type names are accepted. Int32 has no typed branch in
            // CreateParameter, so an Int32 value is stored as its string text.
            switch (param.Type)
            {
                case "Int64":
                case "Bool":
                case "Float64":
                case "String":
                case "Int32":
                    paramValue = CreateParameter(param);
                    break;
                default:
                    var message = $"Parameter data type {param.Type} not implemented";
                    Logging.logger?.Error(message, nameof(GetParameter));
                    throw new NotImplementedException(message);
            }

            // Metadata is copied after construction. IsCustomParameter is carried only on this
            // scalar path, not for parameter sets.
            paramValue.Description = param.Description;
            paramValue.Name = param.Name;
            paramValue.ReadOnly = param.ReadOnly;
            paramValue.SampleText = param.SampleText;
            paramValue.GroupName = param.Group?.Name;
            paramValue.SpecName = param.Spec?.Name;
            paramValue.GroupID = param.Group?.TypeId;
            paramValue.SpecID = param.Spec?.TypeId;
            paramValue.IsCustomParameter = param.IsCustomParameter;
            return paramValue;
        }

        private DataModels.Parameter CreateParameter(Parameter param)
        {
            DataModels.Parameter retValue;
            // Each typed branch needs both the type name and the boxed value's kind to match. For
            // example, Type "Int64" holding a boxed int 42 fails the long test and falls through
            // to the string branch, giving "42".
            if (param.Type == "Int64" && param.ParameterValue is long)
            {
                dynamic val = param.ParameterValue;
                retValue = new DataModels.Parameter(new ParameterSchemaId(param.SchemaId), val);
            }
            else if (param.Type == "Float64" && param.ParameterValue is double)
            {
                dynamic val = param.ParameterValue;
                retValue = new DataModels.Parameter(new ParameterSchemaId(param.SchemaId), val);
            }
            else if (param.Type == "Bool" && param.ParameterValue is bool)
            {
                dynamic val = param.ParameterValue;
                retValue = new DataModels.Parameter(new ParameterSchemaId(param.SchemaId), val);
            }
            else
            {
                // String values, Int32 values and any mismatched type/value pair all end up as
                // their ToString text.
                dynamic val = param.ParameterValue.ToString();
                retValue = new DataModels.Parameter(new ParameterSchemaId(param.SchemaId), val);
            }
            return retValue;
        }


        internal bool IsValidParameterValue( string type, ParameterDataType parameterValue)
        {
            bool isParsed = false;
            // The handler chosen by the value's case compares type with that case's fixed name, so
            // any mismatch leaves isParsed false.
            parameterValue.Switch(
                _ => isParsed = type == "Bool",
                _ => isParsed = type == "Float64",
                _ => isParsed = type == "Int64",
                _ => isParsed = type == "String"
            );
            // The method never returns false: it either returns true or throws
            // InvalidCastException.
            if(!isParsed)
            {
                var message = $"Invalid parameter value {parameterValue} for parameter type {type}";
                Logging.logger?.Error(message, nameof(IsValidParameterValue));
                throw new InvalidCastException(message);
            }

            return isParsed;
        }

        public Parameter FindParameter(List<Parameter> parametersInAsset, string parameterName)
        {
            if (parametersInAsset == null)
            {
                return null;
            }

            // Null entries are skipped. The first parameter whose name matches exactly,
            // case-sensitively, is returned, or null if none matches.
            return parametersInAsset.Find(p => p != null && p.Name == parameterName);
        }
        internal string FormulateUniqueHashedID(Parameter parameter)
        {
            // When the spec carries no TypeId, a spec display name is derived from the parameter's
            // type name instead.
            var specId = parameter?.Spec?.TypeId == null ? GetSpecID(parameter.Type) : parameter.Spec.TypeId;
            // Name and spec ID are joined with no separator, so name "Width" with spec ID "abc"
            // hashes the string "Widthabc".
            string paramID = parameter.Name + specId;
            // The MD5 digest of the ASCII bytes is written as 32 lowercase hex characters. ASCII
            // encoding turns non-ASCII characters into '?', so names that differ only in such
            // characters hash alike.
            return string.Join(string.Empty, MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(paramID)).Select((byte s) => s.ToString("x2")));
        }

        private string GetSpecID(string dataType)
        {
            switch (dataType)
            {
                case "Int64":
                    return Autodesk.Parameters.Spec.Int64.DisplayName();
                case "String":
                    return Autodesk.Parameters.Spec.String.DisplayName();
                case "Bool":
                    return Autodesk.Parameters.Spec.YesNo.DisplayName();
                case "Float64":
                    return Autodesk.Parameters.Spec.Number.DisplayName();
                default:
                    // Any type not listed here, including Int32, gets the String spec's display
                    // name.
                    return Autodesk.Parameters.Spec.String.DisplayName();

            }
        }

    }
}
