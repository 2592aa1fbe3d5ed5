/*
 * Settable holder for exchange import choices: a placement option, origin and placement points,
 * and two flags, with no logic.
 */
namespace Inventor24CADUtility.Models
{
    public class ExchangeImportDetails
    {
        public bool ImportLevel { get; set; }

        public ExchangePlacementOptions ExchangePlacementOptions { get; set; }

        public Point3D ExchangeOrigin { get; set; }

        public Point3D ExchangePlacement { get; set; }

        public bool ExchangeGroup { get; set; }
    }
}
