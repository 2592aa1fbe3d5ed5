using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.DataExchange.Metrics.Utilities
{
    /// <summary>
    /// Errors of one signature (type, method, top stack frame), counted once.
    /// </summary>
    internal class ErrorGroup
    {
        public int Count { get; set; }

        public string Message { get; set; }

        public string Module { get; set; }

        public Exception Exception { get; set; }

        public string MethodName { get; set; }

        public string StackTrace { get; set; }
    }

    internal static class ErrorAggregator
    {
        /// <summary>
        /// Groups errors by signature, keeping the order in which each signature first appears.
        /// </summary>
        public static List<ErrorGroup> AggregateErrors(List<Insights.SessionManager.Error> errors)
        {
            return errors
                .GroupBy(error => error.ErrorSignature)
                .Select(group =>
                {
                    var first = group.First();
                    return new ErrorGroup
                    {
                        Count = group.Count(),
                        Message = first.Message,
                        Module = first.Module,
                        Exception = first.Exception,
                        MethodName = first.MethodName,
                        StackTrace = first.StackTrace
                    };
                })
                .ToList();
        }
    }
}
