/*
 * Exercises the CalvoRiaAPI wrapper against the native library loaded from AdpNative, checking its
 * return codes and what the library records. Each test begins from a shut-down API with the
 * library path set again and ADP_STANDIN_LOG pointing at a fresh temp file, so the calls the
 * library received can be read back. Dispose shuts the API down again and deletes that file.
 * StartSession is the shared step for tests that need a session id.
 */
using Autodesk.CalvoRia;
using Autodesk.CalvoRia.Facets;
using Xunit;

namespace DataExchange.Tests.Adp
{
    // AdpSDK through CalvoRiaAPI, answered by the native stand-in (stubs/AdpNative, built by its build.sh into AdpNative/).
    public class CalvoRiaApiTests : IDisposable
    {
        private readonly string log = Path.GetTempFileName();

        public CalvoRiaApiTests()
        {
            // The variable is set before any library call; the TrackEvent test later reads this
            // file line by line to see what the library was sent.
            Environment.SetEnvironmentVariable("ADP_STANDIN_LOG", log);
            // Called before the path is set, so each test starts from a shut-down API whatever an
            // earlier test left behind.
            CalvoRiaAPI.OnShutdown();
            CalvoRiaAPI.SetLibraryPath("AdpNative");
        }

        public void Dispose()
        {
            CalvoRiaAPI.OnShutdown();
            File.Delete(log);
        }

        private static string StartSession()
        {
            var product = new Product { ProductLineName = "Tests", ProductReleaseId = "2027", ProductMasterId = "1", ProductBuildId = "1.0" };
            // Initialize must succeed here, so a failure stops the test at this point instead of
            // handing on a null session id.
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_SUCCESS, CalvoRiaAPI.Initialize(product, out string sessionId));
            return sessionId;
        }

        [Fact]
        public void Session_IsInitializedAndUninitialized()
        {
            string sessionId = StartSession();

            Assert.StartsWith("Tests-", sessionId);
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_SUCCESS, CalvoRiaAPI.UnInitialize(sessionId));
            // A second UnInitialize of the same id returns INVALID_ARGUMENTS, which shows the
            // first call ended the session.
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_INVALID_ARGUMENTS, CalvoRiaAPI.UnInitialize(sessionId));
        }

        [Fact]
        public void TrackEvent_SendsTheEventWithItsFacetsToTheLibrary()
        {
            string sessionId = StartSession();
            var evt = new Core { Type = Core.TypeEnum.CLICK, Scope = Core.ScopeEnum.CLICK_OPERATION };
            // Facet<Operation>() attaches the operation facet to the event, so the sent JSON lists
            // "operation" under facets and carries its operation_type field.
            evt.Facet<Operation>().OperationType = "export";

            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_SUCCESS, CalvoRiaAPI.TrackEvent(sessionId, evt));

            // Single fails the test if the library logged no TrackEvent call or more than one.
            string sent = File.ReadAllLines(log).Single(l => l.StartsWith("TrackEvent "));
            // CLICK and CLICK_OPERATION travel as the one-letter codes "C" and "O".
            Assert.Contains("\"type\":\"C\",\"scope\":\"O\",\"facets\":[\"operation\"],\"operation_type\":\"export\"", sent);
            // The session id and the SDK API version are added to the event JSON before it reaches
            // the library.
            Assert.Contains($"\"session_id\":\"{sessionId}\",\"_sdk_api_version\":\"5.5.40.3\"", sent);
        }

        [Fact]
        public void IsOptedIn_ReadsBackTheConsentGivenWithTheDialog()
        {
            var consent = new JsonValue();
            consent[CalvoRiaAPI.kAdpOptin] = false;
            // Consent is passed with the dialog-shown call, and IsOptedIn reads it back without
            // any session being started.
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_SUCCESS, CalvoRiaAPI.SetDADialogShown(true, consent));

            var preferences = new JsonValue();
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_SUCCESS, CalvoRiaAPI.IsOptedIn(ref preferences));

            Assert.NotNull(preferences);
            Assert.False((bool)preferences[CalvoRiaAPI.kAdpOptin]);
        }

        [Fact]
        public void DeviceIdAndVersion_AreReported()
        {
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_SUCCESS, CalvoRiaAPI.GetDeviceID(out string deviceId));
            // The device id must be exactly sixteen lowercase hex digits.
            Assert.Matches("^[0-9a-f]{16}$", deviceId);

            Assert.Equal(1UL, CalvoRiaAPI.GetVersion(CalvoRiaAPI.VersionType.Major, "AdpSDKCore"));
            Assert.Equal((5UL << 48) | (5UL << 32) | (40UL << 16) | 3UL, CalvoRiaAPI.GetVersion(CalvoRiaAPI.VersionType.All));
        }

        [Fact]
        public void TestingCallback_GetsBackTheMessagesOfItsProduct()
        {
            JsonValue received = null;
            // The callback key is the product's four fields joined with '&', in the order
            // StartSession fills them: line name, release id, master id, build id.
            CalvoRiaAPI.SetTestingCallback("Tests&2027&1&1.0", (data, userData, extra) => { received = data; return 0; });
            try
            {
                StartSession();
            }
            finally
            {
                // The call without a callback sits in finally, so it runs even when StartSession
                // throws.
                CalvoRiaAPI.SetTestingCallback("Tests&2027&1&1.0");
            }

            // The callback set received during Initialize, and its product_line_name field carries
            // the Product's line name.
            Assert.Equal("Tests", (string)received["product_line_name"]);
        }

        [Fact]
        public void MissingLibrary_ReturnsCannotLoadAndDisablesAdp()
        {
            // No library exists at this path, so the first call that needs the library fails to
            // load it.
            CalvoRiaAPI.SetLibraryPath("NoAdpHere");

            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_CANNOT_LOAD_LIB, CalvoRiaAPI.Initialize(new Product { ProductLineName = "Tests" }, out string sessionId));
            Assert.Null(sessionId);
            // After the load failure the API reports ADP as disabled.
            Assert.True(CalvoRiaAPI.IsADPDisabled());
        }

        [Fact]
        public void ReplyWithoutReturnCode_IsAnInvalidMessage()
        {
            // The library in this subfolder replies without a return code.
            CalvoRiaAPI.SetLibraryPath(Path.Combine("AdpNative", "noreturncode"));

            // A reply like that is reported as INVALID_MESSAGE, not as success or as a load error.
            Assert.Equal(CalvoRiaAPI.ADP_SDK_ERR_INVALID_MESSAGE, CalvoRiaAPI.GetDeviceID(out _));
        }
    }
}
