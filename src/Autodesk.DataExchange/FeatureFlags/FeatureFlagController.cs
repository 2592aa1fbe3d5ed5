using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.FeatureFlags
{
    /// <summary>
    /// Represents the Controller Logic for the Feature FlAgs
    /// </summary>
    internal class FeatureFlagController : IFeatureFlagController
    {
        private string ClientID { get; set; }

        private string WorkingEnvironment { get; set; }

        private ILogger Logger { get; set; }

        internal FeatureFlagController(string clientID, ILogger logger)
        {
            ClientID = clientID;
            WorkingEnvironment = Core.Models.Constants.Env;
            Logger = logger;
        }
        /// <summary>
        /// Gets the status of the flag based on the region and flag name.
        /// </summary>
        /// <param name="flagName"> The name of the Flag </param>
        /// <param name="region"> The geographic region </param>
        /// <returns>Boolean</returns>
        public bool GetFlagStatus(string flagName, string region)
        {
            // A missing flag name or region counts as the flag being off, and no process is
            // started.
            if (string.IsNullOrEmpty(flagName) || string.IsNullOrEmpty(region)) return false;

            // The helper executable must sit in a FeatureFlagManager folder next to this assembly.
            // If it is absent, the flag is off.
            string exePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)!, "FeatureFlagManager", "FeatureFlagManager.exe"); ;

            if (!File.Exists(exePath))
            {
                Logger.Debug("FeatureFlagManager.exe could not be found!", nameof(GetFlagStatus));
                return false;
            }

            bool result = false;

            try
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = exePath,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,  // Don't use OS shell to start the process
                    CreateNoWindow = true     // Don't create a window for the process
                };
                // Each argument is wrapped in double quotes so that values containing spaces stay
                // a single argument. A null environment or client id is passed as an empty quoted
                // argument, so the helper still gets four positional arguments.
                startInfo.Arguments = $"\"{flagName}\" \"{region}\" \"{WorkingEnvironment ?? string.Empty}\" \"{ClientID ?? string.Empty}\"";

                using (var process = System.Diagnostics.Process.Start(startInfo))
                {
                    // Waits at most 5000 ms. A helper that has not exited by then is killed, and
                    // the flag stays off.
                    var didExit = process.WaitForExit(5000);
                    if (!didExit)
                    {
                        process.Kill();
                    }
                    else
                    {
                        // Only exit code 0 means the flag is on. Any other code means off.
                        result = process.ExitCode == 0;
                    }

                    Logger.Debug($"Feature Flag [{flagName}] recieved status is {result}", nameof(GetFlagStatus));
                }
            }
            catch (Exception ex)
            {
                // A failure to start, wait for or kill the helper is logged, and the flag is
                // reported off.
                Logger.Error(ex.ToString(), nameof(GetFlagStatus));
            }

            return result;
        }

    }
}
