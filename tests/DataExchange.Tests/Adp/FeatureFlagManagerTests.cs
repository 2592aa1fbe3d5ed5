/*
 * Runs the FeatureFlagManager executable directly and checks its exit code: zero when the named
 * flag is on, one when it is off or an argument is missing. The constructor's flags file gives
 * my-flag opposite values in the prod and staging sections, so the exit code shows which section
 * was read.
 */
using System.Diagnostics;
using Xunit;

namespace DataExchange.Tests.Adp
{
    // FeatureFlagManager.exe run as the SDK runs it (from FeatureFlagManager/ beside the SDK), with the LaunchDarkly
    // stand-in reading its flags file; the mobile keys come from the program's App.config.
    public class FeatureFlagManagerTests : IDisposable
    {
        private readonly string flags = Path.GetTempFileName();

        public FeatureFlagManagerTests()
        {
            File.WriteAllText(flags, "[mob-us-prod]\nmy-flag = true\n[mob-us-stg]\nmy-flag = false\n");
        }

        public void Dispose() => File.Delete(flags);

        /// <summary>
        /// The tests pass the flag name, region, environment and client id, in that order.
        /// </summary>
        private int Run(string arguments)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeatureFlagManager", "FeatureFlagManager.exe"),
                Arguments = arguments,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // The flags file is given only to the child's environment, leaving the test process's
            // own variables unchanged.
            startInfo.EnvironmentVariables["LAUNCHDARKLY_FLAGS_FILE"] = flags;
            using (var process = Process.Start(startInfo))
            {
                // Standard output is drained before waiting so a child that fills the pipe cannot
                // block, and the wait is capped at 30 seconds.
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(30000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void FlagOn_ExitsZero() => Assert.Equal(0, Run("my-flag US prod client-1"));

        [Fact]
        public void FlagOff_InDevReadsTheStagingKey_ExitsOne() => Assert.Equal(1, Run("my-flag us dev client-1"));

        [Fact]
        public void MissingArgument_ExitsOne() => Assert.Equal(1, Run("my-flag US prod"));
    }
}
