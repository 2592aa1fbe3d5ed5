using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Metrics.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Autodesk.DataExchange.Metrics.SkippedElements;
using System.Reflection;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// Process-wide tracker that holds at most one session at a time. Shared state is guarded by
    /// the static sessionLock.
    /// </summary>
    internal class SessionManager : ISessionManager
    {
        private static readonly object sessionLock = new object();
        private static SessionManager instance;
        /// <summary>
        /// Caps the error groups sent in one ADP event. Extra groups are dropped, but
        /// DXSDK.Errors.Count still reports every error.
        /// </summary>
        private const int MaxErrorGroups = 6;
        private Session currentSession;
        private string outputDirectory;
        private bool isSessionManagerEnabled;
        private string skippedElementsOutputDirectory;
        private ConnectorInfo connectorInfo;
        private ADPAnalytics.IAdpAnalytics adpAnalytics;

        private SessionManager()
        {
        }

        private SessionManager(ADPAnalytics.IAdpAnalytics adpAnalytics)
        {
            this.adpAnalytics = adpAnalytics;
        }

        /// <summary>
        /// Reads currentSession once through ?., so it is false when no session exists. Locked
        /// callers can use it because their lock is reentrant.
        /// </summary>
        public bool IsCurrentSessionCancelled => currentSession?.Status == SessionStatus.CancelledByUser;

        public void EnableSessionManager()
        {
            lock (sessionLock)
            {
                isSessionManagerEnabled = true;
            }
        }

        /// <summary>
        /// Always returns false, the new state.
        /// </summary>
        public bool DisableSessionManager()
        {
            lock (sessionLock)
            {
                isSessionManagerEnabled = false;
                return isSessionManagerEnabled;
            }
        }

        /// <summary>
        /// The first caller creates the instance. An instance created here has no ADP client until
        /// SetAdpInstance is called.
        /// </summary>
        public static SessionManager GetInstance()
        {
            lock (sessionLock)
            {
                if (instance == null)
                {
                    instance = new SessionManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Replaces the client for every later StopSession, whichever GetInstance overload created
        /// the instance.
        /// </summary>
        public void SetAdpInstance(ADPAnalytics.IAdpAnalytics adpAnalyticsInstance)
        {
            this.adpAnalytics = adpAnalyticsInstance;
        }


        /// <summary>
        /// The argument is only used when no instance exists yet. Otherwise the existing instance
        /// keeps its current client.
        /// </summary>
        public static SessionManager GetInstance(ADPAnalytics.IAdpAnalytics adpAnalytics)
        {
            lock (sessionLock)
            {
                if (instance == null)
                {
                    instance = new SessionManager(adpAnalytics);
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the shared instance, not necessarily this object.
        /// </summary>
        public ISessionManager GetSharedInstance()
        {
            return GetInstance();
        }

        /// <summary>
        /// StartSession copies this reference into the session context, so a change only reaches
        /// sessions started afterwards.
        /// </summary>
        internal void SetConnectorInfo(ConnectorInfo connectorInfo)
        {
            if (connectorInfo == null)
            {
                throw new System.ArgumentNullException(nameof(connectorInfo));
            }

            this.connectorInfo = connectorInfo;
        }

        public void SetOutputDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new System.ArgumentNullException(nameof(path));
            }
            lock (sessionLock)
            {
                // Reports go to a fixed subfolder: "out" becomes "out/Session-Reports". Every
                // session JSON is written under it.
                outputDirectory = System.IO.Path.Combine(path, "Session-Reports");
                if (!System.IO.Directory.Exists(outputDirectory))
                {
                    System.IO.Directory.CreateDirectory(outputDirectory);
                }
            }
        }

        public void SetSkippedElementReportDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new System.ArgumentNullException(nameof(path));
            }
            lock (sessionLock)
            {
                // A path whose last folder is already "logs" (any case) is used as is. Otherwise
                // "Logs" is appended, so "app" gives "app/Logs/SkippedElement-Reports".
                var logsPath = path;
                try
                {
                    var directoryName = new DirectoryInfo(path).Name;
                    if (!directoryName.Equals("logs", StringComparison.OrdinalIgnoreCase))
                    {
                        logsPath = System.IO.Path.Combine(path, "Logs");
                    }
                }
                catch
                {
                    // If DirectoryInfo rejects the path, "Logs" is appended without checking the
                    // folder name.
                    logsPath = System.IO.Path.Combine(path, "Logs");
                }

                if (!System.IO.Directory.Exists(logsPath))
                {
                    System.IO.Directory.CreateDirectory(logsPath);
                }
                skippedElementsOutputDirectory = System.IO.Path.Combine(logsPath, "SkippedElement-Reports");
                if (!System.IO.Directory.Exists(skippedElementsOutputDirectory))
                {
                    System.IO.Directory.CreateDirectory(skippedElementsOutputDirectory);
                }
            }
        }

        /// <summary>
        /// Returns null when disabled or when a session is already running. Only the returned id
        /// can stop the session.
        /// </summary>
        public string StartSession(OperationType operationType, IEnumerable<ExchangeInfo> exchangeInfos = null)
        {
            if (!isSessionManagerEnabled)
            {
                return null;
            }
            lock (sessionLock)
            {
                // An existing session is never replaced. The caller gets null and the running
                // session continues.
                if (currentSession != null)
                {
                    return null; // A session is already in progress
                }

                // Reset static HTML file path for new session
                SkippedElementReportGenerator.htmlfilePath = string.Empty;

                // Version of the assembly holding this code, not of the host application.
                var sdkVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();


                // Get .NET Version
                string dotnetRuntime =
                    (Assembly.GetEntryAssembly()?.GetCustomAttribute<System.Runtime.Versioning.TargetFrameworkAttribute>()
                        ?.FrameworkName);

                // Initialize the list of exchange IDs
                var exchanges = exchangeInfos?
                    .Select(exchangeInfo => new ExchangeMetadata
                    {
                        ExchangeId = exchangeInfo.ExchangeId,
                        ExchangeInfo = exchangeInfo
                    })
                    .ToList();

                // Create a new session
                currentSession = new Session
                {
                    Context = new SessionContext()
                    {
                        SdkVersion = sdkVersion,
                        DotNetRuntime = dotnetRuntime,
                        Connector = connectorInfo,
                        Exchanges = exchanges ?? new List<ExchangeMetadata>()
                    },
                    OperationType = operationType,
                    Status = SessionStatus.Started,
                    TimeStamps = new TimeStamps { SessionStart = DateTime.Now }
                };

                // Clear metric report (Performance Metrics clean up)
                Metrics.ClearMetrics();

                // StopSession ignores any id other than this one.
                return currentSession.Id;
            }
        }

        /// <summary>
        /// Matches entries by ExchangeId. A matching entry keeps its element counts and workflow
        /// attributes, and only its ExchangeInfo is replaced. If the input repeats an id, the last
        /// occurrence wins.
        /// </summary>
        public void SetCurrentSessionExchangeInfos(IEnumerable<ExchangeInfo> exchangeInfos)
        {
            // Null check and Nothing to set
            if(exchangeInfos == null || !exchangeInfos.Any())
            {
                return;
            }

            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }

                foreach (var exchangeInfo in exchangeInfos)
                {
                    // Find existing exchange or create new one
                    var existingExchange = currentSession.Context.Exchanges.FirstOrDefault(e => e.ExchangeId == exchangeInfo.ExchangeId);

                    if (existingExchange == null)
                    {
                        existingExchange = new ExchangeMetadata
                        {
                            ExchangeId = exchangeInfo.ExchangeId
                        };
                        currentSession.Context.Exchanges.Add(existingExchange);
                    }

                    existingExchange.ExchangeInfo = exchangeInfo;
                }
            }
        }

        /// <summary>
        /// Removes every exchange together with its counts and exchange-level workflow attributes.
        /// With no exchanges left, StopSession sends one session-level ADP event.
        /// </summary>
        public void ClearCurrentSessionInfos()
        {
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }
                currentSession.Context.Exchanges.Clear();
            }
        }

        /// <summary>
        /// Creates the exchange entry if it is missing.
        /// </summary>
        public void SetCurrentSessionElementCounts(string exchangeId, Dictionary<string, int> elementCounts)
        {
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }

                var existingExchange = currentSession.Context.Exchanges.FirstOrDefault(e => e.ExchangeId == exchangeId);
                if (existingExchange == null)
                {
                    existingExchange = new ExchangeMetadata
                    {
                        ExchangeId = exchangeId
                    };
                    currentSession.Context.Exchanges.Add(existingExchange);
                }

                // Stores the caller's dictionary itself, replacing any earlier one, so later
                // changes by the caller show up in the report.
                existingExchange.ElementCounts = elementCounts;
            }
        }

        /// <summary>
        /// Cancellation wins: a cancelled session is never marked failed. After a critical error is
        /// recorded, later failures are ignored so the first cause stays at the top.
        /// </summary>
        public void SetCurrentSessionAsFailed(Exception exception)
        {
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }

                if(IsCurrentSessionCancelled)
                {
                    return;
                }
                
                // A Failed status without a critical error can come from an AggregateException
                // with no inner exceptions. The next failure may then still log.
                if (currentSession.Status == SessionStatus.Failed)
                {
                    // If the session is already in failed state, don't add more errors
                    if (currentSession.Errors.Exists(e => e.IsCritical))
                    {
                        return;
                    }
                }
                // Exception processing
                LogCriticalErrortoSession(exception);
                // Set even when the exception added no error entry.
                currentSession.Status = SessionStatus.Failed;
            }
        }

        /// <summary>
        /// Overrides any earlier status, Failed included. Later failure or abort calls then return
        /// early.
        /// </summary>
        public void SetCurrentSessionAsCancelled()
        {
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }
                currentSession.Status = SessionStatus.CancelledByUser;
            }
        }

        /// <summary>
        /// May overwrite Failed. StopSession keeps AbortedByConnector as is.
        /// </summary>
        public void SetCurrentSessionAsAbortedByConnector(string errorMessage)
        {
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }

                if(IsCurrentSessionCancelled)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    // Keeps the error entry non-empty so the abort is visible in the report.
                    errorMessage = "Session aborted by connector (no details provided)";
                }

                var error = new Error { Message = errorMessage };
                currentSession.Errors.Add(error);
                currentSession.Status = SessionStatus.AbortedByConnector;
            }
        }

        /// <summary>
        /// A mismatched id is ignored. Without an output directory the session is discarded: no
        /// JSON, no metrics clearing and no ADP event.
        /// </summary>
        public void StopSession(string sessionId)
        {
            lock (sessionLock)
            {
                if (currentSession == null || currentSession?.Id != sessionId)
                {
                    return;
                }

                if (string.IsNullOrEmpty(outputDirectory))
                {
                    currentSession = null;
                    return;
                }
                // Must run before the status is computed, because failed elements add an error
                // that turns Completed into CompletedWithErrors.
                ProcessSkippedElements();
                // Get Performance Metric Report
                var performanceMetricReport = Metrics.GetMetricsReport();
                // Clear Performance Metrics for next session
                Metrics.ClearMetrics();

                // Set Performance Metrics info to current session
                currentSession.PerformanceMetrics = performanceMetricReport.Operations;

                currentSession.TimeStamps.SessionEnd = DateTime.Now;
                // Update session status based on errors and current status
                if (currentSession.Status == SessionStatus.Started ||
                    currentSession.Status == SessionStatus.Completed ||
                    currentSession.Status == SessionStatus.CompletedWithErrors)
                {
                    // Only Started, Completed and CompletedWithErrors reach here. Failed,
                    // AbortedByConnector and CancelledByUser pass through unchanged. Any error,
                    // including non-critical LogError entries, gives CompletedWithErrors.
                    if (currentSession.Errors.Count > 0)
                    {
                        currentSession.Status = SessionStatus.CompletedWithErrors;
                    }
                    else
                    {
                        currentSession.Status = SessionStatus.Completed;
                    }
                }
                // Serialize and save the session to a file
                var sessionJson = JsonConvert.SerializeObject(currentSession);
                // One file per session, named by its id, for example "<id>.json".
                var filePath = System.IO.Path.Combine(outputDirectory, $"{currentSession.Id}.json");
                // Recreated in case the folder was removed after SetOutputDirectory.
                if (!System.IO.Directory.Exists(outputDirectory))
                {
                    System.IO.Directory.CreateDirectory(outputDirectory);
                }
                System.IO.File.WriteAllText(filePath, sessionJson);
            }
            // Runs after the lock is released and before currentSession is cleared, because every
            // ADP helper reads currentSession.
            if (adpAnalytics != null) ProcessAdpEvent();
            // Clearing the session last lets the next StartSession succeed.
            currentSession = null;
        }

        /// <summary>
        /// Appends critical entries without touching the status. A null exception falls to the else
        /// branch with a placeholder message.
        /// </summary>
        private void LogCriticalErrortoSession(Exception exception)
        {
            if (exception is AggregateException aggregateException)
            {
                // Flatten lifts nested aggregates, so the count covers only leaf exceptions.
                var innerExceptions = aggregateException.Flatten().InnerExceptions;
                if (innerExceptions.Count == 0)
                {
                    return;
                }
                // A single inner exception is recorded as if it had been thrown directly, without
                // the wrapper.
                if (innerExceptions.Count == 1)
                {
                    Error error = new Error
                    {
                        IsCritical = true,
                        Message = innerExceptions[0]?.Message,
                        StackTrace = innerExceptions[0]?.StackTrace,
                        MethodName = innerExceptions[0]?.TargetSite?.Name,
                        Exception= innerExceptions[0]
                    };
                    currentSession.Errors.Add(error);
                    return;
                }
                // For example "Multiple errors occurred: IOException; TimeoutException". The
                // summary is the only critical entry; each inner exception follows as a
                // non-critical one.
                var allExceptionTypes = string.Join("; ", innerExceptions.Select(e => e.GetType().Name));
                Error aggregateError = new Error
                {
                    IsCritical = true,
                    Message = "Multiple errors occurred: " + allExceptionTypes,
                    StackTrace = exception?.StackTrace,
                    MethodName = exception?.TargetSite?.Name,
                    Exception = exception
                };
                currentSession.Errors.Add(aggregateError);
                foreach (var ex in innerExceptions)
                {
                    currentSession.Errors.Add(new Error
                    {
                        Message = ex.Message,
                        StackTrace = ex.StackTrace,
                        MethodName = ex.TargetSite?.Name,
                        Exception = ex
                    });
                }
            }
            else
            {
                Error error = new Error
                {
                    IsCritical = true,
                    Message = exception?.Message ?? "Unknown error - no exception details available",
                    StackTrace = exception?.StackTrace,
                    MethodName = exception?.TargetSite?.Name,
                    Exception = exception
                };
                currentSession.Errors.Add(error);
            }
        }

        /// <summary>
        /// Failed elements add one error and Unsupported ones add one warning. For example, 3
        /// failed and 2 unsupported give "3 failed elements during the session." and "2 skipped
        /// elements during the session." Other types only appear in the summary counts.
        /// </summary>
        private void ProcessSkippedElements()
        {
            // Generate skipped elements report
            if (currentSession.SkippedElements != null && currentSession.SkippedElements.Any())
            {
                // Log warnings about failed and skipped elements
                int failedCount = currentSession.SkippedElements.Count(e => e.Type == SkippedElementType.Failed);
                int unsupportedCount = currentSession.SkippedElements.Count(e => e.Type == SkippedElementType.Unsupported);

                //Report as a warning when elements were skipped due to user configuration
                //Report as a error when for a failed elements
                if (failedCount > 0)
                {
                    currentSession.Errors.Add(new Error
                    {
                        Message = $"{failedCount} failed elements during the session."
                    });
                }

                if (unsupportedCount > 0)
                {
                    currentSession.Warnings.Add(new Warning
                    {
                        Message = $"{unsupportedCount} skipped elements during the session."
                    });
                }
                // The HTML report is written only when at least one element was skipped.
                GenerateSkippedElementReport();
            }

        }

        private void GenerateSkippedElementReport()
        {
            // The same tree feeds both the summary hierarchy and the HTML report.
            var root = SkippedElementTree.Build(currentSession.SkippedElements);
            // Update session summary
            currentSession.SkippedElementsSummary = new SkippedElementsSummary
            {
                TotalCount = currentSession.SkippedElements.Count,
                CountByType = currentSession.SkippedElements
                    .GroupBy(e => e.Type.ToString())
                    .ToDictionary(g => g.Key, g => g.Count()),
                Hierarchy = root.ToLegacyDictionary(),
                FailedCount = currentSession.SkippedElements.Count(e => e.Type == SkippedElementType.Failed),
                UnsupportedCount = currentSession.SkippedElements.Count(e => e.Type == SkippedElementType.Unsupported)
            };

            // Save report as HTML
            var reportPath = Path.Combine(
                skippedElementsOutputDirectory,
                $"{currentSession.Id}-SkippedElements.html");
            SkippedElementReportGenerator.GenerateReport(
                root,
                reportPath);

            // Set only after GenerateReport returns. If it throws, no path is recorded and the
            // exception leaves StopSession.
            currentSession.SkippedElementsSummary.ReportPath = reportPath;
        }

        /// <summary>
        /// With no exchanges, one event is sent whose exchange attributes have null values and
        /// which has no TotalElements. Otherwise one event per exchange is sent, each carrying the
        /// whole session's errors and warnings.
        /// </summary>
        private void ProcessAdpEvent()
        {
            // If no exchanges, create a single event for the entire session
            if (currentSession.Context.Exchanges == null || currentSession.Context.Exchanges.Count == 0)
            {
                var sessionEvent = new ADPAnalytics.AdpEvent
                {
                    ExchangeProcessType = TryToExchangeProcessType(currentSession.OperationType),
                    ExchangeProcessStatus = TryToExchangeProcessStatus(currentSession.Status),
                    EventAttributes = GetAdpEventAttributes(null)
                };
         
                AddErrorsAdpEventAttribute(sessionEvent);
                AddWarningsAdpEventAttribute(sessionEvent);
                AddOperationTimeAdpEventAttribute(sessionEvent);

                // Best-effort workflow metadata (session and exchange-level)
                AddSessionWorkflowAttributesToAdpEvent(sessionEvent);

                adpAnalytics?.SendEvent(sessionEvent);
            }
            else
            {
                // Create a separate event for each exchange
                foreach (var exchange in currentSession.Context?.Exchanges)
                {
                    var exchangeEvent = new ADPAnalytics.AdpEvent
                    {
                        ExchangeProcessType = TryToExchangeProcessType(currentSession.OperationType),
                        ExchangeProcessStatus = TryToExchangeProcessStatus(currentSession.Status),
                        EventAttributes = GetAdpEventAttributes(exchange.ExchangeInfo)
                    };
                    AddTotalElementsAdpEventAttribute(exchangeEvent);
                    AddOperationTimeAdpEventAttribute(exchangeEvent);
                    AddErrorsAdpEventAttribute(exchangeEvent);
                    AddWarningsAdpEventAttribute(exchangeEvent);

                    // Best-effort workflow metadata (session and exchange-level)
                    AddSessionWorkflowAttributesToAdpEvent(exchangeEvent);
                    // Session attributes are added before exchange attributes so that exchange
                    // values override on equal keys.
                    AddExchangeWorkflowAttributesToAdpEvent(exchangeEvent, exchange);

                    adpAnalytics?.SendEvent(exchangeEvent);
                }
            }
        }

        /// <summary>
        /// Adds total elements count attribute to the ADP event
        /// </summary>
        /// <param name="adpEvent">The ADP event to add the attribute to</param>
        private void AddTotalElementsAdpEventAttribute(ADPAnalytics.AdpEvent adpEvent)
        {
            ExchangeMetadata exchange = currentSession?.Context?.Exchanges.Find(exch => exch.ElementCounts != null && exch.ElementCounts.ContainsKey("TotalElements"));
            if (exchange !=null)
            {
                adpEvent.EventAttributes.Add(new KeyValuePair<string, string>("DXSDK.TotalElements", exchange.ElementCounts["TotalElements"].ToString()));
            }
        }

        /// <summary>
        /// Adds operation time attribute to the ADP event
        /// </summary>
        /// <param name="adpEvent">The ADP event to add the attribute to</param>
        private void AddOperationTimeAdpEventAttribute(ADPAnalytics.AdpEvent adpEvent)
        {
            if (currentSession?.TimeStamps != null)
            {
                var duration = currentSession.TimeStamps.SessionEnd - currentSession.TimeStamps.SessionStart;
                // SessionEnd is set in StopSession before this runs. A 2.5 s session gives "2500".
                adpEvent.EventAttributes.Add(new KeyValuePair<string, string>("DXSDK.OperationTime", duration.TotalMilliseconds.ToString()));
            }
        }

        /// <summary>
        /// Adds grouped errors attribute to the ADP event.
        /// Groups similar errors to stay under telemetry limits while preserving diagnostic value.
        /// </summary>
        /// <param name="adpEvent">The ADP event to add the attribute to</param>
        private void AddErrorsAdpEventAttribute(ADPAnalytics.AdpEvent adpEvent)
        {
            // With no errors, no Errors attributes are sent, not even a zero count.
            if (currentSession.Errors == null || currentSession.Errors.Count == 0)
            {
                return;
            }

            // Prioritize critical errors, then aggregate all errors
            var prioritizedErrors = currentSession.Errors.OrderByDescending(e => e.IsCritical).ToList();
            
            if (prioritizedErrors.Count == 0)
            {
                return;
            }

            // Add error count
            adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(
                "DXSDK.Errors.Count",
                prioritizedErrors.Count.ToString(CultureInfo.InvariantCulture)));

            // Aggregate similar errors into groups
            var errorGroups = ErrorAggregator.AggregateErrors(prioritizedErrors);

            // Limit to max 6 error groups
            int groupsToSend = Math.Min(MaxErrorGroups, errorGroups.Count);

            // Sends at most six groups. For example, 14 errors in 9 groups give Count "14" and
            // groups 0 to 5.
            for (int i = 0; i < groupsToSend; i++)
            {
                var group = errorGroups[i];
                // Keys look like "DXSDK.Errors.0.Message".
                var prefix = $"DXSDK.Errors.{i}";

                // Message (with count if multiple occurrences)
                var messageText = group.Count > 1 
                    ? $"[{group.Count}x] {group.Message}" 
                    : group.Message;
                // For example "[4x] Timeout". At most 500 characters plus "...".
                adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(
                    $"{prefix}.Message",
                    TruncateString(messageText, 500)));

                // Module (only for first error group to conserve space)
                if (i == 0 && !string.IsNullOrEmpty(group.Module))
                {
                    // Module, method and the longer trace go only with group 0, the most important
                    // group after prioritizing.
                    adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(
                        $"{prefix}.Module",
                        group.Module));
                }

                // Method (only for first error group)
                if (i == 0)
                {
                    var methodName = GetReadableMethodName(group.Exception, group.MethodName);
                    if (!string.IsNullOrEmpty(methodName))
                    {
                        adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(
                            $"{prefix}.Method",
                            methodName));
                    }
                }

                // Filtered stack trace (more frames for the first group)
                var stackTrace = group.Exception?.StackTrace ?? group.StackTrace;
                // The stored exception's trace is preferred over the saved text.
                if (!string.IsNullOrEmpty(stackTrace))
                {
                    // Keeps up to 5 frames for group 0 and 3 for the others.
                    var filteredTrace = StackTraceFilter.FilterApplicationFrames(stackTrace, i == 0 ? 5 : 3);
                    if (!string.IsNullOrEmpty(filteredTrace))
                    {
                        adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(
                            $"{prefix}.StackTrace",
                            filteredTrace));
                    }
                }
            }
        }

        /// <summary>
        /// Adds warnings attribute to the ADP event (limited to 5 distinct messages)
        /// </summary>
        /// <param name="adpEvent">The ADP event to add the attribute to</param>
        private void AddWarningsAdpEventAttribute(ADPAnalytics.AdpEvent adpEvent)
        {
            if (currentSession?.Warnings == null || currentSession?.Warnings.Count == 0)
            {
                return;
            }

            var warningsToSend = currentSession.Warnings;

            if (warningsToSend.Count == 0)
            {
                return;
            }

            // Exact-text duplicates collapse, and the first five in logging order are kept, each
            // cut to 200 characters plus "...".
            var distinctMessages = warningsToSend
                .Select(w => w.Message)
                .Distinct()
                .Take(5)
                .ToList();

            for (int i = 0; i < distinctMessages.Count; i++)
            {
                adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(
                    $"DXSDK.Warnings.{i}",
                    TruncateString(distinctMessages[i], 200)));
            }
        }

        /// <summary>
        /// Truncates a string to a maximum length, adding ellipsis if truncated
        /// </summary>
        private string TruncateString(string value, int maxLength)
        {
            // Null or empty input is returned unchanged. Output can reach maxLength + 3
            // characters, so 600 characters at 500 give 503.
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, maxLength) + "...";
        }

        /// <summary>
        /// Extracts a readable method name, using TargetSite for async/await and generator methods
        /// </summary>
        private string GetReadableMethodName(Exception exception, string methodName)
        {
            // Without an exception, the stored method name is the only source.
            if (exception == null)
            {
                return methodName;
            }
            // For async/await and generator methods, use TargetSite which has the real method name
            if (exception?.TargetSite != null)
            {
                // TargetSite might be MoveNext() from state machine, so try to get the actual method name
                if (exception.TargetSite?.Name == "MoveNext")
                {
                    // Try to extract from declaring type name like <AsyncMethodName>d__0
                    if (exception.TargetSite?.DeclaringType != null)
                    {
                        var declaringTypeName = exception.TargetSite?.DeclaringType?.Name;
                        // A declaring type named like "<Upload>d__3" yields "Upload". Any other
                        // shape falls back to methodName.
                        var match = Regex.Match(declaringTypeName, @"<(.+)>d__\d+");
                        if (match.Success)
                        {
                            return match.Groups[1].Value;
                        }
                    }
                }
            }

            return methodName;
        }

        /// <summary>
        /// Every key is always present. With a null exchange the six exchange values are null.
        /// </summary>
        private List<KeyValuePair<string, string>> GetAdpEventAttributes(ExchangeInfo exchnageInfo)
        {
            if (currentSession == null)
            {
                return new List<KeyValuePair<string, string>>();
            }
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("DXSDK.ExchangeId", exchnageInfo?.ExchangeId),
                new KeyValuePair<string, string>("DXSDK.ExchangeName", exchnageInfo?.ExchangeName),
                new KeyValuePair<string, string>("DXSDK.CollectionID", exchnageInfo?.CollectionId),
                new KeyValuePair<string, string>("DXSDK.HubId", exchnageInfo?.HubId),
                new KeyValuePair<string, string>("DXSDK.HubRegion", exchnageInfo?.HubRegion),
                new KeyValuePair<string, string>("DXSDK.UpdatedBy", exchnageInfo?.UpdatedBy),
                new KeyValuePair<string, string>("DXSDK.ConnectorName", currentSession.Context?.Connector?.Name),
                new KeyValuePair<string, string>("DXSDK.ConnectorVersion", currentSession.Context?.Connector?.Version),
                new KeyValuePair<string, string>("DXSDK.HostingProductID", currentSession.Context?.Connector?.HostAppId),
                new KeyValuePair<string, string>("DXSDK.HostingProductVersion", currentSession.Context?.Connector?.HostAppVersion),
                new KeyValuePair<string, string>("DXSDK.SDKVersion", currentSession.Context?.SdkVersion),
                new KeyValuePair<string, string>("DXSDK.DotNetVersion", currentSession.Context?.DotNetRuntime)
            };
        }

        private static ADPAnalytics.ExchangeProcessType TryToExchangeProcessType(OperationType operationType)
        {
            switch (operationType)
            {
                case OperationType.CreateExchange:
                    return ADPAnalytics.ExchangeProcessType.CreateExchange;
                case OperationType.UpdateExchange:
                    return ADPAnalytics.ExchangeProcessType.UpdateExchange;
                case OperationType.DeleteExchange:
                    return ADPAnalytics.ExchangeProcessType.DeleteExchange;
                case OperationType.LoadExchange:
                    return ADPAnalytics.ExchangeProcessType.LoadExchange;
                case OperationType.LoadLatestExchange:
                    return ADPAnalytics.ExchangeProcessType.LoadLatestExchange;
                case OperationType.CreateUpdateExchange:
                    return ADPAnalytics.ExchangeProcessType.CreateUpdateExchange;
                // Any unmapped operation type is reported as CreateExchange.
                default:
                    return ADPAnalytics.ExchangeProcessType.CreateExchange;
            }
        }

        private static ADPAnalytics.ExchangeProcessStatus TryToExchangeProcessStatus(SessionStatus sessionStatus)
        {
            switch (sessionStatus)
            {
                case SessionStatus.Completed:
                    return ADPAnalytics.ExchangeProcessStatus.Success;
                case SessionStatus.CompletedWithErrors:
                    return ADPAnalytics.ExchangeProcessStatus.CompletedWithErrors;
                case SessionStatus.Failed:
                    return ADPAnalytics.ExchangeProcessStatus.Failure;
                case SessionStatus.AbortedByConnector:
                    return ADPAnalytics.ExchangeProcessStatus.AbortedByConnector;
                case SessionStatus.CancelledByUser:
                    return ADPAnalytics.ExchangeProcessStatus.CancelledByUser;
                // Any unmapped status is reported as Success.
                default:
                    return ADPAnalytics.ExchangeProcessStatus.Success;
            }
        }

        /// <summary>
        /// Adds a non-critical error and leaves the status alone. It is dropped when no session is
        /// running. A null exception gives an error with a null message.
        /// </summary>
        public void LogError(Exception exception)
        {
            Error error = new Error
            {
                Message = exception?.Message,
                StackTrace = exception?.StackTrace
            };
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }
                currentSession.Errors.Add(error);
            }
        }

        /// <summary>
        /// callerName is filled with the calling member's name unless passed explicitly.
        /// </summary>
        public void LogError(string errorMessage, [CallerMemberName] string callerName = null)
        {
            Error error = new Error
            {
                Message = errorMessage,
                MethodName = callerName
            };

            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }
                currentSession.Errors.Add(error);
            }
        }

        /// <summary>
        /// Only one level of InnerException is unwrapped. The outer exception is still stored, and
        /// its trace is the one the ADP stack trace attribute prefers.
        /// </summary>
        public void LogErrorAdp(Exception exception, [CallerMemberName] string callerName = null)
        {
            // Use InnerException message if available
            string errorMessage = exception?.InnerException != null
                ? exception.InnerException.Message
                : exception.Message;

            string stackTrace = exception?.InnerException != null
                ? exception.InnerException.StackTrace
                : exception.StackTrace;

            Error error = new Error
            {
                Message = errorMessage,
                MethodName = callerName,
                StackTrace = stackTrace,
                Exception = exception
            };

            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }
                currentSession.Errors.Add(error);
            }
        }

        public string GetSkippedElementReportPath()
        {
            return SkippedElementReportGenerator.GetFilePath();
        }

        /// <summary>
        /// Null elements, and elements logged while no session runs, are dropped.
        /// </summary>
        internal void LogSkippedElement(SkippedElement skippedElement)
        {
            if (skippedElement == null)
            {
                return;
            }
            lock (sessionLock)
            {
                if (currentSession == null)
                {
                    return;
                }
                currentSession.SkippedElements.Add(skippedElement);
            }
        }

        /// <summary>
        /// Adds a session-level workflow attribute (applied to all exchanges in the session).
        /// </summary>
        public void AddWorkflowAttribute(string key, string value)
        {
            // Blank keys or values are ignored. Keys starting with "DXSDK." in any case, such as
            // "dxsdk.Stage", are rejected so they cannot clash with SDK attributes.
            if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // Defensive: reserve DXSDK prefix for SDK-owned attributes.
            if (key.StartsWith("DXSDK.", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            lock (sessionLock)
            {
                if (currentSession?.Context == null)
                {
                    return;
                }

                // A repeated key overwrites the earlier value.
                if (currentSession.Context.WorkflowAttributes.ContainsKey(key))
                {
                    currentSession.Context.WorkflowAttributes[key] = value;
                    return;
                }

                currentSession.Context.WorkflowAttributes.Add(key, value);
            }
        }

        /// <summary>
        /// Adds a workflow attribute scoped to a specific exchange.
        /// </summary>
        public void AddExchangeWorkflowAttribute(string exchangeId, string key, string value)
        {
            // Same rules as AddWorkflowAttribute, scoped to one exchange.
            if (string.IsNullOrWhiteSpace(exchangeId) || string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            if (key.StartsWith("DXSDK.", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            lock (sessionLock)
            {
                if (currentSession?.Context == null)
                {
                    return;
                }

                var exchange = currentSession.Context.Exchanges.FirstOrDefault(e => e.ExchangeId == exchangeId);
                // An unknown id creates an entry, which switches StopSession to per-exchange
                // events with null exchange fields.
                if (exchange == null)
                {
                    exchange = new ExchangeMetadata { ExchangeId = exchangeId };
                    currentSession.Context.Exchanges.Add(exchange);
                }

                if (exchange.WorkflowAttributes.ContainsKey(key))
                {
                    exchange.WorkflowAttributes[key] = value;
                    return;
                }

                exchange.WorkflowAttributes.Add(key, value);
            }
        }

        /// <summary>
        /// Clears session- and exchange-level workflow attributes.
        /// </summary>
        public void ClearWorkflowAttributes()
        {
            // Only the attributes are removed. Exchanges and their counts stay.
            lock (sessionLock)
            {
                if (currentSession?.Context == null)
                {
                    return;
                }

                currentSession.Context.WorkflowAttributes.Clear();
                foreach (var exchange in currentSession.Context.Exchanges)
                {
                    exchange.WorkflowAttributes.Clear();
                }
            }
        }

        private void AddSessionWorkflowAttributesToAdpEvent(ADPAnalytics.AdpEvent adpEvent)
        {
            Dictionary<string, string> sessionWorkflowAttributes;
            lock (sessionLock)
            {
                if (currentSession?.Context?.WorkflowAttributes == null || currentSession.Context.WorkflowAttributes.Count == 0)
                {
                    return;
                }

                // Copied under the lock so the event is built from a snapshot.
                sessionWorkflowAttributes = new Dictionary<string, string>(currentSession.Context.WorkflowAttributes);
            }

            // Blank entries are skipped again in case they got into the dictionary without passing
            // through AddWorkflowAttribute.
            foreach (var kvp in sessionWorkflowAttributes)
            {
                if (string.IsNullOrWhiteSpace(kvp.Key) || string.IsNullOrWhiteSpace(kvp.Value))
                {
                    continue;
                }

                adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(kvp.Key, kvp.Value));
            }
        }

        private void AddExchangeWorkflowAttributesToAdpEvent(ADPAnalytics.AdpEvent adpEvent, ExchangeMetadata exchangeMetadata)
        {
            if (exchangeMetadata?.WorkflowAttributes == null || exchangeMetadata.WorkflowAttributes.Count == 0)
            {
                return;
            }

            Dictionary<string, string> exchangeWorkflowAttributes;
            lock (sessionLock)
            {
                exchangeWorkflowAttributes = new Dictionary<string, string>(exchangeMetadata.WorkflowAttributes);
            }

            foreach (var kvp in exchangeWorkflowAttributes)
            {
                if (string.IsNullOrWhiteSpace(kvp.Key) || string.IsNullOrWhiteSpace(kvp.Value))
                {
                    continue;
                }

                // Exchange-specific attributes override session-level attributes
                int existingIndex = adpEvent.EventAttributes.FindIndex(a => a.Key == kvp.Key);
                // Session keys are unique, so at most one entry is replaced. Session "Stage"="A"
                // and exchange "Stage"="B" leave only "Stage"="B", moved to the end.
                if (existingIndex >= 0)
                {
                    adpEvent.EventAttributes.RemoveAt(existingIndex);
                }

                adpEvent.EventAttributes.Add(new KeyValuePair<string, string>(kvp.Key, kvp.Value));
            }
        }
    }
}
