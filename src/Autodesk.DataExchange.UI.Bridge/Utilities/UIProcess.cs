/*
 * Wraps a Process behind IProcess: callers set StartInfo, subscribe to Exited, then call Start.
 * Start forces shell execution without redirection and returns a bool instead of throwing. It
 * returns false when no file name is set, when Process.Start returns false, when the process ends
 * within 100 ms, or on any exception, logging each case to the console.
 */
using Autodesk.DataExchange.UI.Core.Interfaces;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Autodesk.DataExchange.UI.Utilities
{
    internal class UIProcess : IProcess
    {
        private readonly Process process = new Process();

        public int Id
        {
            get
            {
                try
                {
                    return process.Id;
                }
                catch (InvalidOperationException)
                {
                    // Process.Id throws InvalidOperationException when no process is associated,
                    // as before Start, so -1 stands for that case.
                    return -1;
                }
            }
        }

        public ProcessStartInfo StartInfo { get => process.StartInfo; set => process.StartInfo = value; }

        /// <summary>
        /// Handlers attach to the inner Process and fire only once raising events is enabled.
        /// </summary>
        public event EventHandler Exited
        {
            add => process.Exited += value;
            remove => process.Exited -= value;
        }

        public void EnableRaisingEvents(bool enable) => process.EnableRaisingEvents = enable;
        public bool Start()
        {
            // Checked first so a missing file name gives false without calling Process.Start.
            if (string.IsNullOrEmpty(process.StartInfo.FileName))
            {
                Console.WriteLine("Error: Process.StartInfo.FileName is not set.");
                return false;
            }

            try
            {
                // For launching external applications, do not redirect standard I/O
                // unless the application specifically requires it.
                process.StartInfo.UseShellExecute = true; // Essential for launching external executables
                process.StartInfo.RedirectStandardInput = false;
                process.StartInfo.RedirectStandardOutput = false;
                process.StartInfo.RedirectStandardError = false;

                if (!process.Start())
                {
                    Console.WriteLine("Failed to start process: Process.Start() returned false.");
                    return false;
                }

                // Wait a very short time to see if the process exits immediately due to an error.
                if (process.WaitForExit(100))
                {
                    // A process that ends within the 100 ms wait counts as a failed start, even
                    // with exit code 0.
                    Console.WriteLine($"Process exited quickly with code: {process.ExitCode}.");
                    return false;
                }

                // Enabled only after the quick-exit check, so subscribers hear of later exits, not
                // one already treated as a failed start.
                process.EnableRaisingEvents = true;
                Console.WriteLine($"Process ({process.Id}) launched successfully.");
                return true;
            }
            catch (Win32Exception ex)
            {
                // Raised when the system can't start the file; the native error code is logged
                // with the message.
                Console.WriteLine($"Failed to start process (Win32Exception {ex.NativeErrorCode}): {ex.Message}");
                return false;
            }
            catch (InvalidOperationException ex)
            {
                Console.WriteLine($"Invalid operation during process start: {ex.Message}");
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An unexpected error occurred while starting the process: {ex.Message}");
                return false;
            }
        }
    }
}
