/*
 * Loads a native message library on demand and sends it JSON messages as UTF-8 strings, returning
 * a parsed JSON reply and its return code. ProcessMessage calls Load, which searches candidate
 * folders through LoadLibraryWithPath, binds the exported entry points and calls the library's
 * Initialize export, then FnCallProcessMessage marshals the strings across. Optional callbacks
 * registered through UpdateCallback run before and after each message. The wrapper subclass stamps
 * an API version into outgoing data, and a lazily created singleton hands out one shared sender
 * for each of three libraries.
 */
using Autodesk.CalvoRia;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Autodesk
{
    internal class LibraryMessageSender
    {
        /// <summary>
        /// Adds or removes a handler under the lock and returns how many handlers remain. A null
        /// callback clears every handler, and removing when none is set does nothing. Removing the
        /// last handler leaves mCallback null, so the count is 0.
        /// </summary>
        public int UpdateCallback(Callback callback, bool bAdd = true)
        {
            int iCount = 0;
            lock (mLock)
            {
                if (callback == null)
                {
                    if (mCallback != null)
                        mCallback = null;
                }
                else if (null == mCallback)
                {
                    if (bAdd)
                        mCallback = callback;
                }
                else
                {
                    if (bAdd)
                        mCallback += callback;
                    else
                        mCallback -= callback;
                }
                if (null != mCallback)
                    iCount = mCallback.GetInvocationList().Length;
            }
            return iCount;
        }

        /// <summary>
        /// Copies the delegate under the lock and invokes it outside the lock, so a handler that
        /// calls UpdateCallback cannot deadlock. With several handlers, only the last one's return
        /// value comes back.
        /// </summary>
        private int CallCallback(CallbackType type, JsonValue data)
        {
            Callback callback = null;
            lock (mLock)
            {
                callback = mCallback;
            }
            if (null != callback)
                return callback(type, data);
            return CalvoRiaAPI.ADP_SDK_ERR_INVALID_MESSAGE;
        }

        /// <summary>
        /// Nothing is loaded here; the library is loaded on the first ProcessMessage call.
        /// </summary>
        public LibraryMessageSender(string libName = null, string functionSuffixName = null)
        {
            m_hModule = IntPtr.Zero;
            mLibraryName = libName;
            mFuntionSuffixName = functionSuffixName;
            mCallProcessMessage = null;
        }

        /// <summary>
        /// Runs when the object is collected, so the native module is released even if UnLoad was
        /// never called.
        /// </summary>
        ~LibraryMessageSender()
        {
            UnLoad();
        }

        private string GetModuleName()
        {
            return mLibraryName;
        }

        /// <summary>
        /// A path naming an existing file is reduced to its folder; anything else, relative paths
        /// included, is stored as given. The method always returns 0.
        /// </summary>
        public static int SetLibraryPath(string inLibraryPath)
        {
            LibraryPath.sLibraryPath = inLibraryPath;
            if (File.Exists(LibraryPath.sLibraryPath))
            {
                LibraryPath.sLibraryPath = CommonUtil.GetParentDirectory(inLibraryPath);
            }
            return 0;
        }

        /// <summary>
        /// Builds a folder under the common program files location, with the library file name
        /// appended when one is given.
        /// </summary>
        private static string GetSDKCommonLibPath(string libName = null)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            path = Path.Combine(path, "Autodesk", "CalvoRia", "bin");
            if (!string.IsNullOrEmpty(libName))
                path = Path.Combine(path, libName);
            return path;
        }

        public virtual string GetCommonLibPath(string libName = null)
        {
            return GetSDKCommonLibPath(libName);
        }
        public bool IsLoaded()
        {
            return mCallProcessMessage != null;
        }
        /// <summary>
        /// Export names carry the per-library suffix, e.g. "ProcessMessage" with suffix
        /// "_AdpSDKCore" becomes "ProcessMessage_AdpSDKCore".
        /// </summary>
        private string GetFuntionName(string inFuntionName)
        {
            string strFuntionName = inFuntionName;
            if (!string.IsNullOrEmpty(mFuntionSuffixName))
                strFuntionName += mFuntionSuffixName;
            return strFuntionName;
        }
        /// <summary>
        /// The Finalize export is called before FreeLibrary, so the library can clean up while its
        /// code is still mapped.
        /// </summary>
        public void UnLoad()
        {
            if (IsLoaded())
            {
                mCallProcessMessage = null;
                mCallFreeMessage = null;
                if (IntPtr.Zero != m_hModule)
                {
                    CallFinalizeMessage callFinalizeMessage = Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("Finalize")), typeof(CallFinalizeMessage)) as CallFinalizeMessage;
                    if (null != callFinalizeMessage) callFinalizeMessage();
                    NativeMethods.FreeLibrary(m_hModule);
                }
                m_hModule = IntPtr.Zero;
                mLibraryFolderPath = null;
            }
        }
        /// <summary>
        /// Reloads only when the requested folder differs from the one last loaded. The copy in the
        /// common program files folder is tried first, but only if its file version is newer than
        /// the copy in libFolderPath and its certificate verifies. The local copy is tried second
        /// if it exists. The first candidate that exports both ProcessMessage and FreeMessage is
        /// kept.
        /// </summary>
        private bool LoadLibraryWithPath(string libFolderPath)
        {
            if (string.IsNullOrEmpty(mLibraryFolderPath) || !mLibraryFolderPath.Equals(libFolderPath))
            {
                UnLoad();
                List<string> allPaths = new List<string>();
                string strSDKPath = GetCommonLibPath(GetModuleName());
                string strInsightPath = Path.Combine(libFolderPath, GetModuleName());
                if (CommonUtil.GetFileVersion(strSDKPath) > CommonUtil.GetFileVersion(strInsightPath))
                {
                    if (CommonUtil.VerifyCertificate(strSDKPath))
                        allPaths.Add(strSDKPath);
                }
                if (File.Exists(strInsightPath))
                    allPaths.Add(strInsightPath);
                foreach (string filePath in allPaths)
                {
                    // Clears any handle left by a previous candidate whose exports could not be
                    // bound.
                    UnLoad();
                    m_hModule = NativeMethods.LoadLibrary(filePath);
                    if (IntPtr.Zero != m_hModule)
                    {
                        mCallProcessMessage = Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("ProcessMessage")), typeof(CallProcessMessage)) as CallProcessMessage;
                        mCallFreeMessage = Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("FreeMessage")), typeof(CallFreeMessage)) as CallFreeMessage;
                        if (IsLoaded())
                        {
                            // Records the folder the loaded file actually came from, which can be
                            // the common folder rather than libFolderPath.
                            mLibraryFolderPath = CommonUtil.GetParentDirectory(filePath);
                            CallInitializeMessage callInitializeMessage = Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("Initialize")), typeof(CallInitializeMessage)) as CallInitializeMessage;
                            m_iInitReturnCode = (int)callInitializeMessage?.Invoke();
                            // An Initialize result of ADP_SDK_ERR_TRUSTED unloads the module. The
                            // code stays in m_iInitReturnCode, so later Load calls return it
                            // through IsDisabled instead of searching again.
                            if (CalvoRiaAPI.ADP_SDK_ERR_TRUSTED == m_iInitReturnCode)
                            {
                                UnLoad();
                                break;
                            }
                            break;
                        }
                    }
                }
            }
            return IsLoaded();
        }
        /// <summary>
        /// Returns 0 once loaded and 1 when no candidate folder yields a library. A rooted
        /// configured path that exists is tried first. The folder of this assembly and the folder
        /// of the running executable are tried next, each with a relative configured path appended.
        /// For example, a relative path "lib" is tried as "&lt;dll folder&gt;\lib" and then
        /// "&lt;exe folder&gt;\lib".
        /// </summary>
        private int Load()
        {
            if (IsLoaded())
                return 0;
            if (IsDisabled())
                return m_iInitReturnCode;
            string libFolderPath = LibraryPath.sLibraryPath;
            bool bIsRelativePath = !Path.IsPathRooted(libFolderPath);
            if (!bIsRelativePath && Directory.Exists(libFolderPath))
            {
                LoadLibraryWithPath(libFolderPath);
            }

            List<string> testPaths = new List<string>();
            testPaths.Add(CommonUtil.GetParentDirectory(CommonUtil.GetCurrentDllPath()));
            testPaths.Add(CommonUtil.GetParentDirectory(CommonUtil.GetCurrentExePath()));
            int iReturnCode = 1;
            foreach (string modulePath in  testPaths)
            {
                if (IsLoaded())
                    break;
                libFolderPath = modulePath;
                if (bIsRelativePath)
                    libFolderPath = Path.Combine(libFolderPath, LibraryPath.sLibraryPath);
                LoadLibraryWithPath(libFolderPath);
            }
            if (IsLoaded())
                iReturnCode = 0;
            return iReturnCode;
        }
        /// <summary>
        /// Both strings are copied to unmanaged UTF-8 buffers and freed right after the call. The
        /// reply is copied into a managed string and then handed back through the library's
        /// FreeMessage export, because that memory belongs to the library.
        /// </summary>
        private string FnCallProcessMessage(string inMessage, string inMessageData)
        {
            string strResult = null;
            if (null != mCallProcessMessage)
            {
                nint nativeMessagePointer = CommonUtil.NativeUtf8FromString(inMessage);
                nint nativeMessageDataPointer = CommonUtil.NativeUtf8FromString(inMessageData);
                IntPtr prResult = mCallProcessMessage(nativeMessagePointer, nativeMessageDataPointer);
                Marshal.FreeHGlobal(nativeMessagePointer);
                Marshal.FreeHGlobal(nativeMessageDataPointer);
                if (prResult != IntPtr.Zero)
                {
                    strResult = CommonUtil.StringFromNativeUtf8(prResult);
                    mCallFreeMessage(prResult);
                }
            }
            return strResult;
        }
        /// <summary>
        /// A null or empty reply is reported as ADP_SDK_ERR_CANNOT_LOAD_LIB. A reply without
        /// "_returnCode" is reported as ADP_SDK_ERR_INVALID_MESSAGE but is still returned in
        /// outResult. The return values of the callbacks are ignored.
        /// </summary>
        public virtual int ProcessMessage(string inMessage, JsonValue inMessageData, out JsonValue outResult)
        {
            int iResult = Load();
            outResult = null;
            if (0 == iResult)
            {
                CallCallback(CallbackType.BeforeProcessMessage, inMessageData);
                string outMessage = FnCallProcessMessage(inMessage, inMessageData.GetJsonString());
                if (string.IsNullOrEmpty(outMessage))
                {
                    iResult = CalvoRiaAPI.ADP_SDK_ERR_CANNOT_LOAD_LIB;
                }
                else
                {
                    outResult = JsonValue.FromJsonString(outMessage);
                    if (outResult.ContainsKey("_returnCode"))
                    {
                        iResult = (int)outResult["_returnCode"];
                        // The after-callback fires only when the reply carries a return code.
                        CallCallback(CallbackType.AfterProcessMessage, outResult);
                    }
                    else
                    {
                        iResult = CalvoRiaAPI.ADP_SDK_ERR_INVALID_MESSAGE;
                    }
                }
            }
            return iResult;
        }
        /// <summary>
        /// Arguments are read as key/value pairs in order. For example, ("a", "1", "b") produces
        /// {"a": "1"}, and the trailing unpaired "b" is dropped.
        /// </summary>
        public int ProcessMessageWithArguments(string inMessage, out JsonValue outResult, params string[] args)
        {
            JsonValue inMessageData = new JsonValue();
            string strOneKey = null;
            foreach (string oneArg in args)
            {
                if (null == strOneKey)
                    strOneKey = oneArg;
                else
                {
                    inMessageData.Add(strOneKey, oneArg);
                    strOneKey = null;
                }
            }
            return ProcessMessage(inMessage, inMessageData, out outResult);
        }
        /// <summary>
        /// Return codes that stop Load from trying again: a trust failure, a failure to load the
        /// library, or lack of support.
        /// </summary>
        public static bool IsDisabled(int returnCode)
        {
            return CalvoRiaAPI.ADP_SDK_ERR_TRUSTED == returnCode ||
                    CalvoRiaAPI.ADP_SDK_ERR_CANNOT_LOAD_LIB == returnCode ||
                   CalvoRiaAPI.ADP_SDK_ERR_NOT_SUPPORTED == returnCode;
        }
        private bool IsDisabled()
        {
            return IsDisabled(m_iInitReturnCode);
        }
        /// <summary>
        /// These delegates match the cdecl exports bound by name in LoadLibraryWithPath and UnLoad.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int CallFinalizeMessage();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void CallFreeMessage(IntPtr msgResult);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int CallInitializeMessage();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CallProcessMessage(IntPtr msg, IntPtr msgData);

        // Define a delegate.
        public delegate int Callback(CallbackType type, JsonValue data);
        public enum CallbackType
        {
            BeforeProcessMessage,
            AfterProcessMessage
        }
        /// <summary>
        /// The lock is static, so callback updates and reads on every sender instance share one
        /// lock.
        /// </summary>
        private static object mLock = new Object();
        private string mLibraryName;
        private string mFuntionSuffixName;
        private string mLibraryFolderPath;
        /// <summary>
        /// Native module handle, or IntPtr.Zero while nothing is loaded.
        /// </summary>
        private IntPtr m_hModule;
        /// <summary>
        /// A non-null value here is what IsLoaded tests.
        /// </summary>
        private CallProcessMessage mCallProcessMessage;
        private CallFreeMessage mCallFreeMessage;
        private Callback mCallback;
        /// <summary>
        /// Last result of the library's Initialize export. UnLoad does not reset it.
        /// </summary>
        private int m_iInitReturnCode;
    }
}

