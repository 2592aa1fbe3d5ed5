using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Autodesk.DataExchange.Insights
{
    public static class Metrics
    {
        /// <summary>
        /// Keyed by uniqueid when given, else by id. DisplayName keeps id, so entries with
        /// different unique keys merge in reports.
        /// </summary>
        private static Dictionary<string, TimeMeasurement> stopWatches = new Dictionary<string, TimeMeasurement>();
        private static SortedDictionary<string, int> counters = new SortedDictionary<string, int>();
        private static bool collectMetrics = false;
        /// <summary>
        /// Ids containing "API" are recorded only when both this and collectMetrics are true.
        /// </summary>
        private static bool apiLevelLog = false; //Only API level performance logs / Such metrics belong to only api performance logs. 
        /// <summary>
        /// api can start the tracking of a metric. Should call only from API level. 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uniqueid"></param>
        public static void StartTracking(string id, string uniqueid = null)
        {
            //This block is used for only API level performance logs. Ignore API metrics unless API level logging is enabled. 
            if (id.Contains("API") && !apiLevelLog)
                return;

            // The API check above calls Contains on id, so id must be non-null even when
            // collection is off.
            if (!collectMetrics)
                return;

            string displayName = id;
            string uniqueKey = id;
            if (!string.IsNullOrEmpty(uniqueid))
                uniqueKey = uniqueid;


            lock (stopWatches)
            {
                // Starting an existing key resumes its stopwatch, so its elapsed time adds up over
                // every start/stop pair.
                if (stopWatches.ContainsKey(uniqueKey))
                {
                    stopWatches[uniqueKey].StopWatch.Start();
                }
                else
                {
                    TimeMeasurement timeMeasurement = new TimeMeasurement();
                    timeMeasurement.StopWatch.Start();
                    timeMeasurement.DisplayName = displayName;
                    stopWatches.Add(uniqueKey, timeMeasurement);
                }
            }
        }
        /// <summary>
        /// api can end the tracking of a metric. Should call only from API level. 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uniqueid"></param>
        /// <returns>elapsedtime </returns>
        public static long StopTracking(string id, string uniqueid = null)
        {
            //This block is used for only API level performance logs. Ignore API metrics unless API level logging is enabled. 
            if (id.Contains("API") && !apiLevelLog)
                return 0;

            // While collection is off a stop is ignored, so a stopwatch started before disabling
            // keeps running.
            if (!collectMetrics)
                return 0;

            long elapsedMilliseconds = 0;

            string uniqueKey = id;
            if (!string.IsNullOrEmpty(uniqueid))
                uniqueKey = uniqueid;


            lock (stopWatches)
            {
                if(stopWatches.TryGetValue(uniqueKey,out TimeMeasurement CurrentStopwatchObj))
                {
                    CurrentStopwatchObj.StopWatch.Stop();
                    // ElapsedMilliseconds is cumulative, so the return value is the key's total,
                    // not just this interval.
                    elapsedMilliseconds = CurrentStopwatchObj.StopWatch.ElapsedMilliseconds;
                    // Subtracting the earlier logs leaves only this interval. Cumulative stops at
                    // 40 and then 100 ms log 40 and 60.
                    CurrentStopwatchObj.TimeLogs.Add(elapsedMilliseconds - CurrentStopwatchObj.TimeLogs.Sum());
                }
                else
                {
                    // An unmatched stop only prints a message and returns 0.
                    Console.WriteLine("Unable to find an entry matching the key: " + uniqueKey);
                }
                    
            }
            return elapsedMilliseconds;
        }

        /// <summary>
        /// Create custom counter and store it in global dictionary. 
        /// </summary>
        /// <param name="id"></param>
        public static void CreateCounter(string id)
        {
            //This block is used for only API level performance logs. Ignore API metrics unless API level logging is enabled. 
            if (id.Contains("API") && !apiLevelLog)
                return;

            if (!collectMetrics)
                return;

            lock (counters)
            {
                // A repeated create leaves the existing count untouched.
                if (counters.ContainsKey(id))
                {
                    Console.WriteLine("Counter with the key: " + id + " already exists.");
                }
                else
                {
                    counters.Add(id, 0);
                }
            }
        }

        /// <summary>
        /// Simply it will incremnet the counter by 1 (default value) or once can pass particular number to increment. 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="increment"></param>
        public static void IncrementCounter(string id, int increment = 1)
        {
            //This block is used for only API level performance logs. Ignore API metrics unless API level logging is enabled. 
            if (id.Contains("API") && !apiLevelLog)
                return;

            if (!collectMetrics)
                return;

            lock (counters)
            {
                // Counters are never created implicitly. CreateCounter must run first, or the
                // increment is dropped.
                if (counters.ContainsKey(id))
                {
                    counters[id] = counters[id] + increment;
                }
                else
                {
                    Console.WriteLine("Counter with the key: " + id + " does not exist.");
                }
            }
        }

        /// <summary>
        /// to get the report of all captured metrics track as string. 
        /// </summary>
        /// <returns></returns>
        internal static string GetString()
        {
            var stringBuilder = new StringBuilder();

            //For same named ranges, such as reader.begin, reader.mm2.load, reader.prism.official.load. Merge them. 
            //This is also needed to do the percentile calculation. 
            foreach (var item in stopWatches.GroupBy(item => item.Value.DisplayName).ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList()))
            {
                var eventTimes = item.Value.SelectMany(i => i.TimeLogs).ToList();
                // Sums the cumulative stopwatches. A still-running one adds its time so far,
                // though it has no event logged yet.
                var elapsedTime = item.Value.Sum(s => s.StopWatch.ElapsedMilliseconds);
                stringBuilder.Append($"{item.Key}: {elapsedTime} ms, # of events: {eventTimes.Count}");
                // Percentiles need at least two events. With one event every percentile would give
                // the same value.
                if (eventTimes.Count >1)
                {
                    double tenp = Percentile(eventTimes, 0.1);
                    double fiftyp = Percentile(eventTimes, 0.5);
                    double ninetyfivep = Percentile(eventTimes, 0.95);
                    double ninetyninep = Percentile(eventTimes, 0.99);

                    stringBuilder.Append($", 10p: {tenp} ms, 50p: {fiftyp} ms, 95p: {ninetyfivep} ms, 99p: {ninetyninep} ms");
                }
                stringBuilder.AppendLine();
            }

            // SortedDictionary prints the counters in key order.
            foreach (var item in counters)
            {
                stringBuilder.AppendLine($"{item.Key}: {item.Value} ");
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// to get the report of all matching captured metrics track. as string 
        /// </summary>
        /// <returns></returns>
        internal static string GetStringOf(string keySubString)
        {
            var stringBuilder = new StringBuilder();

            //For same named ranges, such as reader.begin, reader.mm2.load, reader.prism.official.load. Merge them. 
            //This is also needed to do the percentile calculation. 
            foreach (var item in 
                stopWatches.Where(item => item.Value.DisplayName.Contains(keySubString))
                .GroupBy(item => item.Value.DisplayName)
                .ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList()))
            {
                var eventTimes = item.Value.SelectMany(i => i.TimeLogs).ToList();
                var elapsedTime = item.Value.Sum(s => s.StopWatch.ElapsedMilliseconds);
                stringBuilder.Append($"{item.Key}: {elapsedTime} ms, # of events: {eventTimes.Count}");
                if (eventTimes.Count > 1)
                {
                    double tenp = Percentile(eventTimes, 0.1);
                    double fiftyp = Percentile(eventTimes, 0.5);
                    double ninetyfivep = Percentile(eventTimes, 0.95);
                    double ninetyninep = Percentile(eventTimes, 0.99);

                    stringBuilder.Append($", 10p: {tenp} ms, 50p: {fiftyp} ms, 95p: {ninetyfivep} ms, 99p: {ninetyninep} ms");
                }
                stringBuilder.AppendLine();
            }

            // All counters are printed, whatever keySubString is.
            foreach (var item in counters)
            {
                stringBuilder.AppendLine($"{item.Key}: {item.Value} ");
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// to get the total time in milliseconds of API level tracks  
        /// </summary>
        /// <param name="keySubString"></param>
        /// <returns></returns>
        internal static double GetAPITime(string keySubString = null)
        {
            // Null or empty falls back to "API Call". Such ids were recorded only if API metrics
            // were enabled while tracking.
            if (string.IsNullOrEmpty(keySubString))
            {
                keySubString = "API Call";
            }
            return GetTime(keySubString);
        }
        /// <summary>
        /// to get the total time in milliseconds of all matching metrics track, filtered as per substring 
        /// </summary>
        /// <param name="keySubString"></param>
        /// <returns></returns>
        internal static double GetTime(string keySubString = null)
        {
            var sb = new StringBuilder();
            var eventWiseData =
                   stopWatches.GroupBy(item => item.Value.DisplayName)
                   .ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList());

            // With no key, the unfiltered grouping above is used and every entry is summed.
            if (!string.IsNullOrEmpty(keySubString))
            {
                eventWiseData = stopWatches.Where(item => item.Value.DisplayName.Contains(keySubString))
                    .GroupBy(item => item.Value.DisplayName)
                    .ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList());
            }

            double totalElapsedTime = 0;
            foreach (var item in eventWiseData)
            {
                var elapsedTime = item.Value.Sum(s => s.StopWatch.ElapsedMilliseconds);
                totalElapsedTime += elapsedTime;
            }
            return totalElapsedTime;
        }
        /// <summary>
        /// to get the total time in milliseconds of the metrics track matching the key exactly   
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static double GetTimeOf(string key = null)
        {
            var sb = new StringBuilder();
            var eventWiseData =
                   stopWatches.GroupBy(item => item.Value.DisplayName)
                   .ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList());

            if (!string.IsNullOrEmpty(key))
            {
                // Exact match on DisplayName. A null or empty key sums every entry instead.
                eventWiseData = stopWatches.Where(item => item.Value.DisplayName == key)
                    .GroupBy(item => item.Value.DisplayName)
                    .ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList());
            }

            double totalElapsedTime = 0;
            foreach (var item in eventWiseData)
            {
                var elapsedTime = item.Value.Sum(s => s.StopWatch.ElapsedMilliseconds);
                totalElapsedTime += elapsedTime;
            }
            return totalElapsedTime;
        }

        /// <summary>
        /// to set if metrics needs to be tracked. 
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableMetrics(bool enable)
        {
            // Toggling does not clear recorded data; ClearMetrics does that.
            collectMetrics = enable;
        }

        /// <summary>
        /// If enabled, API level calls are tracked as well.
        /// Helpful for generating export or import performance logs
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAPIMetrics(bool enable)
        {
            apiLevelLog = enable;
        }

        /// <summary>
        /// reset all track captured info
        /// </summary>
        internal static void ClearMetrics()
        {
            // The two locks are taken one after the other, never nested.
            lock (stopWatches)
            {
                stopWatches.Clear();
            }
            lock (counters)
            {
                counters.Clear();
            }
        }
        /// <summary>
        /// To get the percentile calculation. 
        /// </summary>
        /// <param name="sequence"></param>
        /// <param name="excelPercentile"></param>
        /// <returns></returns>
        private static double Percentile(List<double> sequence, double excelPercentile)
        {
            // Sorts the caller's list in place. Uses the 1-based rank n = (N-1)*p + 1 with linear
            // interpolation. For N=5 and p=0.95, n=4.8, giving s[3] + 0.8*(s[4]-s[3]). Needs a
            // non-empty list and p in [0,1].
            sequence.Sort();   
            int N = sequence.Count;
            double n = (N - 1) * excelPercentile + 1;
            // The end cases return directly because n == N would otherwise read sequence[N], past
            // the end.
            if (n == 1d) return sequence[0];
            else if (n == N) return sequence[N - 1];
            else
            {
                int k = (int)n;
                double d = n - k;
                return sequence[k - 1] + d * (sequence[k] - sequence[k - 1]);
            }
        }
        internal static PerformanceMetricReport GetMetricsReport()
        {
            PerformanceMetricReport report = new PerformanceMetricReport();

            // One operation per DisplayName; counters are not part of the report.
            PopulateReport(report, stopWatches);

            return report;
        }
        //Report is an object, populated for  performance metrics track.  
        private static void PopulateReport(PerformanceMetricReport report, Dictionary<string, TimeMeasurement> stopWatchDict)
        {
            //For same named ranges, such as reader.begin, reader.mm2.load, reader.prism.official.load. Merge them. 
            //This is also needed to do the percentile calculation. 
            foreach (var item in stopWatchDict.GroupBy(item => item.Value.DisplayName).ToDictionary(k => k.Key, v => v.Select(e => e.Value).ToList()))
            {
                var elapsedTime = item.Value.Sum(s => s.StopWatch.ElapsedMilliseconds);
                var eventTimes = item.Value.SelectMany(i => i.TimeLogs).ToList();
                report.AddOperation(item.Key, elapsedTime, eventTimes.Count);
            }
        }

    }

}
