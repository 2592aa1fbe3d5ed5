using System.Collections.Generic;

namespace Autodesk.DataExchange.Metrics.SkippedElements
{
    /// <summary>
    /// Summary of the skipped elements of a session, written to the session report.
    /// </summary>
    internal class SkippedElementsSummary
    {
        public int TotalCount { get; set; }

        public Dictionary<string, int> CountByType { get; set; }

        /// <summary>
        /// Level0 -> Level1 -> element names.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<string>>> Hierarchy { get; set; }

        public int FailedCount { get; set; }

        public int UnsupportedCount { get; set; }

        public string ReportPath { get; set; }
    }
}
