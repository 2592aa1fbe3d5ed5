/*
 * Holds one session's status, operation type, context, errors, warnings, metrics, timestamps and
 * skipped elements for JSON output, omitting null members.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataExchange.Metrics.SkippedElements;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    internal class Session
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string as its Id.
        /// </summary>
        public string Id = Guid.NewGuid().ToString();

        public SessionStatus Status;

        public OperationType OperationType;

        public SessionContext? Context;

        public List<Error> Errors = new();

        public List<Warning> Warnings = new();

        /// <summary>
        /// Starts null and is omitted from JSON until assigned.
        /// </summary>
        public List<OperationMetric>? PerformanceMetrics;

        public TimeStamps? TimeStamps;

        public List<SkippedElement> SkippedElements { get; set; } = new();
        
        public SkippedElementsSummary SkippedElementsSummary { get; set; }
    }
}
