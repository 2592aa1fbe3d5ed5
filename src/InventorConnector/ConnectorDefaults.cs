using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Interface;
using System;
using System.Collections;
using System.Windows.Forms;

namespace InventorConnector
{
  /// <summary>
  /// Default configuration values for the connector
  /// </summary>
  public class ConnectorDefaults : SDKOptionsDefaultSetup
  {
    /// <summary>
    /// Write fdx logs from SDK or not.
    /// </summary>
    public bool EnableFDXLogging { get; private set; }
    public IConnectorAPI ConnectorAPI { get; set; }
    /// <summary>
    /// Only the user-scope InventorFDXLogs variable is read, so a process or machine-level setting
    /// is ignored and logging stays off.
    /// </summary>
    public ConnectorDefaults()
    {
      // Get the environment variables for the current user
      IDictionary environmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.User);

      // Check if the environment variable is set
      if (environmentVariables.Contains("InventorFDXLogs"))
      {
        // Only "yes" in any letter case enables logging; an empty or null value, or any other
        // text, leaves it false.
        EnableFDXLogging = environmentVariables["InventorFDXLogs"]?.ToString()?.ToLower() == "yes";
      }
    }
  }
}
