/*
 * Holds the HTTP log folder and the text callback; file logging is enabled only when both are set.
 */
namespace Autodesk.DataExchange.Resiliency
{
  internal class LoggingDetails
  {
    public string? HttpLogPath { get; set; }

    public Action<string, string>? Logger { get; set; }

    public bool IsLoggerEnabled => !string.IsNullOrEmpty(HttpLogPath) && Logger != null;
  }
}
