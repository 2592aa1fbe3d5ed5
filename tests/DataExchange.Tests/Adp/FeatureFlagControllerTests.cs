/*
 * Checks that FeatureFlagController.GetFlagStatus returns true for a flag set to true in a
 * temporary flags file and false for a flag the file does not list. The file path reaches
 * FeatureFlagManager only through the LAUNCHDARKLY_FLAGS_FILE variable set around the test.
 */
using Autodesk.DataExchange.Extensions.Logging.File;
using Autodesk.DataExchange.FeatureFlags;
using Xunit;

namespace DataExchange.Tests.Adp
{
    // The SDK's FeatureFlagController starting FeatureFlagManager/FeatureFlagManager.exe (under Mono on Linux) and reading its exit code.
    public class FeatureFlagControllerTests
    {
        [Fact]
        public void GetFlagStatus_IsTheExitCodeOfFeatureFlagManager()
        {
            string flags = Path.GetTempFileName();
            // Both the prod and the staging section set the flag, so the answer does not depend on
            // which section the US region resolves to.
            File.WriteAllText(flags, "[mob-us-prod]\npoll-for-exchange-updates = true\n[mob-us-stg]\npoll-for-exchange-updates = true\n");
            Environment.SetEnvironmentVariable("LAUNCHDARKLY_FLAGS_FILE", flags);
            try
            {
                var controller = new FeatureFlagController("client-1", new Log(Path.Combine(Path.GetTempPath(), "FeatureFlagControllerTests")));

                Assert.True(controller.GetFlagStatus("poll-for-exchange-updates", "US"));
                // This flag is in neither section, so its status reads as false.
                Assert.False(controller.GetFlagStatus("enable-dx-to-lmv-extraction-connector", "US"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LAUNCHDARKLY_FLAGS_FILE", null); // later FeatureFlagManager starts read the default flags
                File.Delete(flags);
            }
        }
    }
}
