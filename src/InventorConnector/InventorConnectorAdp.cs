/*
 * Sends connector telemetry events through a single sink delegate. Create builds the sink with
 * ResolveSink, which checks at send time whether the Inventor application has CIP enabled and then
 * either logs the event or dispatches a CIPWaypoint. SendEvent filters and stamps attributes from
 * SDK events, while ReportStartupFailure builds a startup-failure attribute set from the connector
 * context and the exception chain. Both return true only when the sink was called without
 * throwing; otherwise they log and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AddinNETFramework;
using Autodesk.DataExchange.ADPAnalytics;
using Autodesk.DataExchange.Metrics.Utilities;
using Inventor;
using ADPExchangeProcessType = Autodesk.DataExchange.ADPAnalytics.ExchangeProcessType;

namespace InventorConnector
{
    /// <summary>
    /// ADP telemetry implementation for the Autodesk Inventor connector, using the Inventor
    /// <see cref="CIPWaypoint"/> transport.
    /// </summary>
    internal class InventorConnectorAdp : IAdpAnalytics
    {
        /// <summary>
        /// Receives the waypoint name and the attribute map; each successful send ends in exactly
        /// one call to it.
        /// </summary>
        private readonly Action<string, Dictionary<string, string>> _sink;

        /// <summary>
        /// Constructor that takes an explicit CIP sink.
        /// </summary>
        public InventorConnectorAdp(Action<string, Dictionary<string, string>> sink)
        {
            _sink = sink;
        }

        /// <summary>
        /// Builds an instance that dispatches through the supplied Inventor application's CIP pipeline when
        /// <see cref="Inventor.Application.IsCIPEnabled"/> is true, otherwise logs the event as
        /// "CIP entry is not enabled". <paramref name="connectorRootPath"/> is currently unused.
        /// </summary>
        public static InventorConnectorAdp Create(Application app, string connectorRootPath)
        {
            return new InventorConnectorAdp(ResolveSink(app, connectorRootPath));
        }

        /// <inheritdoc />
        public bool SendEvent(AdpEvent adpEvent)
        {
            try
            {
                // Events aborted by the connector are logged and dropped with false. A null event
                // passes this check and is rejected by the next one.
                if (adpEvent?.ExchangeProcessStatus == ExchangeProcessStatus.AbortedByConnector)
                {
                    StandardAddInServer.Logger.Information($"{adpEvent.ExchangeProcessType} is aborted by connector.", nameof(SendEvent));
                    return false;
                }

                if (adpEvent?.EventAttributes == null)
                {
                    StandardAddInServer.Logger.Error("ADP event or EventAttributes is null", nameof(SendEvent));
                    return false;
                }

                // Exclude SDK error entries from forwarding.
                var attrs = new Dictionary<string, string>(
                    adpEvent.EventAttributes
                        .Where(kvp => !kvp.Key.Contains("DXSDK.Error."))
                        .ToDictionary(key => key.Key, val => val.Value));

                // Override ConnectorName with the connector's display name.
                if (attrs.ContainsKey("DXSDK.ConnectorName"))
                    attrs["DXSDK.ConnectorName"] = "Inventor Connector";
                // Stamp ProcessStatus from the typed event.
                attrs["DXSDK.ProcessStatus"] = adpEvent.ExchangeProcessStatus.ToString();

                // Example: for the keys DXSDK.Error.Code and DXSDK.Errors.Count, only the first
                // contains "DXSDK.Error." and is dropped, because the second has an "s" before the
                // dot. The event type name becomes the waypoint name.
                _sink(adpEvent.ExchangeProcessType.ToString(), attrs);
                return true;
            }
            catch (Exception e)
            {
                // Only a non-null event can reach this point, because null events return earlier.
                StandardAddInServer.Logger.Error(adpEvent.ExchangeProcessType.ToString() + e.Message, nameof(SendEvent));
                return false;
            }
        }

        /// <inheritdoc />
        public bool ReportStartupFailure(
            ConnectorContext connectorContext,
            StartupFailureType failureType,
            Exception exception,
            string failureMessage,
            string additionalContext)
        {
            try
            {
                // A missing context is replaced by a new one instead of failing; its empty fields
                // are then skipped by SetAttributeIfNotEmpty.
                var context = connectorContext ?? new ConnectorContext();

                var attrs = new Dictionary<string, string>
                {
                    ["DXSDK.ProcessStatus"] = ExchangeProcessStatus.Failure.ToString(),
                    ["DXSDK.StartupFailureType"] = failureType.ToString(),
                    ["DXSDK.ConnectorName"] = "Inventor Connector"
                };

                // Reuse context fields — avoid re-invoking product/environment discovery in the error path.
                SetAttributeIfNotEmpty(attrs, "DXSDK.ConnectorVersion", context.ConnectorVersion);
                SetAttributeIfNotEmpty(attrs, "DXSDK.HostingProductName", context.HostAppName);
                SetAttributeIfNotEmpty(attrs, "DXSDK.HostingProductVersion", context.HostAppVersion);
                SetAttributeIfNotEmpty(attrs, "DXSDK.HostingProductID", context.HostAppId);
                SetAttributeIfNotEmpty(attrs, "DXSDK.SDKVersion", context.SdkVersion);
                SetAttributeIfNotEmpty(attrs, "DXSDK.DotNetVersion", context.DotNetVersion);
                SetAttributeIfNotEmpty(attrs, "DXSDK.AdditionalContext", Truncate(additionalContext, 500));

                // Exception details take precedence over failureMessage; when both are absent, no
                // DXSDK.Errors keys are written at all.
                if (exception != null)
                {
                    // Flatten aggregated exceptions so up to 5 individual errors are reported.
                    var exceptions = FlattenExceptions(exception, maxDepth: 5);
                    // The count is the length of the flattened list, capped at 5, not the total
                    // number of errors.
                    attrs["DXSDK.Errors.Count"] = exceptions.Count.ToString();

                    for (var i = 0; i < exceptions.Count; i++)
                    {
                        var current = exceptions[i];
                        var prefix = $"DXSDK.Errors.{i}";
                        SetAttributeIfNotEmpty(attrs, $"{prefix}.Type", current.GetType().Name);
                        SetAttributeIfNotEmpty(attrs, $"{prefix}.Message", Truncate(current.Message, 500));
                        // TargetSite can be null, for example for an exception that was created
                        // but never thrown; the Module and Method keys are then left out.
                        if (current.TargetSite != null)
                        {
                            var module = current.TargetSite.DeclaringType?.Assembly.GetName().Name;
                            SetAttributeIfNotEmpty(attrs, $"{prefix}.Module", module);
                            SetAttributeIfNotEmpty(attrs, $"{prefix}.Method", current.TargetSite.Name);
                        }
                        // Only the first exception carries a stack trace, which keeps the
                        // attribute set bounded.
                        if (i == 0 && !string.IsNullOrEmpty(current.StackTrace))
                        {
                            // Filter framework frames first, then cap at 5 actionable frames.
                            var filtered = StackTraceFilter.FilterApplicationFrames(current.StackTrace, maxFrames: 5);
                            SetAttributeIfNotEmpty(attrs, $"{prefix}.StackTrace", filtered);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(failureMessage))
                {
                    attrs["DXSDK.Errors.Count"] = "1";
                    attrs["DXSDK.Errors.0.Type"] = "StartupFailure";
                    attrs["DXSDK.Errors.0.Message"] = Truncate(failureMessage, 500);
                }

                // Every startup failure uses the StartupFailure waypoint name; failureType travels
                // only as an attribute.
                _sink(ADPExchangeProcessType.StartupFailure.ToString(), attrs);
                return true;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the CIP sink used by <see cref="Create"/>. When <see cref="Application.IsCIPEnabled"/> is true the
        /// sink dispatches through <see cref="CIPWaypoint"/>; otherwise it logs "CIP entry is not enabled" and
        /// the event is a no-op — no telemetry is sent.
        /// </summary>
        private static Action<string, Dictionary<string, string>> ResolveSink(Application app, string connectorRootPath)
        {
            // connectorRootPath retained for API parity; CIP transport is owned by AddinNETFramework.CIPWaypoint.
            _ = connectorRootPath;
            // IsCIPEnabled is read on each send, not once at creation, so a changed setting
            // affects later events.
            return (waypointName, attributes) =>
            {
                if (!app.IsCIPEnabled)
                {
                    StandardAddInServer.Logger.Information($"{waypointName} CIP entry is not enabled.", nameof(ResolveSink));
                    return;
                }

                // Wraps the attributes in a CIPState whose first argument is "Inv.Attr.", and uses
                // the event name as the waypoint.
                var cipWaypoint = new CIPWaypoint
                {
                    State = new CIPState("Inv.Attr.", attributes),
                    Waypoint = waypointName
                };
                cipWaypoint.SendCIP(app);
            };
        }

        /// <summary>
        /// When the new value is null or empty, any earlier value under the key is left unchanged.
        /// </summary>
        private static void SetAttributeIfNotEmpty(Dictionary<string, string> attributes, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
                attributes[key] = value;
        }

        /// <summary>
        /// Null and empty strings pass through unchanged. Longer values keep maxLength characters
        /// plus an ellipsis, so a 600-character message becomes 500 characters and "...", 503 in
        /// all.
        /// </summary>
        private static string Truncate(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength) + "...";
        }

        /// <summary>
        /// Collects at most maxDepth exceptions. An AggregateException is flattened and its leaf
        /// inner exceptions are taken in order, without the aggregate itself, so seven inner errors
        /// give the first five. Any other exception is followed through its InnerException chain
        /// starting with itself, so an exception with two nested inner exceptions gives three
        /// entries.
        /// </summary>
        private static List<Exception> FlattenExceptions(Exception exception, int maxDepth)
        {
            var exceptions = new List<Exception>();
            if (exception is AggregateException aggregateException)
            {
                foreach (var flattenedException in aggregateException.Flatten().InnerExceptions)
                {
                    exceptions.Add(flattenedException);
                    if (exceptions.Count >= maxDepth)
                        break;
                }
            }
            else
            {
                var current = exception;
                while (current != null && exceptions.Count < maxDepth)
                {
                    exceptions.Add(current);
                    current = current.InnerException;
                }
            }
            return exceptions;
        }
    }
}
