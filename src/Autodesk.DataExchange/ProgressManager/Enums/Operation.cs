using System.ComponentModel;

namespace Autodesk.DataExchange.ProgressManager.Enums
{
    /// <summary>
    /// User action/operation that is being tacked for the progress updates
    /// Possible Operations: Load, Create, Update, LoadLatest
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Members have implicit values from 0 in declaration order (Create 0, LoadLatest 3), so
        /// reordering them renumbers them.
        /// </summary>
        [Description("Create")]
        Create,
        [Description("Load")]
        Load,
        [Description("Update")]
        Update,
        [Description("LoadLatest")]
        LoadLatest
    }
}
