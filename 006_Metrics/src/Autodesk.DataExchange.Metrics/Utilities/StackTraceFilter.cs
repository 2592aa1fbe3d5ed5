using System;
using System.Linq;

namespace Autodesk.DataExchange.Metrics.Utilities
{
    internal static class StackTraceFilter
    {
        private static readonly string[] FrameworkPrefixes = { "at System.", "at Microsoft.", "at Newtonsoft.", "at Polly.", "at Serilog." };

        /// <summary>
        /// Keeps the first frames of a stack trace that belong to the application (not to .NET or outside libraries).
        /// </summary>
        public static string FilterApplicationFrames(string stackTrace, int maxFrames)
        {
            if (string.IsNullOrEmpty(stackTrace))
            {
                return string.Empty;
            }

            var frames = stackTrace
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim())
                .Where(line => line.StartsWith("at ", StringComparison.Ordinal))
                .Where(line => !FrameworkPrefixes.Any(prefix => line.StartsWith(prefix, StringComparison.Ordinal)))
                .Take(maxFrames);

            return string.Join(Environment.NewLine, frames);
        }
    }
}
