/*
 * Forwards Data Exchange SDK analytics events to Inventor CIP waypoints. SendEvent drops aborted
 * events. When the Inventor application has CIP enabled, it copies the event attributes under an
 * "Inv.Attr." prefix, renames the connector, adds the process status and sends one waypoint named
 * after the exchange process type. It returns false for aborted events, missing attributes or any
 * exception, and true otherwise, including when CIP is disabled.
 */
using AddinNETFramework;
using Autodesk.DataExchange.ADPAnalytics;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Extensions.Logging.File;
using Autodesk.DataExchange.Helpers;
using System;
using Autodesk.DataExchange;
using System.Linq;
using InventorConnector2027;

namespace InvAddIn
{
    internal class InventorConnectorAdp : IAdpAnalytics
    {
        public Inventor.Application Application { get; set; }

        public InventorConnectorAdp(Inventor.Application app)
        {
            Application = app;
        }

        /// <summary>
        /// Implementaion of method defined in IADPAnalytics interface
        /// If you are interested in logging additional attributes
        /// then override SendEvent(Event evt) instead of implementing
        /// this method entirely.
        /// </summary>
        /// <param name="adpEvent">ADP analytics object <see cref="AdpEvent"/> that needs to be transformed based on the needs of the platform</param>
        /// <returns>True if the SendEvent succeeded otherwise false</returns>
        public bool SendEvent(AdpEvent adpEvent)
        {
            try
            {
                // Aborted processes are only logged; nothing is sent and the caller gets false.
                if (adpEvent.ExchangeProcessStatus == ExchangeProcessStatus.Aborted)
                {
                    StandardAddInServer.Logger.Information($"{adpEvent.ExchangeProcessType.ToString()} is aborted by connector.", $"{nameof(SendEvent)}");
                    return false;
                }

                if (Application.IsCIPEnabled)
                {
                    var cipWaypoint = new CIPWaypoint();
                    if (adpEvent?.EventAttributes == null)
                    {
                        StandardAddInServer.Logger.Error("ADP event or EventAttributes is null", $"{nameof(SendEvent)}");
                        return false;
                    }

                    // TakeWhile stops at the first key containing "DXSDK.Error.", so every
                    // attribute after it is dropped as well. For keys A, DXSDK.Error.Code and B,
                    // only Inv.Attr.A is kept.
                    var kvps = adpEvent.EventAttributes.TakeWhile(key => !key.Key.Contains("DXSDK.Error."))
                                   .ToDictionary(key => $"Inv.Attr.{key.Key}", val => val.Value);
                    if (kvps.ContainsKey("Inv.Attr.DXSDK.ConnectorName"))
                        kvps["Inv.Attr.DXSDK.ConnectorName"] = "Inventor Connector";
                    // Add throws if the copied attributes already produced this key; the catch
                    // below then logs the error and returns false.
                    kvps.Add("Inv.Attr.DXSDK.ProcessStatus", adpEvent.ExchangeProcessStatus.ToString());
                    var state = new CIPState("Inv.Attr.", kvps);
                    cipWaypoint.State = state;
                    cipWaypoint.Waypoint = adpEvent.ExchangeProcessType.ToString();
                    cipWaypoint.SendCIP(Application);
                }
                else
                {
                    // CIP being disabled is not treated as a failure: the method still returns
                    // true.
                    StandardAddInServer.Logger.Information($"{adpEvent.ExchangeProcessType.ToString()} CIP entry is not enabled.", $"{nameof(SendEvent)}");
                }

                return true;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"{adpEvent.ExchangeProcessType.ToString()}" + ex.Message, $"{nameof(SendEvent)}");
                return false;
            }
        }
    }
}
