/*
 * Records one error's message, stack trace, method name and optional exception, and derives
 * JSON-ignored type, module and signature values from them.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    internal class Error
    {
        public string Message = "Undefined";

        public string? StackTrace;
        public string? MethodName;

        public Exception? Exception;
        
        /// <summary>
        /// Settable only within this assembly.
        /// </summary>
        public bool IsCritical { get; internal set; }

        [JsonIgnore]
        public string ErrorType => Exception?.GetType().Name ?? "Error";

        [JsonIgnore]
        public string? Module => Exception?.TargetSite?.DeclaringType?.Assembly.GetName().Name;

        /// <summary>
        /// With no exception, method Load and an empty trace, the signature is Error|Load|Unknown.
        /// </summary>
        [JsonIgnore]
        public string ErrorSignature => $"{ErrorType ?? "Error"}|{MethodName ?? "Unknown"}|{GetTopStackFrame()}";

        private string GetTopStackFrame()
        {
            if (string.IsNullOrEmpty(StackTrace)) return "Unknown";

            // Splits only on Environment.NewLine and keeps the first non-empty line, trimmed.
            return StackTrace
                .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .FirstOrDefault()?.Trim() ?? "Unknown";
        }
        
    }
}
