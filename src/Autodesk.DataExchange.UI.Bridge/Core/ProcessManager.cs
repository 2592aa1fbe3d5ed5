/*
 * Manages the external UI process. InitializeAsync writes the given options once to a JSON file in
 * the temp folder, and LaunchAsync starts the UI executable found next to this assembly, passing
 * that file's path as its --config argument. InitializeAsync has to finish first, because
 * LaunchAsync does nothing while no config path exists. When the process exits, its handler clears
 * the process reference and window handle, so the next launch creates a new process.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Utilities;
using Newtonsoft.Json.Serialization;

namespace Autodesk.DataExchange.UI.Core
{
  internal class ProcessManager : IProcessManager
  {
    private string? configFilePath;
    private IProcess process;
    private IntPtr uiWindowHandle = IntPtr.Zero;

    public ProcessManager(IProcess uiProcess)
    {
      process = uiProcess;
    }

    public string ConfigFilePath => configFilePath;

    /// <summary>
    /// Reports 0 both before any launch and after the process has exited.
    /// </summary>
    public int ProcessId => process != null ? process.Id : 0;

    public IntPtr UiWindowHandle
    {
      get => uiWindowHandle;
      set => uiWindowHandle = value;
    }

    public async Task InitializeAsync(ProcessManagerOptions options)
    {
      // The ??= means repeat calls keep the first file, and options passed to later calls are
      // ignored.
      configFilePath ??= await GenerateConfigFile(options);
    }

    public Task LaunchAsync()
    {
      // A process with a positive Id is taken as already running, so nothing is started.
      if (process?.Id > 0)
        return Task.CompletedTask;

      var uiPath = GetUiExecutablePath(executableFileName: "adskdxui.exe");

      // Either path missing ends the call quietly without starting a process.
      if (uiPath == null || configFilePath == null)
        return Task.CompletedTask;

      var startInfo = new ProcessStartInfo
      {
        FileName = uiPath,
        Arguments = $"--config \"{configFilePath}\"",
        UseShellExecute = false,
        RedirectStandardOutput = true
      };
      process ??= new UIProcess();
      process.EnableRaisingEvents(enable: true);
      process.Exited += (sender, args) =>
      {
        process = null;
        uiWindowHandle = IntPtr.Zero;
      };
      process.StartInfo = startInfo;
      bool success = process.Start() && process.Id > 0;

      return Task.CompletedTask;
    }

    /// <summary>
    /// Compute the path relative to the currently executing assembly.
    /// </summary>
    private string? GetUiExecutablePath(string executableFileName)
    {
      try
      {
        string currentAssemblyDirectory = System.IO.Path.GetDirectoryName(
          System.IO.Path.GetFullPath(System.Reflection.Assembly.GetExecutingAssembly().Location));
        return System.IO.Path.Combine(currentAssemblyDirectory, executableFileName);
      }
      catch (Exception ex)
      {
        Console.WriteLine("Error: " + ex.Message);
        return null;
      }
    }

    /// <summary>
    /// Generate a JSON configuration file
    /// </summary>
    private async Task<string> GenerateConfigFile(ProcessManagerOptions options)
    {
      // The random name keeps separate managers apart, and CreateNew throws rather than overwrite
      // a file that already has this name.
      string fileName = $"dxuiconf-{Path.GetRandomFileName()}.json";
      string tempConfigPath = Path.Combine(Path.GetTempPath(), fileName);

      JsonSerializerSettings settings = new JsonSerializerSettings
      {
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore,
        ContractResolver = new CamelCasePropertyNamesContractResolver()
      };
      // Property names are written in camelCase and null values are left out; for example,
      // ConnectorName is written as connectorName.
      string configContent = JsonConvert.SerializeObject(options, Formatting.Indented, settings);

      using (FileStream fs = new FileStream(tempConfigPath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
      using (StreamWriter writer = new StreamWriter(fs))
      {
        await writer.WriteAsync(configContent);
      }

      return tempConfigPath;
    }
  }
}
