using System.ComponentModel;
using InventorConnector.Attributes;

namespace InventorConnector.Enum
{
    /// <summary>
    /// Where a loaded exchange is placed in the assembly (advanced load options; the description is the label shown).
    /// </summary>
    public enum ExchangePlacementOptions
    {
        /// <summary>
        /// Declaration order fixes the underlying values, from 0 here to 3 for RelocateExchange.
        /// Reordering or inserting members changes what any stored value maps to.
        /// </summary>
        [Description("Inventor origin to exchange origin")]
        [Tooltip("Places the exchange origin at the origin of the assembly.")]
        InventorOriginToExchangeOrigin,

        [Description("Place exchange origin at X, Y, Z")]
        [Tooltip("Places the exchange origin at the coordinates entered, in the document's display length unit.")]
        PlaceExchangeOriginAtXYZ,

        [Description("Place exchange origin at a picked point")]
        [Tooltip("After loading, the exchange follows the mouse in the view.")]
        PlaceExchangePickPoint,

        [Description("Relocate exchange")]
        [Tooltip("After loading, pick a point on the exchange and then the point to move it to.")]
        RelocateExchange,
    }
}
