using System.Collections.Generic;
using System.Linq;
using Inventor;

namespace InventorConnector.CADFramework.Models;

/// <summary>
/// Collects property values for an issue into per-set batch arrays,
/// enabling a single <c>SetPropertyValues</c> call per property set
/// instead of one round-trip per property.
/// </summary>
public class PropertyBatchCollector
{
    /// <summary>
    /// These four names are the only accepted set names, and they must match the names ApplyTo
    /// passes to ApplyBatch.
    /// </summary>
    private readonly Dictionary<string, List<(string Name, object Value)>> _batches = new()
    {
        { "Inventor Summary Information", new() },
        { "Inventor Document Summary Information", new() },
        { "Design Tracking Properties", new() },
        { "Inventor User Defined Properties", new() },
    };

    /// <summary>
    /// Add a single property to the batch for the given property set.
    /// </summary>
    public void Add(string propertySetName, string propertyName, object value)
    {
        // Properties for any other set name are dropped silently.
        if (_batches.TryGetValue(propertySetName, out var batch))
        {
            batch.Add((propertyName, value));
        }
    }

    /// <summary>
    /// Apply all collected properties to the four standard Inventor property sets
    /// using batch COM calls.
    /// </summary>
    public void ApplyTo(
        PropertySet summaryInformation,
        PropertySet documentSummary,
        PropertySet designTracking,
        PropertySet custom)
    {
        // Sets are written in this order. An exception in one set stops the sets after it.
        ApplyBatch("Inventor Summary Information", summaryInformation);
        ApplyBatch("Inventor Document Summary Information", documentSummary);
        ApplyBatch("Design Tracking Properties", designTracking);
        ApplyBatch("Inventor User Defined Properties", custom);
    }

    private void ApplyBatch(string setName, PropertySet? propertySet)
    {
        // A null property set is skipped, and its batch stays collected.
        if (propertySet == null)
        {
            return;
        }

        if (!_batches.TryGetValue(setName, out var batch) || batch.Count == 0)
        {
            return;
        }

        // Names and values come from the same list in the same order, so index i in both arrays
        // describes one property.
        var names = batch.Select(b => b.Name).ToArray();
        var values = batch.Select(b => b.Value).ToArray();

        // Single COM round-trip replaces N individual SetProperty calls
        propertySet.SetPropertyValues(ref names, ref values);
    }

    /// <summary>
    /// Returns the accumulated property names for a given set.
    /// </summary>
    public string[] GetNames(string propertySetName)
    {
        return _batches.TryGetValue(propertySetName, out var batch)
            ? batch.Select(b => b.Name).ToArray()
            : [];
    }

    /// <summary>
    /// Returns the accumulated property values for a given set.
    /// </summary>
    public object[] GetValues(string propertySetName)
    {
        return _batches.TryGetValue(propertySetName, out var batch)
            ? batch.Select(b => b.Value).ToArray()
            : [];
    }
}
