using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Utilities
{
    /// <summary>
    /// This class represents the options for the exchange manager, including the handler mode and the registry containing dependencies.
    /// </summary>
    internal class ExchangeManagerOptions
    {
        /// <summary>
        /// Gets or sets the handler mode used by the exchange manager.
        /// </summary>
        internal HandlerMode Mode { get; set; } = HandlerMode.Create;

        /// <summary>
        /// Represents the application registry containing the dependencies required by the handlers to perform their operations.
        /// </summary>
        internal IApplicationRegistry? Registry { get; set; }
    }
}
