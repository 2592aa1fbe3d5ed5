using Microsoft.Extensions.Logging;

namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>
    /// One shared logger for the whole process; it stays null until SetLogger is called.
    /// </summary>
    internal static class Logging
    {
        /// <summary>
        /// To Log the messages.
        /// </summary>
#pragma warning disable SA1401 // Fields should be private
        public static ILogger? logger;
#pragma warning restore SA1401 // Fields should be private

        /// <summary>
        /// Set the logger
        /// </summary>
        public static void SetLogger(ILogger logger)
        {
            // Replaces any earlier logger; the last call wins.
            Logging.logger = logger;
        }
    }
}
