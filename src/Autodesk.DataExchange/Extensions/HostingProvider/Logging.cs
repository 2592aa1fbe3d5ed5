/*
 * Holds one static logger for this namespace. SetLogger overwrites it, and callers skip logging
 * while it is null.
 */
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Extensions.HostingProvider
{
    internal static class Logging
    {
        internal static ILogger logger;

        public static void SetLogger(ILogger logger)
        {
            Logging.logger = logger;
        }
    }
}
