using System.Collections.Generic;
using System.Diagnostics;

namespace Autodesk.DataExchange.Insights
{
    /// <summary>
    /// Stopwatch of one tracked metric and the elapsed times of its events.
    /// </summary>
    internal class TimeMeasurement
    {
        public Stopwatch StopWatch { get; } = new Stopwatch();

        public string DisplayName { get; set; }

        public List<double> TimeLogs { get; } = new List<double>();
    }
}
