// Stands in for ForgeParametersCLR, the .NET wrapper of Autodesk's Forge Parameters library. A small managed registry
// of specs, parameters, groups and disciplines; getSchema writes a registered parameter as the property-set schema
// JSON that the SDK reads (Schemas.Models.Schema: typeid, constants, properties; read by SchemaUtil and
// SchemaConverter). Only the members the SDK's CustomParameterSchemaGenerator calls are here.
using System;
using System.Collections.Generic;
using ForgeUnitsCLR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ForgeParametersCLR
{
    public enum LegacyPrimitiveType
    {
        LPT_Bool,
        LPT_Int64,
        LPT_Double,
        LPT_String,
    }

    /// <summary>Where a parameter can be used.</summary>
    public enum Context
    {
        Element,
    }

    public class ValueType
    {
        public ValueType(LegacyPrimitiveType primitiveType)
        {
            PrimitiveType = primitiveType;
        }

        internal LegacyPrimitiveType PrimitiveType { get; }

        /// <summary>The schema type id of a value of this type.</summary>
        internal string SchemaTypeId
        {
            get
            {
                switch (PrimitiveType)
                {
                    case LegacyPrimitiveType.LPT_Bool: return "Bool";
                    case LegacyPrimitiveType.LPT_Int64: return "Int64";
                    case LegacyPrimitiveType.LPT_Double: return "Float64";
                    default: return "String";
                }
            }
        }
    }

    /// <summary>The units a measurable spec is given in and stored in.</summary>
    public class Measurable
    {
        public Measurable(List<Unit> allowedUnits, Unit storageUnit)
        {
        }
    }

    /// <summary>A named classification: a parameter group or a discipline.</summary>
    public class Taxon
    {
        public Taxon(string typeId, string name, SchemaFormat format)
        {
            TypeId = typeId;
        }

        internal string TypeId { get; }
    }

    public class Spec
    {
        public Spec(string typeId, string name, ValueType valueType, Measurable measurable, SchemaFormat format, Taxon discipline, Context context)
        {
            TypeId = typeId;
            ValueType = valueType;
        }

        internal string TypeId { get; }
        internal ValueType ValueType { get; }
    }

    /// <summary>The allowed values of a parameter: an optional minimum and maximum (none for text).</summary>
    public abstract class Range
    {
        private readonly bool hasMinimum;
        private readonly JToken minimum;
        private readonly bool hasMaximum;
        private readonly JToken maximum;

        internal Range()
        {
        }

        internal Range(bool hasMinimum, JToken minimum, bool hasMaximum, JToken maximum)
        {
            this.hasMinimum = hasMinimum;
            this.minimum = minimum;
            this.hasMaximum = hasMaximum;
            this.maximum = maximum;
        }

        internal void AddTo(JArray constants, string valueTypeId)
        {
            if (hasMinimum) constants.Add(Constant("minimum", valueTypeId, minimum));
            if (hasMaximum) constants.Add(Constant("maximum", valueTypeId, maximum));
        }

        internal static JObject Constant(string id, string typeId, JToken value) =>
            new JObject { ["id"] = id, ["typeid"] = typeId, ["value"] = value };
    }

    public class StringRange : Range
    {
    }

    public class IntRange : Range
    {
        public IntRange(bool hasMinimum, long minimum, bool hasMaximum, long maximum, SchemaFormat format)
            : base(hasMinimum, minimum, hasMaximum, maximum)
        {
        }
    }

    public class FloatRange : Range
    {
        public FloatRange(bool hasMinimum, double minimum, bool hasMaximum, double maximum, SchemaFormat format)
            : base(hasMinimum, minimum, hasMaximum, maximum)
        {
        }
    }

    public class Parameter
    {
        public Parameter(string typeId, string name, Spec spec, Range range, Taxon group, string description, string sampleText, bool readOnly)
            : this(typeId, name, spec, group, description, sampleText, readOnly)
        {
            Range = range;
        }

        public Parameter(string typeId, string name, Spec spec, Taxon group, string description, string sampleText, bool readOnly)
        {
            TypeId = typeId;
            Name = name;
            Spec = spec;
            Group = group;
            Description = description;
            SampleText = sampleText;
            ReadOnly = readOnly;
        }

        internal string TypeId { get; }
        internal string Name { get; }
        internal Spec Spec { get; }
        internal Range Range { get; }
        internal Taxon Group { get; }
        internal string Description { get; }
        internal string SampleText { get; }
        internal bool ReadOnly { get; }
    }

    /// <summary>Registry of specs, parameters, groups and disciplines, keyed by type id.</summary>
    public class ParametersEngine
    {
        private readonly Dictionary<string, Spec> specs = new Dictionary<string, Spec>();
        private readonly Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
        private readonly Dictionary<string, Taxon> groups = new Dictionary<string, Taxon>();
        private readonly Dictionary<string, Taxon> disciplines = new Dictionary<string, Taxon>();
        private readonly UnitsEngine unitsEngine = new UnitsEngine();

        public UnitsEngine getUnitsEngine() => unitsEngine;

        public bool isRegistered(string typeId) =>
            specs.ContainsKey(typeId) || parameters.ContainsKey(typeId) || groups.ContainsKey(typeId) || disciplines.ContainsKey(typeId);

        public void registerSpec(Spec spec) => specs[spec.TypeId] = spec;

        public void registerParameter(Parameter parameter) => parameters[parameter.TypeId] = parameter;

        public void registerGroup(Taxon group) => groups[group.TypeId] = group;

        public void registerDiscipline(Taxon discipline) => disciplines[discipline.TypeId] = discipline;

        /// <summary>The schema JSON of a registered parameter: its name, description, sample text, read-only flag,
        /// spec, group and range as constants, and its value property typed by the spec's value type.</summary>
        public string getSchema(string typeId)
        {
            if (!parameters.TryGetValue(typeId, out var parameter))
            {
                throw new ArgumentException($"No parameter '{typeId}' is registered.", nameof(typeId));
            }

            var valueTypeId = parameter.Spec.ValueType.SchemaTypeId;
            var constants = new JArray
            {
                Range.Constant("name", "String", parameter.Name),
                Range.Constant("description", "String", parameter.Description),
                Range.Constant("sampleText", "String", parameter.SampleText),
                Range.Constant("readOnly", "Bool", parameter.ReadOnly),
                new JObject { ["id"] = "spec", ["typeid"] = parameter.Spec.TypeId },
            };
            if (parameter.Group != null)
            {
                constants.Add(new JObject
                {
                    ["id"] = "group",
                    ["typeid"] = parameter.Group.TypeId,
                    ["typedValue"] = new JObject { ["typeid"] = parameter.Group.TypeId },
                });
            }
            parameter.Range?.AddTo(constants, valueTypeId);

            var schema = new JObject
            {
                ["typeid"] = parameter.TypeId,
                ["constants"] = constants,
                ["properties"] = new JArray { new JObject { ["id"] = "value", ["typeid"] = valueTypeId } },
            };
            return schema.ToString(Formatting.None);
        }
    }
}
