/*
 * Wraps a native analytics library in static methods. Most of them build a JsonValue message from
 * their arguments and pass it, with a message name, to one of three shared LibraryMessageSender
 * instances: the main one for sessions, events, consent, device IDs and hashing, a UI one for
 * dialogs, and an Insight one for the insight service. Initialize returns the session ID that
 * TrackEvent, HeartBeat, UnInitialize and the other session calls take. Most methods return the
 * sender's integer status code, to be compared with the ADP_SDK_ERR constants, or a value derived
 * from that code.
 */
using Autodesk.CalvoRia.Facets;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Autodesk.CalvoRia
{
    public partial class CalvoRiaAPI {
        /// <summary>
        /// SDK version parts that GetVersion returns locally when no module is named.
        /// VersionType.All combines all four through CommonUtil.GetVersionFromParts.
        /// </summary>
        public const UInt64 ADPSDK_MAJOR_VERSION = 5;
        public const UInt64 ADPSDK_MINOR_VERSION = 5;
        public const UInt64 ADPSDK_PATCH_VERSION = 40;
        public const UInt64 ADPSDK_BUILD_VERSION = 3;

        /// <summary>
        /// The numeric values matter because GetVersion sends (int)type to the library when it has
        /// to ask it. All=0 through Build=4 must keep this order.
        /// </summary>
        public enum VersionType {
            [Description("all")]
            All = 0,
            [Description("major")]
            Major,
            [Description("minor")]
            Minor,
            [Description("patch")]
            Patch,
            [Description("build")]
            Build,
        }

        //error code
        public const int  ADP_SDK_ERR_SUCCESS = 0;
        /// <summary>
        /// Status codes returned through ProcessMessage. Methods here compare directly only against
        /// ADP_SDK_ERR_SUCCESS; any other value is passed back to the caller unchanged.
        /// </summary>
        public const int  ADP_SDK_ERR_CANNOT_LOAD_LIB = 1;
        public const int  ADP_SDK_ERR_INVALID_MESSAGE = 2;
        public const int  ADP_SDK_ERR_INVALID_ARGUMENTS = 3;
        public const int  ADP_SDK_ERR_OPT_OUT = 4;
        public const int  ADP_SDK_ERR_EMPTY_USER_INFO = 5;
        public const int  ADP_SDK_ERR_SETUSERINFORMATION = 6;
        public const int  ADP_SDK_ERR_INTERNAL_ERROR = 7;
        public const int  ADP_SDK_ERR_NOT_SUPPORTED = 8;
        public const int  ADP_SDK_ERR_NO_COLLECTION = 9;
        public const int  ADP_SDK_ERR_NOT_READY = 10;
        public const int  ADP_SDK_ERR_OPT_NULL = 11;
        public const int  ADP_SDK_ERR_TRUSTED = 12;

        // LI Flow types.
        public enum LiFlowType {
            /// <summary>
            /// UpdateLiFlow sends the chosen value as its _type field after converting it with
            /// CommonUtil.GetEnumDescription, not as its number.
            /// </summary>
            [Description("flow_start")]
            ADP_SDK_LIC_FLOW_START = 0,
            [Description("flow_end")]
            ADP_SDK_LIC_FLOW_END,
            [Description("not_required")]
            ADP_SDK_LIC_NOT_REQUIRED,
        };

        // LI Update types.
        public enum LiUpdateType
        {
            /// <summary>
            /// UpdateLiData sends the chosen value as _type after converting it with
            /// CommonUtil.GetEnumDescription.
            /// </summary>
            [Description("auth_call")]
            ADP_SDK_LIC_AUTH_CALL = 0,
            [Description("modal_start")]
            ADP_SDK_LIC_MODAL_START,
            [Description("modal_end")]
            ADP_SDK_LIC_MODAL_END,
            [Description("data")]
            ADP_SDK_LIC_DATA
        };

        /// <summary>
        /// Key under which IsOptedIn reads preferences from the reply and under which
        /// SetDADialogShown nests the opt-in metric.
        /// </summary>
        private const string kAdpOptinPreferences = "preferences";
        public const string kAdpOptin = "optIn";

        /// <summary>
        /// HeartBeat sends the chosen value as _type, converted through
        /// CommonUtil.GetEnumDescription.
        /// </summary>
        public enum HeartBeatType {
            [Description("machine")]
            machine = 0,
            [Description("user")]
            user
        };

        /// <summary>
        /// Each of the three getters returns a property of LibraryMessageSenderInstance, so every
        /// call shares the same senders. This one carries the session, consent and utility
        /// messages.
        /// </summary>
        internal static LibraryMessageSender GetLibraryMessageSender() {
            return LibraryMessageSenderInstance.GetLibraryMessageSender;
        }
        /// <summary>
        /// Sender for the dialog messages; OnShutdown unloads it before the main sender.
        /// </summary>
        internal static LibraryMessageSender GetUILibraryMessageSender() {
            return LibraryMessageSenderInstance.GetUILibraryMessageSender;
        }

        /// <summary>
        /// Sender used only by EnableInsight, QueryInsightService and RegisterInsightCallback.
        /// </summary>
        internal static LibraryMessageSender GetInsightLibraryMessageSender() {
            return LibraryMessageSenderInstance.GetInsightLibraryMessageSender;
        }

        /// <summary>
        /// Only stores the path in the static LibraryPath.sLibraryPath and returns success; nothing
        /// is loaded or checked here.
        /// </summary>
        public static int SetLibraryPath(string inLibraryPath) {
            LibraryPath.sLibraryPath = inLibraryPath;
            return ADP_SDK_ERR_SUCCESS;
        }

        /// <summary>
        /// Sends the built product facet as the Initialize message. sessionID stays null unless the
        /// status is success, in which case it is read from session_id in the reply.
        /// </summary>
        public static int Initialize(Product product,out string sessionID){
            JsonValue inJsonValue = product.Build();
            sessionID = null;
            JsonValue outJsonValue;
            int ret = GetLibraryMessageSender().ProcessMessage("Initialize", inJsonValue, out outJsonValue);
            if (ret == ADP_SDK_ERR_SUCCESS) {
                sessionID = (string)outJsonValue["session_id"];
            }
            return ret;
        }

        /// <summary>
        /// A core facet that builds to an empty object is rejected with
        /// ADP_SDK_ERR_INVALID_ARGUMENTS before the library is touched. Otherwise the session ID is
        /// added, and the extra data is added under _moreData only when it has entries.
        /// </summary>
        public static int TrackEvent(string inSessionID, Core coreFacet, JsonValue moreDataJson = null) {
            JsonValue inJsonValue = coreFacet.Build();
            if( inJsonValue.Count == 0)
                return ADP_SDK_ERR_INVALID_ARGUMENTS;
            inJsonValue.Add("session_id",inSessionID);
            if( null != moreDataJson && moreDataJson.Count > 0) {
                inJsonValue["_moreData"]= moreDataJson;
            }
            JsonValue outJsonValue;
            return GetLibraryMessageSender().ProcessMessage("TrackEvent", inJsonValue, out outJsonValue);
        }

        public static int IsCollectionEnabled(string session_id,  string facetFieldName,  string facetFieldValue, JsonValue moreData = null) {
            JsonValue outJsonValue ;
            JsonValue inJsonValue = JsonValue.Clone(null);
            if( null != moreData && moreData.Count > 0) {
                inJsonValue["_moreData"]= moreData;
            }
            inJsonValue["session_id"] = session_id;
            // Passing true to GetObject is what this code relies on to get a writable _moreData
            // object even when no caller extras were added. The facet pair therefore always
            // travels inside _moreData: with no moreData, name "x" and value "y" give _moreData
            // {"x":"y"}.
            JsonValue moreDataJsonValue = inJsonValue.GetObject<JsonValue>("_moreData", true);
            moreDataJsonValue[facetFieldName] = facetFieldValue;

            return GetLibraryMessageSender().ProcessMessage("IsCollectionEnabled", inJsonValue, out outJsonValue);
        }

        /// <summary>
        /// The session ID goes as a key/value pair in the argument array rather than in a built
        /// JsonValue.
        /// </summary>
        public static int UnInitialize(string session_id) {
            JsonValue outJsonValue ;
            return GetLibraryMessageSender().ProcessMessageWithArguments("UnInitialize", out outJsonValue, new string[] { "session_id", session_id });
        }

        /// <summary>
        /// Starts from JsonValue.Clone of the extra data, which may be null, then sets _type from
        /// CommonUtil.GetEnumDescription of the flow type.
        /// </summary>
        public static int UpdateLiFlow(LiFlowType updateType, JsonValue inMoreData = null) {
            JsonValue inJsonValue = JsonValue.Clone(inMoreData);
            inJsonValue["_type"] = CommonUtil.GetEnumDescription( updateType);
            JsonValue outJsonValue;
            return GetLibraryMessageSender().ProcessMessage("UpdateLiFlow", inJsonValue, out outJsonValue);
        }

        /// <summary>
        /// Same message shape as UpdateLiFlow, but it uses the update type and the UpdateLiData
        /// message name.
        /// </summary>
        public static int UpdateLiData(LiUpdateType updateType, JsonValue inMoreData = null) {
            JsonValue inJsonValue = JsonValue.Clone(inMoreData);
            inJsonValue["_type"] = CommonUtil.GetEnumDescription(updateType);
            JsonValue outJsonValue;
            return GetLibraryMessageSender().ProcessMessage("UpdateLiData", inJsonValue, out outJsonValue);
        }

        /// <summary>
        /// The timeout is sent as a number under CloseTimeoutOnProductClose. There is no range
        /// check here, so zero or negative values go through as given.
        /// </summary>
        public static int SetCloseTimeoutOnProductClose(long nTimeOutInSec) {
            JsonValue inJsonValue = JsonValue.Clone(null);
            inJsonValue["CloseTimeoutOnProductClose"] = nTimeOutInSec;
            JsonValue outJsonValue;
            return GetLibraryMessageSender().ProcessMessage("SetCloseTimeoutOnProductClose", inJsonValue, out outJsonValue);
        }

        /// <summary>
        /// Flushes only when the main library is already loaded. Otherwise it returns success
        /// without sending anything.
        /// </summary>
        public static int FlushEvent() {
            if(GetLibraryMessageSender().IsLoaded()) {
                JsonValue outJsonValue;
                return GetLibraryMessageSender().ProcessMessageWithArguments("FlushEvent", out outJsonValue);
            }
            return ADP_SDK_ERR_SUCCESS;
        }

        /// <summary>
        /// Unloads the UI sender first, then the main sender.
        /// </summary>
        public static void OnShutdown(){
            GetUILibraryMessageSender().UnLoad();
            GetLibraryMessageSender().UnLoad();
        }

        public static int IsOptedIn(JsonValue optInMetric) {
#pragma warning disable CS8625
            // Calls the ref overload on this method's own parameter. The replacement with the
            // reply's preferences therefore stays local, and the caller's reference is left as it
            // was.
            return IsOptedIn(ref optInMetric);
#pragma warning restore CS8625
        }
        /// <summary>
        /// A JSON-null metric becomes true before sending, and a null reference is sent as an empty
        /// JsonValue. After the call, a non-null metric is replaced with the reply's preferences
        /// object whatever the status code. A null one stays null, so that caller gets only the
        /// status.
        /// </summary>
        public static int IsOptedIn( ref JsonValue optInMetric) {
            if (null != optInMetric && optInMetric.IsNull) {
                optInMetric = true;
            }
            // Prevent ref variable to change with delegate call
            var inJsonValue = null != optInMetric ? optInMetric : new JsonValue();
            int ret = GetLibraryMessageSender().ProcessMessage("IsOptedIn", inJsonValue, out JsonValue outJsonValue);
            if( null != optInMetric)
                optInMetric = outJsonValue.GetObjectForKey<JsonValue>(kAdpOptinPreferences);
            return ret;
        }

        /// <summary>
        /// Wraps optInMetric in a new JsonValue. When that wrapper has no entries, the metric is
        /// sent under the key OptIN instead.
        /// </summary>
        public static int SetOptedIn(JsonValue optInMetric) {
            JsonValue inJsonValue = new JsonValue(optInMetric);
            if (0 == inJsonValue.Count) {
                // Go back to old protocol
                inJsonValue["OptIN"] = optInMetric;
            }

            return GetLibraryMessageSender().ProcessMessage("SetOptedIn", inJsonValue, out JsonValue _);
        }
        /// <summary>
        /// The message name is IsDADialogShown. The answer is the status code alone because the
        /// reply object is discarded.
        /// </summary>
        public static int IsDialogShown() {
            JsonValue outJsonValue;
            return GetLibraryMessageSender().ProcessMessageWithArguments("IsDADialogShown", out outJsonValue);
        }

        /// <summary>
        /// DialogShown is always sent; the opt-in metric is nested under preferences only when
        /// supplied.
        /// </summary>
        public static int SetDADialogShown(bool bDADialogShown, JsonValue optInMetric) {
            JsonValue jsonValue = new();
            jsonValue["DialogShown"] = bDADialogShown;
            if( null != optInMetric) {
                jsonValue[kAdpOptinPreferences] = optInMetric;
            }
            return GetLibraryMessageSender().ProcessMessage("SetDADialogShown", jsonValue, out _);
        }

        public static int SyncUserConsent(JsonValue userData) {
            return GetLibraryMessageSender().ProcessMessage("SyncUserConsent", userData, out _);
        }

        /// <summary>
        /// The locale travels as an argument pair, and the answer is only the status code.
        /// </summary>
        public static int IsDialogStringsAvailable(string inLocale) {
            return GetLibraryMessageSender().ProcessMessageWithArguments("IsDialogStringsAvailable", out _, new string[] { "locale", inLocale });
        }

        /// <summary>
        /// The reply object itself is handed back as outDialogStrings.
        /// </summary>
        public static int GetDADialogStrings(string inLocale, out JsonValue outDialogStrings) {
            return GetLibraryMessageSender().ProcessMessageWithArguments("GetDADialogStrings", out outDialogStrings, new string[] { "locale", inLocale });
        }

        public static int SetInstallerMode() {
            return GetLibraryMessageSender().ProcessMessageWithArguments("SetInstallerMode", out _);
        }

        /// <summary>
        /// A null reply gives an empty ID string. The status code is returned either way, so
        /// callers should check it before using the ID.
        /// </summary>
        public static int GetDeviceID(out string outDeviceID) {
            JsonValue jsonValue;
            int ret = GetLibraryMessageSender().ProcessMessageWithArguments("GetDeviceID", out jsonValue);
            outDeviceID = null != jsonValue ? (string)jsonValue["deviceID"] : "";
            return ret;
        }

        /// <summary>
        /// Same shape as GetDeviceID but a separate message; both read the deviceID key of the
        /// reply.
        /// </summary>
        public static int GetCERDeviceID(out string outDeviceID) {
            JsonValue jsonValue;
            int ret = GetLibraryMessageSender().ProcessMessageWithArguments("GetCERDeviceID", out jsonValue);
            outDeviceID = null != jsonValue ? (string)jsonValue["deviceID"] : "";
            return ret;
        }

        /// <summary>
        /// Copies the bytes to unmanaged memory and sends the byte count plus the address as hex
        /// text, so the library reads the data through that pointer during the call. The buffer is
        /// freed only after the call returns and the hash has been read. For example, address
        /// 0x1A2B formats as 0X00001A2B: X8 pads to at least eight digits, and longer addresses
        /// print in full.
        /// </summary>
        public static int GetSHA256Hash(byte[] inputData, out string outSha256) {
            JsonValue jsonValue = new();
            jsonValue["size"] = null == inputData ? 0 : inputData.Length;
            IntPtr inputBytesPtr =  CommonUtil.UnmanagedPtrFromBytes(inputData);
            jsonValue["data"] = string.Format("0X{0:X8}", inputBytesPtr.ToInt64());
            int ret = GetLibraryMessageSender().ProcessMessage("GetSHA256Hash", jsonValue, out jsonValue);
            outSha256 = null != jsonValue ? (string)jsonValue["sha256"] : "";
            CommonUtil.FreeUnmanagedPtr(inputBytesPtr);
            return ret;
        }
        /// <summary>
        /// Hashes the bytes from CommonUtil.ByteFromString. The status code is discarded, so
        /// callers see only the hash text, which is empty when the reply is null.
        /// </summary>
        public static string GetSHA256Hash(string inString) {
            GetSHA256Hash(CommonUtil.ByteFromString(inString), out string outSha);
            return outSha;
        }

        /// <summary>
        /// Reduces the status code to a bool that is true only for ADP_SDK_ERR_SUCCESS.
        /// </summary>
        public static bool SetHostProduct(string session_id) {
            int ret = GetLibraryMessageSender().ProcessMessageWithArguments("SetHostProduct", out _, new string[] { "session_id", session_id });
            return ret == ADP_SDK_ERR_SUCCESS ? true : false;
        }

        /// <summary>
        /// Every value is sent as a string in alternating key/value order, so crashCount 3 becomes
        /// "3" and uptime 120 becomes "120". userGUID may be null.
        /// </summary>
        public static int OnCrash(string session_id, uint crashCount = 0, long uptime = 0, long calUptime = 0, string userGUID = null) {
            return GetLibraryMessageSender().ProcessMessageWithArguments("OnCrash", out _, new string[] {"session_id", session_id,
                                                                                                        "_crashCount", $"{crashCount}",
                                                                                                        "_uptime", $"{uptime}",
                                                                                                        "_calUptime", $"{calUptime}",
                                                                                                        "_userGUID", userGUID});
        }

        /// <summary>
        /// Sends the built user facet on its own, without any session ID.
        /// </summary>
        public static int SetUserInformation(User inUserData) {
            return GetLibraryMessageSender().ProcessMessage("SetUserInformation", inUserData.Build(), out _);
        }

        /// <summary>
        /// Uses the same User facet type as SetUserInformation but adds session_id to the built
        /// object.
        /// </summary>
        public static int SetGroupInformation(string session_id, User inGroupData) {
            JsonValue jsonValue = inGroupData.Build();
            jsonValue["session_id"] = session_id;
            return GetLibraryMessageSender().ProcessMessage("SetGroupInformation", jsonValue, out _);
        }

        /// <summary>
        /// Goes through the UI sender. A supplied window handle is sent as a 64-bit integer under
        /// mainWindow.
        /// </summary>
        public static int DisplayDADialog(string inLocale, bool isActiveNotification = false, IntPtr? mainWindow = null) {
            JsonValue inJsonValue = new();
            inJsonValue["locale"] = inLocale;
            inJsonValue["isActiveNotification"] = isActiveNotification;
            if (null != mainWindow)
                inJsonValue["mainWindow"] = (Int64)mainWindow;
            return GetUILibraryMessageSender().ProcessMessage("DisplayDADialog", inJsonValue, out JsonValue _);
        }

        /// <summary>
        /// inJsonValue refers to the caller's data object, so parentWindow is written into that
        /// object before it goes to the UI sender.
        /// </summary>
        public static int DisplayWebDialog(JsonValue data, IntPtr? parentWindowP = null) {
            JsonValue inJsonValue = data;
            if (null != parentWindowP)
                inJsonValue["parentWindow"] = (Int64)parentWindowP;
            return GetUILibraryMessageSender().ProcessMessage("DisplayWebDialog", inJsonValue, out JsonValue _);
        }

        /// <summary>
        /// Sends the session ID together with the heartbeat kind as _type text from
        /// CommonUtil.GetEnumDescription.
        /// </summary>
        public static int HeartBeat(string session_id, HeartBeatType hbtype) {
            return GetLibraryMessageSender().ProcessMessageWithArguments("HeartBeat", out _, new string[] { "session_id", session_id,
                                                                                        "_type",CommonUtil.GetEnumDescription( hbtype)});
        }

        /// <summary>
        /// The reply is ignored; LibraryMessageSender.IsDisabled decides from the status code
        /// alone.
        /// </summary>
        public static bool IsADPDisabled() {
            int ret = GetLibraryMessageSender().ProcessMessageWithArguments("IsADPDisabled", out _);
            return LibraryMessageSender.IsDisabled(ret);
        }

        public static int DisableADP() {
            return GetLibraryMessageSender().ProcessMessageWithArguments("DisableADP", out _);
        }

        /// <summary>
        /// With no module named, the answer comes from the constants without a library call; for
        /// example, GetVersion(VersionType.Minor) returns 5. When a module is named, or type
        /// matches no case, the library receives type as a number, the module name and
        /// bFromADPSDKFolder. The version key of the reply is then converted with Convert.ToUInt64.
        /// </summary>
        public static UInt64  GetVersion(VersionType type = VersionType.Major, string module = null, bool bFromADPSDKFolder = false) {
            if( string.IsNullOrEmpty( module) ) {
                switch (type) {
                    case VersionType.Major:
                        return ADPSDK_MAJOR_VERSION;
                    case VersionType.Minor:
                        return ADPSDK_MINOR_VERSION;
                    case VersionType.Patch:
                        return ADPSDK_PATCH_VERSION;
                    case VersionType.Build:
                        return ADPSDK_BUILD_VERSION;
                    case VersionType.All:
                        return CommonUtil.GetVersionFromParts(ADPSDK_MAJOR_VERSION, ADPSDK_MINOR_VERSION, ADPSDK_PATCH_VERSION, ADPSDK_BUILD_VERSION);
                }
            }
            JsonValue jsonValue = new();
            jsonValue["type"] = (int)type;
            jsonValue["module"] = module;
            jsonValue["bFromADPSDKFolder"] = bFromADPSDKFolder;
            GetLibraryMessageSender().ProcessMessage("GetVersion", jsonValue, out jsonValue);
            return Convert.ToUInt64(jsonValue["version"]);
        }

        /// <summary>
        /// Starts from a clone of the testing flags and adds product_id.
        /// </summary>
        public static int SetTestingFlags(string upi1_product_id, JsonValue testingFlags) {
            JsonValue inJsonValue = JsonValue.Clone(testingFlags);
            inJsonValue["product_id"] = upi1_product_id;
            return GetLibraryMessageSender().ProcessMessage("SetTestingFlags", inJsonValue, out _);
        }

        public const string ADP_SDK_Testing_EnableCallback = "Testing_EnableCallback";
        public const string ADP_SDK_Testing_EnableCallback_BeforeFilter = "Testing_EnableCallback_JsonUser";
        public const string ADP_SDK_Testing_EnableWhitelistDownload = "Testing_EnableWhitelistDownload";
        public const string ADP_SDK_Testing_EnableUpload  = "Testing_EnableUpload";
        public const string ADP_SDK_Testing_WhitelistFolder = "Testing_WhitelistFolder";
        public const string ADP_SDK_Testing_BlockingOptinAPIs = "Testing_BlockOptin";

        public delegate int TestingCallback(JsonValue jsonData, Object userData, JsonValue metaData);

        /// <summary>
        /// Hands off directly to TestingCallbackManager; no library sender is involved.
        /// </summary>
        public static int SetTestingCallback(string upi1_product_id, TestingCallback? callback = null, Object? userData = null) {
            return TestingCallbackManager.SetTestingCallback(upi1_product_id, callback, userData);
        }

        /// <summary>
        /// Goes through the Insight sender, and _moreData is added only when it has entries.
        /// </summary>
        public static int EnableInsight(string session_id, bool bEnable = true,  JsonValue? moreDataJson = null) {
            JsonValue inJsonValue = new();
            JsonValue outJsonValue = new();
            inJsonValue["session_id"] = session_id;
            inJsonValue["enable"] = bEnable;
            if(null != moreDataJson && moreDataJson.Count > 0)
                inJsonValue["_moreData"] = moreDataJson;
            return GetInsightLibraryMessageSender().ProcessMessage("EnableInsight", inJsonValue, out outJsonValue);
        }

        /// <summary>
        /// session_id is written into the caller's input object itself, because inJsonValue refers
        /// to the same object.
        /// </summary>
        public static int QueryInsightService(string session_id, JsonValue input, out JsonValue outInsight) {

            var inJsonValue = input;
            inJsonValue["session_id"] = session_id;
            return GetInsightLibraryMessageSender().ProcessMessage("QueryInsightService", inJsonValue, out outInsight);
        }

        public delegate int InsightCallbackFuntion(sbyte[] insightData, IntPtr pCallerData);
        /// <summary>
        /// Turns the delegate into a native function pointer with
        /// Marshal.GetFunctionPointerForDelegate and sends it as hex text, so the Insight library
        /// can call back into managed code. pCallerData is sent as hex text only when it is not
        /// IntPtr.Zero.
        /// </summary>
        public static int RegisterInsightCallback(string session_id, InsightCallbackFuntion callbackFuntion, IntPtr pCallerData) {
            JsonValue inJsonValue = new();
            JsonValue outJsonValue = new();
            inJsonValue["session_id"] = session_id;
            string callbackFunctionString = string.Format("0X{0:X8}", Marshal.GetFunctionPointerForDelegate(callbackFuntion).ToInt64());
            inJsonValue["callbackFuntion"] = callbackFunctionString;
            if (pCallerData!=IntPtr.Zero) {
                string callerDataString = string.Format("0X{0:X8}", pCallerData.ToInt64());
                inJsonValue["pCallerData"] = callerDataString;
            }
            return GetInsightLibraryMessageSender().ProcessMessage("RegisterInsightCallback", inJsonValue, out outJsonValue);
        }

        /// <summary>
        /// Sender variant that resolves its library from a fixed folder under Common Program Files.
        /// </summary>
        private class LibraryMessageSenderInsightWrapper : LibraryMessageSenderADPSDKWrapper
        {
            public LibraryMessageSenderInsightWrapper(string libName = null, string functionSuffixName = null) : base (libName, functionSuffixName) { }
            /// <summary>
            /// For example, libName "x.dll" gives the CommonProgramFiles folder joined with the
            /// three fixed folder names and then x.dll. A null or empty libName returns the folder
            /// itself.
            /// </summary>
            public override string GetCommonLibPath(string libName = null)
            {
                var path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                path = Path.Combine(path, "Autodesk", "AdpInsightClient", "bin");
                if (!string.IsNullOrEmpty(libName))
                    path = Path.Combine(path,libName);
                return path;
            }
        }
    }
}
