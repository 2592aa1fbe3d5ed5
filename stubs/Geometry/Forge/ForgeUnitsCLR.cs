// Stands in for ForgeUnitsCLR, the .NET wrapper of Autodesk's Forge Units library (dimensions, units, unit systems).
// A small managed registry with the members the SDK's CustomParameterSchemaGenerator calls.
using System.Collections.Generic;

namespace ForgeUnitsCLR
{
    public enum SchemaFormat
    {
        General,
    }

    public enum UnitSystem
    {
        US,
        Metric,
    }

    public class Dimension
    {
        public Dimension(string typeId, SchemaFormat format)
        {
            TypeId = typeId;
        }

        internal string TypeId { get; }
    }

    /// <summary>A unit made of one dimension raised to the first power.</summary>
    public class PrimitiveUnitComponent
    {
        public PrimitiveUnitComponent(Dimension dimension)
        {
        }
    }

    public class Unit
    {
        private readonly string typeId;

        public Unit(string typeId, string name, UnitSystem unitSystem, PrimitiveUnitComponent component, SchemaFormat format)
        {
            this.typeId = typeId;
        }

        public string getTypeId() => typeId;
    }

    /// <summary>Registry of dimensions and units, keyed by type id.</summary>
    public class UnitsEngine
    {
        private readonly Dictionary<string, Dimension> dimensions = new Dictionary<string, Dimension>();
        private readonly Dictionary<string, Unit> units = new Dictionary<string, Unit>();

        public bool isRegistered(string typeId) => dimensions.ContainsKey(typeId) || units.ContainsKey(typeId);

        public void registerDimension(Dimension dimension) => dimensions[dimension.TypeId] = dimension;

        public void registerUnit(Unit unit) => units[unit.getTypeId()] = unit;
    }
}
