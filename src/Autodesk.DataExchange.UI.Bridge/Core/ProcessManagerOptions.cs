/*
 * Holds the settings that ProcessManager serializes into the UI's JSON config file.
 * EnableHideUnhideExchange defaults to true here, while EnableTaskCancellation defaults to false.
 */
namespace Autodesk.DataExchange.UI.Core
{
  internal class ProcessManagerOptions
  {
    public string ConnectorVersion { get; set; } = string.Empty;
    public string ConnectorName { get; set; } = string.Empty;    
    public string HostApplicationName { get; set; } = string.Empty;
    public string HostApplicationVersion { get; set; } = string.Empty;
    public string FeedbackUrl { get; set; } = string.Empty;
    public string ConnectionString { get; set; } = string.Empty;
    public string ConnectorRootPath { get; set; } = string.Empty;
    public string ApplicationMode { get; set; } = string.Empty;
    public string Environment { get; set; } = string.Empty;
    public IntPtr HostWindowHandle { get; set;} = IntPtr.Zero;
    public bool EnableTaskCancellation { get; set; } = false;
    public bool EnableHideUnhideExchange { get; set; } = true;
  }
}
