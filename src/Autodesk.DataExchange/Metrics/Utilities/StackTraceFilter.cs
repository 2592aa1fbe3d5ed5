using System.Collections.Generic;

namespace Autodesk.DataExchange.Metrics.Utilities
{
    internal static class StackTraceFilter
    {
        private static readonly string[] FrameworkPrefixes = new[]
        {
            "at System.", "at Microsoft.", "at MS.", "at Newtonsoft.", "at Serilog.", "at AngleSharp."
        };

        /// <summary>
        /// Keeps the first frames of a stack trace that belong to the application (not to .NET or outside libraries).
        /// </summary>
        public static string FilterApplicationFrames(string stackTrace, int maxFrames)
        {
            if (string.IsNullOrEmpty(stackTrace))
                return string.Empty;

            var lines = stackTrace.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            var kept = new List<string>();

            foreach (var line in lines)
            {
                var trimmed = line.Trim();
                var isFramework = false;
                foreach (var prefix in FrameworkPrefixes)
                {
                    if (trimmed.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase))
                    {
                        isFramework = true;
                        break;
                    }
                }

                if (!isFramework)
                {
                    kept.Add(line);
                    if (kept.Count >= maxFrames)
                        break;
                }
            }

            // If every frame was framework, fall back to the head of the original trace so we never emit an empty string.
            if (kept.Count == 0)
            {
                var fallback = System.Math.Min(maxFrames, lines.Length);
                return string.Join(System.Environment.NewLine, lines, 0, fallback);
            }

            return string.Join(System.Environment.NewLine, kept);
        }
    }
}
