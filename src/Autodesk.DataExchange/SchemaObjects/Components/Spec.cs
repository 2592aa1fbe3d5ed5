using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Units;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents the spec component in the Autodesk Data Exchange schema.
    /// Defines a specification for a component or object, including its type and applicable units.
    /// </summary>
    internal class Spec
    {
        /// <summary>
        /// Gets or sets the name of the unit specification.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type identifier for the unit specification.
        /// </summary>
        public string TypeId { get; set; }

        /// <summary>
        /// Gets or sets the array of applicable units for this specification.
        /// </summary>
        public Unit[] ApplicableUnits { get; set; }

        /// <summary>
        /// Gets or sets the storage unit for this specification.
        /// </summary>
        public Unit StorageUnit { get; set; }

        /// <summary>
        /// Compares type id, name, applicable units and storage unit. A unit list or storage unit
        /// that is null on either side is treated as matching.
        /// </summary>
        internal bool IsEquals(Spec spec)
        {
            if (spec == null)
                return false;
            if (spec.TypeId != TypeId)
                return false;
            if (spec.Name != Name)
                return false;
            if (spec.ApplicableUnits != null && ApplicableUnits != null)
            {
                // A length check plus a per-unit TypeId lookup makes the result independent of
                // order.
                if (spec.ApplicableUnits.Length != ApplicableUnits.Length)
                    return false;
                foreach (var unit in ApplicableUnits)
                {
                    // Each unit here must find a counterpart with the same TypeId. For example,
                    // the same two units listed in swapped order still match.
                    var unitToMatch = spec.ApplicableUnits.FirstOrDefault(u => u.TypeId == unit.TypeId);
                    if (unitToMatch == null)
                        return false;
                    if (!unitToMatch.IsEquals(unit))
                        return false;
                }
            }

            if (spec.StorageUnit != null && StorageUnit != null)
            {
                if (!spec.StorageUnit.IsEquals(StorageUnit))
                    return false;
            }
            return true;
        }
    }
}
