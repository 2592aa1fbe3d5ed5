using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Handles ShowLogFile request messages.
    /// </summary>
    internal class ShowLogFileHandler : BaseMessageHandler
    {
        /// <summary>
        /// Logger used to show log file.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Constructor of <see cref="ShowLogFileHandler"/>.
        /// </summary>
        /// <param name="registry"></param>
        internal ShowLogFileHandler(IApplicationRegistry registry) : base(Requests.ShowLogFileRequest.GetMessageType(), registry)
        {
            logger = registry.GetRequiredService<ILogger>();
        }

        /// <summary>
        /// Handles ShowLogFile request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            // UseShellExecute has the shell open the log path with the application associated with
            // its file type. Without it, the path would be started as an executable.
            var process = Process.Start(new ProcessStartInfo { FileName = logger.LogPath, UseShellExecute = true });
            // Start may return null when the shell passes the file to an already running process.
            // In that case no window is brought forward.
            if (process != null && !process.HasExited)
            {
                // Blocks the calling thread until the viewer is idle, so its main window handle
                // exists before SetForegroundWindow. The reply is true whether or not the window
                // comes forward.
                process.WaitForInputIdle();
                SetForegroundWindow(process.MainWindowHandle);
            }

            return Task.FromResult(new MessageBundle(new SimpleBooleanResponse(bundle.Message, true)));
        }

        /// <summary>
        /// DLL import for SetForegroundWindow.
        /// </summary>
        /// <param name="hWnd">The window handle.</param>
        /// <returns>True if the window was brought to the foreground, false otherwise.</returns>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(nint hWnd);
    }
}
