/*
 * Exposes a native analytics library as static calls. Most methods pack their arguments into a
 * JsonValue, or into alternating key/value strings, and send them by message name through one of
 * three shared LibraryMessageSender instances: main, UI dialogs, or Insight. Session-scoped calls
 * take the ID that Initialize reads from its reply, and most methods hand back the sender's status
 * code. RegisterInsightCallback keeps the caller's delegate in a static field while its native
 * pointer is in use by the Insight library.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Autodesk.CalvoRia
{
    using JsonDic = JsonValue;
    internal class CalvoRiaAPI
    {

        #region Variable
        /// <summary>
        /// Version parts that GetVersion returns locally when no module is named. VersionType.All
        /// combines them through CommonUtil.GetVersionFromParts.
        /// </summary>
        public const ulong ADPSDK_MAJOR_VERSION = 5ul;
        public const ulong ADPSDK_MINOR_VERSION = 5ul;
        public const ulong ADPSDK_PATCH_VERSION = 40uL;
        public const ulong ADPSDK_BUILD_VERSION = 3uL;

        /// <summary>
        /// Status codes returned by the senders. Only ADP_SDK_ERR_SUCCESS is tested directly in
        /// this class; any other value is passed back unchanged.
        /// </summary>
        public const int ADP_SDK_ERR_SUCCESS = 0;
        public const int ADP_SDK_ERR_CANNOT_LOAD_LIB = 1;
        public const int ADP_SDK_ERR_INVALID_MESSAGE = 2;
        public const int ADP_SDK_ERR_INVALID_ARGUMENTS = 3;
        public const int ADP_SDK_ERR_OPT_OUT = 4;
        public const int ADP_SDK_ERR_EMPTY_USER_INFO = 5;
        public const int ADP_SDK_ERR_SETUSERINFORMATION = 6;
        public const int ADP_SDK_ERR_INTERNAL_ERROR = 7;
        public const int ADP_SDK_ERR_NOT_SUPPORTED = 8;
        public const int ADP_SDK_ERR_NO_COLLECTION = 9;
        public const int ADP_SDK_ERR_NOT_READY = 10;
        public const int ADP_SDK_ERR_OPT_NULL = 11;
        public const int ADP_SDK_ERR_TRUSTED = 12;

        /// <summary>
        /// Reply key that IsOptedIn reads, and the request key under which SetDADialogShown nests
        /// the metric.
        /// </summary>
        private const string kAdpOptinPreferences = "preferences";
        public const string kAdpOptin = "optIn";
        /// <summary>
        /// Testing flag key names, kept as string constants alongside SetTestingFlags.
        /// </summary>
        public const string ADP_SDK_Testing_EnableCallback = "Testing_EnableCallback";
        public const string ADP_SDK_Testing_EnableCallback_BeforeFilter = "Testing_EnableCallback_JsonUser";
        public const string ADP_SDK_Testing_EnableWhitelistDownload = "Testing_EnableWhitelistDownload";
        public const string ADP_SDK_Testing_EnableUpload = "Testing_EnableUpload";
        public const string ADP_SDK_Testing_WhitelistFolder = "Testing_WhitelistFolder";
        public const string ADP_SDK_Testing_BlockingOptinAPIs = "Testing_BlockOptin";
        #endregion Variable

        /// <summary>
        /// HeartBeat sends the chosen value as _type text through CommonUtil.GetEnumDescription.
        /// </summary>
        public enum HeartBeatType
        {
            [Description("machine")]
            machine = 0,
            [Description("user")]
            user = 1,
        }

        /// <summary>
        /// UpdateLiFlow turns the chosen value into _type text through
        /// CommonUtil.GetEnumDescription.
        /// </summary>
        public enum LiFlowType
        {
            [Description("flow_start")]
            ADP_SDK_LIC_FLOW_START = 0,
            [Description("flow_end")]
            ADP_SDK_LIC_FLOW_END = 1,
            [Description("not_required")]
            ADP_SDK_LIC_NOT_REQUIRED = 2,
        }

        /// <summary>
        /// UpdateLiData turns the chosen value into _type text through
        /// CommonUtil.GetEnumDescription.
        /// </summary>
        public enum LiUpdateType
        {
            [Description("auth_call")]
            ADP_SDK_LIC_AUTH_CALL = 0,
            [Description("modal_start")]
            ADP_SDK_LIC_MODAL_START = 1,
            [Description("modal_end")]
            ADP_SDK_LIC_MODAL_END = 2,
            [Description("data")]
            ADP_SDK_LIC_DATA = 3,
        }

        /// <summary>
        /// GetVersion sends (int)type to the library when it asks it, so these explicit numbers 0
        /// through 4 are part of the message.
        /// </summary>
        public enum VersionType
        {
            [Description("all")]
            All = 0,
            [Description("major")]
            Major = 1,
            [Description("minor")]
            Minor = 2,
            [Description("patch")]
            Patch = 3,
            [Description("build")]
            Build = 4,
        }

        /// <summary>
        /// Signature of the callback that SetTestingCallback passes on to TestingCallbackManager
        /// along with the caller's userData.
        /// </summary>
        public delegate int TestingCallback(JsonValue jsonData, object userData, JsonValue metaData);

        /// <summary>
        /// Sender variant that looks for its library in a fixed folder under Common Program Files.
        /// </summary>
        private class LibraryMessageSenderInsightWrapper : LibraryMessageSenderADPSDKWrapper
        {
            public LibraryMessageSenderInsightWrapper(string libName = null, string functionSuffixName = null): base(libName, functionSuffixName) { }

            /// <summary>
            /// With libName "x.dll" the result is the CommonProgramFiles folder, then the three
            /// fixed folder names, then x.dll. A null or empty libName yields just the folder.
            /// </summary>
            public override string GetCommonLibPath(string libName = null)
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                path = Path.Combine(path, "Autodesk", "AdpInsightClient", "bin");
                if (!string.IsNullOrEmpty(libName))
                    path = Path.Combine(path, libName);
                return path;
            }
        };

        /// <summary>
        /// The three getters return properties of LibraryMessageSenderInstance, so all calls share
        /// one sender of each kind. This is the main one.
        /// </summary>
        internal static LibraryMessageSender GetLibraryMessageSender()
        {
            return LibraryMessageSenderInstance.GetLibraryMessageSender;
        }

        /// <summary>
        /// Sender for the dialog messages; OnShutdown unloads it before the main one.
        /// </summary>
        internal static LibraryMessageSender GetUILibraryMessageSender()
        {
            return LibraryMessageSenderInstance.GetUILibraryMessageSender;
        }
        /// <summary>
        /// Sender used only by the three Insight methods at the end of the class.
        /// </summary>
        internal static LibraryMessageSender GetInsightLibraryMessageSender()
        {
            return LibraryMessageSenderInstance.GetInsightLibraryMessageSender;
        }

        /// <summary>
        /// Stores the path in the static LibraryPath.sLibraryPath and reports success without
        /// loading or checking anything.
        /// </summary>
        public static int SetLibraryPath(string inLibraryPath)
        {
            LibraryPath.sLibraryPath = inLibraryPath;
            return ADP_SDK_ERR_SUCCESS;
        }

        /// <summary>
        /// sessionID stays null unless the status is ADP_SDK_ERR_SUCCESS; only then is session_id
        /// read from the reply.
        /// </summary>
        public static int Initialize(Facets.Product product, out string sessionID)
        {
            sessionID = null;
            JsonValue outResult = null;
            int iReturnCode = GetLibraryMessageSender().ProcessMessage("Initialize", product.Build(), out outResult);
            if (ADP_SDK_ERR_SUCCESS == iReturnCode)
            {
                sessionID = (string)outResult["session_id"];
            }
            return iReturnCode;
        }

        /// <summary>
        /// An empty built core facet returns ADP_SDK_ERR_INVALID_ARGUMENTS before any library call.
        /// Extra data is attached under _moreData only when it has entries.
        /// </summary>
        public static int TrackEvent(string inSessionID, Facets.Core coreFacet, JsonValue moreDataJson = null)
        {
            JsonValue inMessageData = coreFacet.Build();
            if (inMessageData.Count == 0)
            {
                return ADP_SDK_ERR_INVALID_ARGUMENTS;
            }
            inMessageData.Add("session_id", inSessionID);
            if (null != moreDataJson && moreDataJson.Count > 0)
            {
                inMessageData["_moreData"] = moreDataJson;
            }
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("TrackEvent", inMessageData, out outResult);
        }

        public static int IsCollectionEnabled(string session_id, string facetFieldName, string facetFieldValue, JsonValue moreData = null)
        {
            JsonValue inMessageData = JsonValue.Clone(null);
            if (null != moreData && moreData.Count > 0)
            {
                inMessageData["_moreData"] = moreData;
            }
            inMessageData["session_id"] = session_id;
            // GetObject with true is relied on to return a writable _moreData object even when
            // none was added. The facet pair therefore always sits inside _moreData: with no
            // moreData, name "x" and value "y" give _moreData {"x":"y"}.
            inMessageData.GetObject<JsonValue>("_moreData", true)[facetFieldName] = facetFieldValue;
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("IsCollectionEnabled", inMessageData, out outResult);
        }
        /// <summary>
        /// The session ID is passed as a key/value argument pair instead of a built message.
        /// </summary>
        public static int UnInitialize(string session_id)
        {
            JsonValue outResult = null;
            return GetLibraryMessageSender().ProcessMessageWithArguments("UnInitialize", out outResult, "session_id", session_id);
        }

        /// <summary>
        /// Clones the optional extra data, which may be null, then sets _type from the flow type
        /// through CommonUtil.GetEnumDescription.
        /// </summary>
        public static int UpdateLiFlow(LiFlowType updateType, JsonValue inMoreData = null)
        {
            JsonValue inMessageData = JsonValue.Clone(inMoreData);
            inMessageData["_type"] = CommonUtil.GetEnumDescription(updateType);
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("UpdateLiFlow", inMessageData, out outResult);
        }

        /// <summary>
        /// Same construction as UpdateLiFlow with the update type and a different message name.
        /// </summary>
        public static int UpdateLiData(LiUpdateType updateType, JsonValue inMoreData = null)
        {
            JsonValue inMessageData = JsonValue.Clone(inMoreData);
            inMessageData["_type"] = CommonUtil.GetEnumDescription(updateType);
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("UpdateLiData", inMessageData, out outResult);
        }

        /// <summary>
        /// The value is sent as given under CloseTimeoutOnProductClose, with no range check here.
        /// </summary>
        public static int SetCloseTimeoutOnProductClose(long nTimeOutInSec)
        {
            JsonValue inMessageData = JsonValue.Clone(null);
            inMessageData["CloseTimeoutOnProductClose"] = nTimeOutInSec;
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("SetCloseTimeoutOnProductClose", inMessageData, out outResult);
        }

        /// <summary>
        /// When the main library is not loaded, nothing is sent and success is returned.
        /// </summary>
        public static int FlushEvent() {
            if (GetLibraryMessageSender().IsLoaded()) {
                JsonValue outResult = null;
                return GetLibraryMessageSender().ProcessMessageWithArguments("FlushEvent", out outResult);
            }
            else {
                return ADP_SDK_ERR_SUCCESS;
            }
        }

        /// <summary>
        /// UI sender first, then the main sender.
        /// </summary>
        public static void OnShutdown()
        {
            GetUILibraryMessageSender().UnLoad();
            GetLibraryMessageSender().UnLoad();
        }

        /// <summary>
        /// Numbers are turned into text with ToString, so crashCount 3 becomes "3". Keys and values
        /// alternate in the argument list, and userGUID may be null.
        /// </summary>
        public static int OnCrash(string session_id, uint crashCount = 0u, long uptime = 0, long calUptime = 0, string userGUID = null)
        {
            JsonValue outResult = null;
            return GetLibraryMessageSender().ProcessMessageWithArguments("OnCrash", out outResult,
                "session_id", session_id, "_crashCount", crashCount.ToString(), "_uptime", uptime.ToString(), "_calUptime", calUptime.ToString(), "_userGUID", userGUID);
        }

        public static int IsOptedIn(JsonValue optInMetric)
        {
            // The ref overload only reassigns this method's parameter, so the caller's variable
            // keeps its original reference.
            return IsOptedIn(ref optInMetric);
        }

        /// <summary>
        /// A JSON-null metric is replaced with true before sending, and a null reference is sent as
        /// an empty JsonValue. Afterwards a non-null metric becomes the reply's preferences object
        /// whatever the status code, while a null one stays null.
        /// </summary>
        public static int IsOptedIn(ref JsonValue optInMetric)
        {
            if (null != optInMetric && optInMetric.IsNull)
                optInMetric = (JsonValue)true;
            JsonValue outResult;
            JsonValue inMessageData = null != optInMetric ? optInMetric : new JsonValue();
            int iResult = GetLibraryMessageSender().ProcessMessage("IsOptedIn", inMessageData, out outResult);
            if (null != optInMetric)
            {
                optInMetric = outResult.GetObjectForKey<JsonValue>(kAdpOptinPreferences);
            }
            return iResult;
        }

        /// <summary>
        /// When the new JsonValue built from the metric has no entries, the metric is sent under
        /// the key OptIN instead.
        /// </summary>
        public static int SetOptedIn(JsonValue optInMetric)
        {
            JsonValue inMessageData = new JsonValue(optInMetric);
            if (inMessageData.Count == 0)
            {
                inMessageData["OptIN"] = optInMetric;
            }
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("SetOptedIn", inMessageData, out outResult);
        }

        /// <summary>
        /// The message name is IsDADialogShown, and the answer is the status code because the reply
        /// object is not used.
        /// </summary>
        public static int IsDialogShown()
        {
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessageWithArguments("IsDADialogShown", out outResult);
        }

        /// <summary>
        /// DialogShown is always present, and preferences is added only when a metric is supplied.
        /// </summary>
        public static int SetDADialogShown(bool bDADialogShown, JsonValue optInMetric)
        {
            JsonValue inMessageData = new JsonValue();
            inMessageData["DialogShown"] = bDADialogShown;
            if (null != optInMetric)
            {
                inMessageData[kAdpOptinPreferences] = optInMetric;
            }
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("SetDADialogShown", inMessageData, out outResult);
        }
        /// <summary>
        /// userData is sent as the message with nothing added.
        /// </summary>
        public static int SyncUserConsent(JsonValue userData)
        {
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("SyncUserConsent", userData, out outResult);
        }

        /// <summary>
        /// The answer is the status code alone; the locale is sent as an argument pair.
        /// </summary>
        public static int IsDialogStringsAvailable(string inLocale)
        {
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessageWithArguments("IsDialogStringsAvailable", out outResult, "locale", inLocale);
        }

        /// <summary>
        /// The reply object is returned directly as outDialogStrings.
        /// </summary>
        public static int GetDADialogStrings(string inLocale, out JsonValue outDialogStrings)
        {
            return GetLibraryMessageSender().ProcessMessageWithArguments("GetDADialogStrings", out outDialogStrings, "locale", inLocale);
        }

        public static int SetInstallerMode()
        {
            JsonValue outResult = null;
            return GetLibraryMessageSender().ProcessMessageWithArguments("SetInstallerMode", out outResult);
        }
        /// <summary>
        /// A null reply gives an empty string. The status code is returned regardless, so check it
        /// before using the ID.
        /// </summary>
        public static int GetDeviceID(out string outDeviceID)
        {
            JsonValue outResult;
            int iResult = GetLibraryMessageSender().ProcessMessageWithArguments("GetDeviceID", out outResult);
            outDeviceID = null != outResult ? (string)outResult["deviceID"] : "";
            return iResult;
        }
        /// <summary>
        /// Separate message from GetDeviceID, but it reads the same deviceID key.
        /// </summary>
        public static int GetCERDeviceID(out string outDeviceID)
        {
            JsonValue outResult;
            int iResult = GetLibraryMessageSender().ProcessMessageWithArguments("GetCERDeviceID", out outResult);
            outDeviceID = null != outResult ? (string)outResult["deviceID"] : "";
            return iResult;
        }
        /// <summary>
        /// The bytes are copied to unmanaged memory, and the library gets the count and the address
        /// as text, reading the data through that pointer during the call. A null array is sent
        /// with size 0.
        /// </summary>
        public static int GetSHA256Hash(byte[] inputData, out string outSha256)
        {
            JsonValue inMessageData = new JsonValue();
            inMessageData["size"] = null == inputData ? 0 : inputData.Length;
            var unmanagedPointer = CommonUtil.UnmanagedPtrFromBytes(inputData);
            // X8 pads to at least eight hex digits, so address 0x1A2B becomes 0X00001A2B; longer
            // addresses print in full.
            inMessageData["data"] = $"0X{unmanagedPointer.ToInt64():X8}";
            JsonValue outResult;
            int iResult = GetLibraryMessageSender().ProcessMessage("GetSHA256Hash", inMessageData, out outResult);
            outSha256 = null != outResult ? (string)outResult["sha256"] : "";
            // Freed only after the call has returned and its reply has been read, so the buffer
            // stays valid while the library uses it.
            CommonUtil.FreeUnmanagedPtr(unmanagedPointer);
            return iResult;
        }
        /// <summary>
        /// Discards the status code and returns only the hash text, which is empty when the reply
        /// is null.
        /// </summary>
        public static string GetSHA256Hash(string inString)
        {
            string outSha256;
            GetSHA256Hash(CommonUtil.ByteFromString(inString), out outSha256);
            return outSha256;
        }

        /// <summary>
        /// True only when the status is ADP_SDK_ERR_SUCCESS.
        /// </summary>
        public static bool SetHostProduct(string session_id)
        {

            JsonValue outResult;
            int iResult = GetLibraryMessageSender().ProcessMessageWithArguments("SetHostProduct", out outResult, "session_id", session_id);
            return ADP_SDK_ERR_SUCCESS == iResult;
        }

        /// <summary>
        /// The built user facet is sent on its own, without a session ID.
        /// </summary>
        public static int SetUserInformation(Facets.User inUserData)
        {
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("SetUserInformation", inUserData.Build(), out outResult);
        }

        /// <summary>
        /// Same facet type as SetUserInformation, with session_id added to the built object.
        /// </summary>
        public static int SetGroupInformation(string session_id, Facets.User inGroupData)
        {
            JsonValue outResult;
            JsonValue inMessageData = inGroupData.Build();
            inMessageData["session_id"] = session_id;
            return GetLibraryMessageSender().ProcessMessage("SetGroupInformation", inMessageData, out outResult);
        }

        /// <summary>
        /// Sent through the UI sender. A supplied window handle goes as a 64-bit integer under
        /// mainWindow.
        /// </summary>
        public static int DisplayDADialog(string inLocale, bool isActiveNotification = false, nint? mainWindow = null)
        {
            JsonValue inMessageData = new JsonValue();
            inMessageData["locale"] = inLocale;
            inMessageData["isActiveNotification"] = isActiveNotification;
            if (mainWindow != null) {
                inMessageData["mainWindow"] = (Int64)mainWindow;
            }
            JsonValue outResult;
            return GetUILibraryMessageSender().ProcessMessage("DisplayDADialog", inMessageData, out outResult);
        }

        public static int DisplayWebDialog(JsonValue data, nint? parentWindowP = null)
        {
            JsonValue inMessageData = new JsonValue();
            // The new JsonValue is replaced at once by data, so parentWindow is written into the
            // caller's own object.
            inMessageData = data;
            if (parentWindowP != null) {
                inMessageData["parentWindow"] = (Int64)parentWindowP;
            }
            JsonValue outResult;
            return GetUILibraryMessageSender().ProcessMessage("DisplayWebDialog", inMessageData, out outResult);
        }

        /// <summary>
        /// The heartbeat kind goes as _type text from CommonUtil.GetEnumDescription, next to the
        /// session ID.
        /// </summary>
        public static int HeartBeat(string session_id, HeartBeatType hbtype)
        {
            JsonValue outResult = null;
            return GetLibraryMessageSender().ProcessMessageWithArguments("HeartBeat", out outResult,
                "session_id", session_id, "_type", CommonUtil.GetEnumDescription(hbtype));
        }

        /// <summary>
        /// The reply is ignored; LibraryMessageSender.IsDisabled judges the status code alone.
        /// </summary>
        public static bool IsADPDisabled()
        {
            JsonValue outResult;
            int iResult = GetLibraryMessageSender().ProcessMessageWithArguments("IsADPDisabled", out outResult);
            return LibraryMessageSender.IsDisabled(iResult);
        }

        public static int DisableADP()
        {
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessageWithArguments("DisableADP", out outResult);
        }

        /// <summary>
        /// With no module, the constants answer directly, so GetVersion() returns 5 for Major. A
        /// named module, or a type matching no case, falls through to a library request.
        /// </summary>
        public static ulong GetVersion(VersionType type = VersionType.Major, string module = null, bool bFromADPSDKFolder = false)
        {
            if (string.IsNullOrEmpty(module))
                switch (type)
                {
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
                    default:
                        break;
                }
            // The same variable carries the request and then receives the reply through out, so
            // the request object is no longer reachable after the call.
            JsonValue outResult = new JsonValue();
            outResult["type"] = (int)type;
            outResult["module"] = module;
            outResult["bFromADPSDKFolder"] = bFromADPSDKFolder;
            GetLibraryMessageSender().ProcessMessage("GetVersion", outResult, out outResult);
            // Reads the version key of the reply and converts it with Convert.ToUInt64.
            return Convert.ToUInt64(outResult["version"]);
        }

        /// <summary>
        /// Clones the flags and adds product_id before sending.
        /// </summary>
        public static int SetTestingFlags(string upi1_product_id, JsonValue testingFlags)
        {
            JsonValue inMessageData = JsonValue.Clone(testingFlags);
            inMessageData["product_id"] = upi1_product_id;
            JsonValue outResult;
            return GetLibraryMessageSender().ProcessMessage("SetTestingFlags", inMessageData, out outResult);
        }

        /// <summary>
        /// Hands off to TestingCallbackManager; no sender is involved.
        /// </summary>
        public static int SetTestingCallback(string upi1_product_id, TestingCallback callback = null, object userData = null)
        {
            return TestingCallbackManager.SetTestingCallback(upi1_product_id, callback, userData);
        }

        ///<summary>
        ///Enables or disables the Insight service.
        /// </summary>
        /// <param name="session_id"> The session ID obtained from the initialization method. </param>
        /// <param name="bEnable"> True indicates enable, False: disable </param>
        /// <param name="moreDataJson"> Additional data sent along with the request. </param>
        ///<returns>
        ///API return code.
        ///</returns>
        public static int EnableInsight(string session_id, bool bEnable = true, JsonValue moreDataJson = null)
        {
            JsonValue inMessageData = new JsonValue();
            JsonValue outResult = new JsonValue();

            inMessageData["session_id"] = session_id;
            inMessageData["enable"] = bEnable;

            // _moreData is attached only when it has entries.
            if (null != moreDataJson && moreDataJson.Count > 0)
            {
                inMessageData["_moreData"] = moreDataJson;
            }
            return GetInsightLibraryMessageSender().ProcessMessage("EnableInsight", inMessageData, out outResult);
        }
        public static int QueryInsightService(string session_id, JsonValue input, out JsonValue outInsight)
        {
            JsonValue inMessageData = new JsonValue();
            // The new JsonValue is replaced at once by input, so session_id is written into the
            // caller's object.
            inMessageData = input;
            inMessageData["session_id"] = session_id;
            return GetInsightLibraryMessageSender().ProcessMessage("QueryInsightService", inMessageData, out outInsight);
        }
        /// <summary>
        /// Signature the Insight library calls back through; its pointer is produced in
        /// RegisterInsightCallback.
        /// </summary>
        public delegate int InsightCallbackFuntion(sbyte[] insightData, IntPtr pCallerData);

        /// <summary>
        /// Holds the last registered delegate so it stays reachable while the native library keeps
        /// its function pointer. Registering again replaces it.
        /// </summary>
        private static InsightCallbackFuntion s_insightCallback;

        /// <summary>
        /// Stores the delegate, turns it into a native function pointer with
        /// Marshal.GetFunctionPointerForDelegate, and sends that pointer as hex text. pCallerData
        /// is sent the same way only when it is not IntPtr.Zero.
        /// </summary>
        public static int RegisterInsightCallback(string session_id, InsightCallbackFuntion callbackFuntion, IntPtr pCallerData)
        {
            JsonValue outResult = new JsonValue();
            JsonValue inMessageData = new JsonValue();
            inMessageData["session_id"] = session_id;
            // Must come before the pointer is handed out. Without a live reference, the garbage
            // collector could collect the delegate while native code still holds its pointer.
            s_insightCallback = callbackFuntion;
            string strFP = $"0X{Marshal.GetFunctionPointerForDelegate<InsightCallbackFuntion>(callbackFuntion).ToInt64():X8}";
            inMessageData["callbackFuntion"] = strFP;
            if (IntPtr.Zero != pCallerData)
            {
                string strData = $"0X{pCallerData.ToInt64():X8}";
                inMessageData["pCallerData"] = strData;
            }
            return GetInsightLibraryMessageSender().ProcessMessage("RegisterInsightCallback", inMessageData, out outResult);
        }
    };//class CalvoRiaAPI
}//namespace
