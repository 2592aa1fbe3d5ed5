/*
 * Holds one shared static logger; callers use ?. because it may still be null.
 */
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange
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
