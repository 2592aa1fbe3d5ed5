
/*
 * Holds the mesh and BRep output formats, with geometry filters defaulting to All.
 */
namespace Autodesk.DataExchange
{
    public class GeometryOutputOptions
    {
        public MeshOutputFormat MeshOutputFormat { get; set; }

        public BrepOutputFormat BrepOutputFormat { get; set; }

        public GeometryFilters GeometryFilters { get; set; } = GeometryFilters.All;
    }
}
