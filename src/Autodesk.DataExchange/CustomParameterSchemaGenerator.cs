/*
 * Builds a parameter schema string for one parameter definition by registering a discipline, a
 * group, specs, units and the parameter itself on a ParametersEngine, then asking that engine for
 * the schema stored under the definition's SchemaId. GetCustomParameterSchemaAsync drives the
 * work: RegisterCustomParameterAsync resolves the group taxon, then branches on the value kind
 * (bool, float64, int64 or string) to register a matching spec and parameter. Float parameters
 * fetch their spec schema through SchemaUtil to build a measurable spec whose units all sit on a
 * length dimension. Most registrations first check isRegistered, so a spec, unit, group or
 * discipline already known to the engine is not registered twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.Parameters;
using ForgeParametersCLR;
using ForgeUnitsCLR;
using Spec = ForgeParametersCLR.Spec;
using ValueType = ForgeParametersCLR.ValueType;
using Parameter = Autodesk.DataExchange.DataModels.Parameter;

namespace Autodesk.DataExchange
{
    internal class CustomParameterSchemaGenerator
    {
        private SchemaUtil schemaUtil;
        private Parameter parameterDefinition;
        private ParametersEngine parametersEngine;
        /// <summary>
        /// Dimension id given to every unit this class builds, storage and allowed alike, whatever
        /// the spec measures.
        /// </summary>
        private const string lengthSchemaId = "autodesk.unit.dimension:length-1.0.0";
        /// <summary>
        /// Discipline id passed to every spec built here through GetDefaultDiscipline.
        /// </summary>
        private const string defaultDisciplineSchemaId = "autodesk.spec:discipline-1.0.0";

        /// <summary>
        /// Sets only schemaUtil; the definition and the engine stay null, and both are read by
        /// GetCustomParameterSchemaAsync.
        /// </summary>
        public CustomParameterSchemaGenerator(SchemaUtil schemaUtil)
        {
            this.schemaUtil = schemaUtil;
        }

        /// <summary>
        /// Each generator gets its own new ParametersEngine, so everything registered lives only in
        /// this instance's engine.
        /// </summary>
        public CustomParameterSchemaGenerator(SchemaUtil schemaUtil, Parameter parameterDefinition)
        {
            this.schemaUtil = schemaUtil;
            this.parameterDefinition = parameterDefinition;
            parametersEngine = new ParametersEngine();
        }

        /// <summary>
        /// Returns the engine's schema text for the definition's SchemaId, or null when any step
        /// throws; the exception is logged only if a logger has been set.
        /// </summary>
        public async Task<string> GetCustomParameterSchemaAsync()
        {
            try
            {
                // Registration has to finish first, because getSchema can only return what was
                // registered on this engine.
                await RegisterCustomParameterAsync();
                return parametersEngine.getSchema(parameterDefinition.SchemaId);
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(new Exception("Error while creating custom schema for " + parameterDefinition.SchemaId, ex));
            }
            return null;
        }

        /// <summary>
        /// The taxon may be null when the definition has no GroupID, and it is then passed on as
        /// the parameter's group.
        /// </summary>
        private async Task RegisterCustomParameterAsync()
        {
            var taxonGroup = await GetTaxonGroupAsync(parameterDefinition);
            parameterDefinition._value.Switch(
            boolParam =>
            {
                RegisterBooleanParameter(taxonGroup);
            },
            float64Param =>
            {
                // Switch takes synchronous lambdas, so Wait blocks until the float registration
                // completes; its failures arrive wrapped in an AggregateException and are caught
                // by the outer handler.
                RegisterFloat64Async(taxonGroup).Wait();
            },
            int64Param =>
            {
                RegisterInt64Parameter(taxonGroup);
            },
            stringParam =>
            {
                RegisterStringParameter(taxonGroup);
            });
        }

        private void RegisterStringParameter(Taxon taxonGroup)
        {
            // The spec id is the display name of Spec.Text, and the same string is the key for the
            // isRegistered check.
            string textText = EnumExtensions.DisplayName(Autodesk.Parameters.Spec.Text);
            var textSpec = new Spec(textText,
                                     "Text",
                                     new ValueType(LegacyPrimitiveType.LPT_String),
                                     null,
                                     SchemaFormat.General,
                                     GetDefaultDiscipline(),
                                     Context.Element);
            // When the spec is already registered, the new Spec object is still handed to the
            // parameter and the engine's copy is left alone.
            if (!parametersEngine.isRegistered(textText))
            {
                parametersEngine.registerSpec(textSpec);
            }

                // String parameters get a default StringRange, while boolean parameters use the
                // overload without a range.
                var stringRange = new StringRange();

            var parameter = new ForgeParametersCLR.Parameter(parameterDefinition.SchemaId,
                                                   parameterDefinition.Name,
                                                   textSpec,
                                                   stringRange,
                                                   taxonGroup,
                                                   parameterDefinition.Description,
                                                   parameterDefinition.SampleText,
                                                   parameterDefinition.ReadOnly);
            parametersEngine.registerParameter(parameter);
        }

        private void RegisterBooleanParameter(Taxon taxonGroup)
        {
            string booleanText = EnumExtensions.DisplayName(Autodesk.Parameters.Spec.YesNo);
            string booleanId = "Yes/No";
            var boolSpec = new Spec(booleanText,
                                     booleanId,
                                     new ValueType(LegacyPrimitiveType.LPT_Bool),
                                     null,
                                     SchemaFormat.General,
                                     GetDefaultDiscipline(),
                                     Context.Element);
            if (!parametersEngine.isRegistered(booleanText))
            {
                parametersEngine.registerSpec(boolSpec);
            }
            // This constructor call has no range argument, unlike the string, integer and float
            // branches.
            var parameter = new ForgeParametersCLR.Parameter(parameterDefinition.SchemaId,
                                                   parameterDefinition.Name,
                                                   boolSpec,
                                                   taxonGroup,
                                                   parameterDefinition.Description,
                                                   parameterDefinition.SampleText,
                                                   parameterDefinition.ReadOnly);
            parametersEngine.registerParameter(parameter);
        }

        private void RegisterInt64Parameter(Taxon taxonGroup)
        {
            string integerText = EnumExtensions.DisplayName(Autodesk.Parameters.Spec.Integerr);
            var int64Spec = new Spec(integerText,
                                     "Integer",
                                     new ValueType(LegacyPrimitiveType.LPT_Int64),
                                     null,
                                     SchemaFormat.General,
                                     GetDefaultDiscipline(),
                                     Context.Element);
            if (!parametersEngine.isRegistered(integerText))
            {
                parametersEngine.registerSpec(int64Spec);
            }

            // Every integer parameter gets this same range, built from fixed arguments.
            IntRange integerRange = new IntRange(true, 0, false, 0, SchemaFormat.General);
            var parameter = new ForgeParametersCLR.Parameter(parameterDefinition.SchemaId,
                                                   parameterDefinition.Name,
                                                   int64Spec,
                                                   integerRange,
                                                   taxonGroup,
                                                   parameterDefinition.Description,
                                                   parameterDefinition.SampleText,
                                                   parameterDefinition.ReadOnly);
            parametersEngine.registerParameter(parameter);
        }

        private async Task RegisterFloat64Async(Taxon taxonGroup)
        {
            // With a null or empty SpecID no spec or parameter is registered on this path.
            if (!string.IsNullOrEmpty(parameterDefinition.SpecID))
            {
                var measurableSpec = await GetMeasurableSpecAsync();

                // Every float parameter gets this same range, built from fixed arguments.
                var floatRange = new FloatRange(true, 0, false, 9999, SchemaFormat.General);
                var parameter = new ForgeParametersCLR.Parameter(parameterDefinition.SchemaId,
                                                       parameterDefinition.Name,
                                                       measurableSpec,
                                                       floatRange,
                                                       taxonGroup,
                                                       parameterDefinition.Description,
                                                       parameterDefinition.SampleText,
                                                       parameterDefinition.ReadOnly);
                parametersEngine.registerParameter(parameter);
            }
        }

        /// <summary>
        /// Loads the schema for SpecID, fills a Spec component from it, makes sure the length
        /// dimension exists, builds the allowed and storage units from that component, and then
        /// registers a double-valued measurable spec. Unlike the text, boolean and integer specs,
        /// this one is registered without an isRegistered check.
        /// </summary>
        private async Task<Spec> GetMeasurableSpecAsync()
        {
            var schema = await schemaUtil.GetSchemaAsync(parameterDefinition.SpecID);
            var specElement = new SchemaObjects.Components.Spec();
            await schemaUtil.PopulateSpecAsync(parameterDefinition.SpecID, specElement, schema);
            var unitsEngine = parametersEngine.getUnitsEngine();
            // The allowed units and the storage unit are all attached to this length dimension.
            var lengthDimension = GetLengthDimension(unitsEngine);
            var allowedUnits = GetApplicationUnit(specElement, lengthDimension, unitsEngine);
            var storageUnit = GetStorageUnit(lengthDimension, specElement, unitsEngine);

            var measurableSpec = new Spec(parameterDefinition.SpecID,
                                          specElement.Name,
                                          new ValueType(LegacyPrimitiveType.LPT_Double),
                                          new Measurable(allowedUnits, storageUnit),
                                          SchemaFormat.General,
                                          GetDefaultDiscipline(),
                                          Context.Element);
            parametersEngine.registerSpec(measurableSpec);
            return measurableSpec;
        }

        /// <summary>
        /// A new Dimension object is built and returned on every call, and it is registered only
        /// when the engine does not know lengthSchemaId yet.
        /// </summary>
        private Dimension GetLengthDimension(UnitsEngine unitsEngine)
        {
            Dimension dimension = new Dimension(lengthSchemaId, SchemaFormat.General);
            if (!unitsEngine.isRegistered(lengthSchemaId))
            {
                unitsEngine.registerDimension(dimension);
            }
            return dimension;
        }
        /// <summary>
        /// This method returns a storage Unit. The storage unit is the units used as the source for SI unit value conversions.
        /// </summary>
        private ForgeUnitsCLR.Unit GetStorageUnit(Dimension lengthDimension, SchemaObjects.Components.Spec specElement, UnitsEngine unitsEngine)
        {
            // Any unit system other than Metric maps to US: a storage unit marked Metric gives
            // Metric, and every other value gives US.
            var primitiveUnitComponent = new PrimitiveUnitComponent(lengthDimension);
            var unitSystem = ForgeUnitsCLR.UnitSystem.US;
            if (specElement.StorageUnit.UnitSystem == SchemaObjects.Units.UnitSystem.Metric)
            {
                unitSystem = ForgeUnitsCLR.UnitSystem.Metric;
            }
            var storageUnit = new ForgeUnitsCLR.Unit(specElement.StorageUnit.TypeId,
                                                specElement.StorageUnit.Name,
                                                unitSystem,
                                                primitiveUnitComponent,
                                                SchemaFormat.General);
            // Units are keyed by type id, so a storage unit that is also an applicable unit, or
            // that repeats on a later call, is registered only once.
            if (!unitsEngine.isRegistered(storageUnit.getTypeId()))
            {
                unitsEngine.registerUnit(storageUnit);
            }
            return storageUnit;
        }
        /// <summary>
        /// This method returns a list of allowed Unit. The allowed unit are units and Unit Types in which a parameter can be communicated.
        /// Example - '.NET API doesn't have ApplicableUnitClass, we are taking allowed unit from spec instead'.
        /// </summary>
        private List<ForgeUnitsCLR.Unit> GetApplicationUnit(SchemaObjects.Components.Spec specElement, Dimension lengthDimension, UnitsEngine unitsEngine)
        {
            // An empty ApplicableUnits collection gives an empty list, which is then passed to
            // Measurable as it is.
            List<ForgeUnitsCLR.Unit> specAllowedUnits = new List<ForgeUnitsCLR.Unit>();
            foreach (var unit in specElement.ApplicableUnits)
            {
                var unitSystem = ForgeUnitsCLR.UnitSystem.US;
                // Same mapping as for the storage unit: Metric stays Metric and anything else
                // becomes US.
                if (unit.UnitSystem == SchemaObjects.Units.UnitSystem.Metric)
                {
                    unitSystem = ForgeUnitsCLR.UnitSystem.Metric;
                }
                var primitiveUnitComponent = new PrimitiveUnitComponent(lengthDimension);
                var allowedUnit = new ForgeUnitsCLR.Unit(unit.TypeId,
                                                    unit.Name,
                                                    unitSystem,
                                                    primitiveUnitComponent,
                                                    SchemaFormat.General);
                if (!unitsEngine.isRegistered(allowedUnit.getTypeId()))
                {
                    unitsEngine.registerUnit(allowedUnit);
                }
                specAllowedUnits.Add(allowedUnit);
            }
            return specAllowedUnits;
        }

        /// <summary>
        /// Resolves the group name only when GroupID is set and GroupName is empty, and writes it
        /// back onto the definition, so a later call on the same definition skips the schema
        /// lookup.
        /// </summary>
        private async Task<Taxon> GetTaxonGroupAsync(IParameter parameterDefinition)
        {
            Taxon taxon = null;
            if (!string.IsNullOrEmpty(parameterDefinition.GroupID))
            {
                if (string.IsNullOrEmpty(parameterDefinition.GroupName))
                {
                    var schema = await schemaUtil.GetSchemaAsync(parameterDefinition.GroupID);
                    var group = new SchemaObjects.Parameters.Group();
                    // PopulateGroup is called without await, unlike PopulateSpecAsync in
                    // GetMeasurableSpecAsync.
                    schemaUtil.PopulateGroup(parameterDefinition.GroupID, group, schema);
                    parameterDefinition.GroupName = group.Name;
                }
                taxon = new Taxon(parameterDefinition.GroupID,
                                          parameterDefinition.GroupName,
                                          SchemaFormat.General);
                if (!parametersEngine.isRegistered(parameterDefinition.GroupID))
                {
                    parametersEngine.registerGroup(taxon);
                }
            }
            return taxon;
        }

        /// <summary>
        /// Returns a new Common discipline taxon on every call and registers the discipline only
        /// the first time this engine sees its id.
        /// </summary>
        private Taxon GetDefaultDiscipline()
        {
            Taxon taxon = new Taxon(defaultDisciplineSchemaId,
                                      "Common",
                                      SchemaFormat.General);
            if (!parametersEngine.isRegistered(defaultDisciplineSchemaId))
            {
                parametersEngine.registerDiscipline(taxon);
            }
            return taxon;
        }
    }
}
