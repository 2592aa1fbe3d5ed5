using Inventor;

namespace InventorConnector.UI
{
    /// <summary>
    /// Application starts out null; callers must assign it before use.
    /// </summary>
    internal class UiManagerOptions
    {
        /// <summary>
        /// Inventor application instance
        /// </summary>
        internal Application application { get; set; }
    }
}