namespace Autodesk.CalvoRia
{
    internal class LibraryMessageSenderADPSDKWrapper: LibraryMessageSender {
        public LibraryMessageSenderADPSDKWrapper(string libName = null, string functionSuffixName = null) : base(libName, functionSuffixName) { }
        /// <summary>
        /// Only a non-empty object, not a list, gets "_sdk_api_version", formatted as
        /// major.minor.patch.build. The caller's JsonValue is modified in place before it is
        /// forwarded.
        /// </summary>
        public override int ProcessMessage(string inMessage, JsonValue inMessageData, out JsonValue outResult)
        {
            if (inMessageData.Count > 0 && !inMessageData.IsList())
            {
                inMessageData["_sdk_api_version"] = $"{CalvoRiaAPI.ADPSDK_MAJOR_VERSION}.{CalvoRiaAPI.ADPSDK_MINOR_VERSION}.{CalvoRiaAPI.ADPSDK_PATCH_VERSION}.{CalvoRiaAPI.ADPSDK_BUILD_VERSION}";
            }
            return base.ProcessMessage(inMessage, inMessageData, out outResult);
        }
    }//end class LibraryMessageSenderADPSDKWrapper

    /// <summary>
    /// Holds one lazily created sender for each of the core, UI and insight libraries, so all
    /// callers share a loaded module and its callbacks.
    /// </summary>
    internal sealed class LibraryMessageSenderInstance
    {
        /// <summary>
        /// The field is volatile so the unlocked first check in Instance sees a fully constructed
        /// object.
        /// </summary>
        private static volatile LibraryMessageSenderInstance instance;
        private static object syncRoot = new Object();
        LibraryMessageSender coreSender = null;
        LibraryMessageSender uiSender = null;
        LibraryMessageSender insightSender = null;
        private LibraryMessageSenderInstance() { }

