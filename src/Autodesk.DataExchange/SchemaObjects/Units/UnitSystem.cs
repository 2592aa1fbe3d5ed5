namespace Autodesk.DataExchange.SchemaObjects.Units
{
    /// <summary>
    /// Defines the system to use when getting a <see cref="Unit"/> via
    /// <see cref="Unit.GetUnitFromTypeId"/>
    /// </summary>
    public enum UnitSystem
    {
        /// <summary>
        /// Metric is 0, so it is the default(UnitSystem) value.
        /// </summary>
        Metric,
        Imperial
    }
}
