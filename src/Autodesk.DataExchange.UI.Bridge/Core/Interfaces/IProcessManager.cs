using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    /// <summary>
    /// Manages the user interface process.
    /// </summary>
    internal interface IProcessManager
    {
        /// <summary>
        /// Id of the launched process.
        /// </summary>
        int ProcessId { get; }

        /// <summary>
        /// Path to the configuration file.
        /// </summary>
        string ConfigFilePath { get; }

        /// <summary>
        /// Handle of the user interface window.
        /// </summary>
        nint UiWindowHandle { get; set; }

        /// <summary>
        /// Initializes the manager with the specified options.
        /// </summary>
        Task InitializeAsync(ProcessManagerOptions options);

        /// <summary>
        /// Launches the user interface process.
        /// </summary>
        Task LaunchAsync();
    }
}