        private static LibraryMessageSenderInstance Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new LibraryMessageSenderInstance();
                    }
                }
                return instance;
            }
        }
        /// <summary>
        /// The sender is read once without the lock and again inside it, so two threads racing on
        /// first use still end up with the same sender. The core and UI choices differ only in
        /// library file name and export suffix.
        /// </summary>
        private LibraryMessageSender GetMessageSender(bool bCore = true)
        {
            LibraryMessageSender requestMessageSender = bCore ? coreSender : uiSender;
            if (null == requestMessageSender)
            {
                lock (syncRoot)
                {
                    requestMessageSender = bCore ? coreSender : uiSender;
                    if (null == requestMessageSender)
                        requestMessageSender = new LibraryMessageSenderADPSDKWrapper(bCore? "AdpSDKCore.dll": "AdpSDKUI.dll", bCore ? "_AdpSDKCore" : "_AdpSDKUI");
                    if (bCore)
                        coreSender = requestMessageSender;
                    else
                        uiSender = requestMessageSender;
                }
            }

            return requestMessageSender;
        }
        /// <summary>
        /// Uses the same double-checked pattern and the same syncRoot as GetMessageSender.
        /// </summary>
        private LibraryMessageSender GetInsightMessageSender()
        {
            if (null == insightSender)
            {
                lock (syncRoot)
                {
                    if (null == insightSender)
                    {
                        insightSender = new LibraryMessageSenderADPSDKWrapper("InsightCore.dll", "_InsightCore");
                    }
                }
            }

            return insightSender;
        }
        /// <summary>
        /// Core library sender, created on first access.
        /// </summary>
        public static LibraryMessageSender GetLibraryMessageSender
        {
            get
            {
                return Instance.GetMessageSender();
            }
        }
        public static LibraryMessageSender GetUILibraryMessageSender
        {
            get
            {
                return Instance.GetMessageSender(false);
            }
        }
        public static LibraryMessageSender GetInsightLibraryMessageSender
        {
            get
            {
                return Instance.GetInsightMessageSender();
            }
        }
    }
}
