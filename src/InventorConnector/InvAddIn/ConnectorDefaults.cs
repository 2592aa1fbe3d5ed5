/*
 * Extends the SDK option defaults with a flag for FDX event logging, read once at construction
 * from the user-level environment variable InventorFDXLogs.
 */
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Interface;
using System;
using System.Collections;

namespace InvAddIn
{
    public class ConnectorDefaults : SDKOptionsDefaultSetup
    {
        /// <summary>
        /// Event logging via FDX SDK/UI
        /// </summary>
        public bool EnableFDXLogging { get; private set; }

        public IConnectorAPI ConnectorAPI { get; set; }
        public ConnectorDefaults()
        {
            /// All User environment variables.
            IDictionary UserEnvVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.User);

            if (UserEnvVariables.Contains("InventorFDXLogs"))
            {
                // Only the value "yes", in any letter case, turns logging on; an absent or
                // different value leaves the flag false.
                EnableFDXLogging = UserEnvVariables["InventorFDXLogs"]?.ToString()?.ToLower() == "yes";
            }
        }
    }
}
