namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Application mode to define the use of library.
    /// </summary>
    public enum ApplicationMode
    {
        /// <summary>
        /// Application mode for only reading exchanges.
        /// </summary>
        ReadOnly = 1,
        
        /// <summary>
        /// Application mode for creating exchange only.
        /// </summary>
        WriteOnly = 2,

        /// <summary>
        /// Application mode for both create and read.
        /// </summary>
        ReadWrite = 3,

        /// <summary>
        /// Application mode for a connector that both reads and writes exchanges (connector UI "hybrid").
        /// </summary>
        Hybrid = 4,

        /// <summary>
        /// Application mode not set yet (the older WPF connector UI's initial value).
        /// </summary>
        Unknown = 0
    }
}
