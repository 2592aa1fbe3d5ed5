using Autodesk.DataExchange;
namespace InventorConnector
{
    /// <summary>
    /// store a property if auto save box is selected.
    /// </summary>
    public class AutoSave
    {
       
        /// <summary>
        /// Get or set boolean for isAutoSave exchange.
        /// </summary>
        public bool IsAutoSave { get; set; }
    }
}
