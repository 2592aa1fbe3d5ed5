/*
 * Holds the import options saved with an exchange, including two 3D points for origin and
 * placement. ExchangeReader fills it by deserializing JSON stored in a document attribute.
 */
using InventorConnector.Enum;

namespace InventorConnector.CADFramework.Models
{
    public class ExchangeImportDetails
    {
        public bool ImportLevel { get; set; }
        public ExchangePlacementOptions ExchangePlacementOptions { get; set; }
        public Point3D ExchangeOrigin { get; set; }
        public Point3D ExchangePlacement { get; set; }
        public bool ExchangeGroup { get; set; }
    }

    public class Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
