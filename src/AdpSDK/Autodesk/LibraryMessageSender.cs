/*
 * Loads a native library on first use, binds its exports by base name plus an optional suffix, and
 * sends each message to the ProcessMessage export as UTF-8 text, then parses the JSON reply. Load
 * first tries the folder set in LibraryPath when it is rooted and exists, then this assembly's
 * folder, then the entry executable's folder. In each folder LoadLibraryWithPath prefers the
 * shared copy under Common Files when it is newer and signed. ProcessMessage runs the registered
 * callbacks before and after each call, and the callback lock is static, so every instance shares
 * it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace Autodesk {
    class LibraryMessageSender {
        public enum CallbackType {
            BeforeProcessMessage,
            AfterProcessMessage
        };

        /// <summary>
        /// ProcessMessage ignores the value a callback returns.
        /// </summary>
        public delegate int Callback(CallbackType type, CalvoRia.JsonValue data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int CallFinalizeMessage();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void CallFreeMessage(IntPtr msgResult);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int CallInitializeMessage();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate IntPtr CallProcessMessage(IntPtr msg, IntPtr msgData);

        /// <summary>
        /// Codes returned by Load and ProcessMessage. IsDisabled treats kRetryVersion,
        /// kInvalidFilePath and kDuplicateObject as disabling.
        /// </summary>
        private const int kSuccess = 0;
        private const int kInvalidFilePath = 1;
        private const int kInvalidHandle = 2;
        private const int kDuplicateObject = 8;
        private const int kRetryVersion = 12;

        private string mLibraryName = null;
        /// <summary>
        /// Appended to each export name looked up through GetFuntionName.
        /// </summary>
        private string mFuntionSuffixName = null;
        /// <summary>
        /// Parent folder of the module currently loaded, and null while unloaded.
        /// LoadLibraryWithPath compares it with the requested folder to decide whether to reload.
        /// </summary>
        private string mLibraryFolderPath;
        /// <summary>
        /// Static, so one lock guards the callbacks of every sender.
        /// </summary>
        private static object mLock = new object();
        /// <summary>
        /// Non-null only while a module is bound, and IsLoaded tests only this field.
        /// </summary>
        private CallProcessMessage mCallProcessMessage = null;
        private CallFreeMessage mCallFreeMessage = null;
        private Callback mCallback = null;

        /// <summary>
        /// Handle from LoadLibrary, which UnLoad releases with FreeLibrary.
        /// </summary>
        IntPtr m_hModule = IntPtr.Zero;

        /// <summary>
        /// A null callback clears all registered callbacks. Otherwise the callback is added when
        /// bAdd is true or removed when it is false, and removing while nothing is registered does
        /// nothing. The result is the number of delegates left: add A and B gives 2, removing A
        /// gives 1, and passing null gives 0.
        /// </summary>
        public int UpdateCallback(Callback callback, bool bAdd = true) {
            int nCallback = 0;

            lock (mLock) {
                if (callback == null) {
                    if (mCallback != null) {
                        mCallback = null;
                    }
                }
                else {
                    if (mCallback == null) {
                        if (bAdd) {
                            mCallback = callback;
                        }
                    }
                    else {
                        if (bAdd) {
                            mCallback += callback;
                        }
                        else {
                            mCallback -= callback;
                        }
                    }
                }

                if (mCallback != null) {
                    nCallback = mCallback.GetInvocationList().Length;
                }
            }

            return nCallback;
        }

        /// <summary>
        /// Copies the delegate under the lock and invokes it outside, so the lock isn't held while
        /// callbacks run. When several delegates are registered, the last one's return value comes
        /// back. With none registered the result is kInvalidHandle.
        /// </summary>
        private int CallCallback(CallbackType type, CalvoRia.JsonValue data) {
            Callback callback = null;
            lock (mLock) {
                callback = mCallback;
            }

            if (callback != null) {
                return callback(type, data);
            }

            return kInvalidHandle;
        }

        /// <summary>
        /// Loads nothing here, because the first ProcessMessage call triggers Load.
        /// </summary>
        public LibraryMessageSender(string libName = null, string functionSuffixName = null) {
            mLibraryName = libName;
            mFuntionSuffixName = functionSuffixName;
            mCallProcessMessage = null;
        }

        /// <summary>
        /// Running UnLoad here means the Finalize export and FreeLibrary still run when the caller
        /// never unloads explicitly.
        /// </summary>
        ~LibraryMessageSender() {
            UnLoad();
        }

        string GetModuleName() {
            return mLibraryName;
        }

        // Set the local directory of the Library that you want to prioritize.
        // if inLibraryPath is a file path, just take the parent path,
        // other wise take it as folder path
        public static int SetLibraryPath(string inLibraryPath) {
            // The value is static and shared by every sender, and Load reads it only while nothing
            // is loaded, so it affects only loads that happen after this call.
            LibraryPath.sLibraryPath = inLibraryPath;
            if (File.Exists(LibraryPath.sLibraryPath)) {
                LibraryPath.sLibraryPath = CommonUtil.GetParentDirectory(inLibraryPath);
            }
            return kSuccess;
        }

        /// <summary>
        /// Builds the path of the fixed bin folder under Common Program Files, with libName
        /// appended as the file name when it is given.
        /// </summary>
        static string GetSDKCommonLibPath(string libName = null) {
            string modulePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
            modulePath = System.IO.Path.Combine(modulePath, "Autodesk", "CalvoRia", "bin");
            if (!string.IsNullOrEmpty(libName)) {
                modulePath = System.IO.Path.Combine(modulePath, libName);
            }
            return modulePath;
        }

        /// <summary>
        /// Overriding this changes where LoadLibraryWithPath looks for the shared copy.
        /// </summary>
        public virtual string GetCommonLibPath(string libName = null) {
            return GetSDKCommonLibPath(libName);
        }

        public bool IsLoaded() {
            return (mCallProcessMessage != null);
        }

        /// <summary>
        /// Example: with suffix "_AdpSDKCore", "Initialize" becomes "Initialize_AdpSDKCore". With
        /// no suffix the name is returned unchanged.
        /// </summary>
        private string GetFuntionName(string inFuntionName) {
            string retS = inFuntionName;

            if (!string.IsNullOrEmpty(mFuntionSuffixName)) {
                retS += mFuntionSuffixName;
            }

            return retS;
        }

        /// <summary>
        /// The delegates are cleared first so IsLoaded turns false. The library's Finalize export
        /// is called before FreeLibrary because its pointer is invalid once the module is freed.
        /// Clearing the folder path makes the next LoadLibraryWithPath reload.
        /// </summary>
        public void UnLoad() {
            if (IsLoaded()) {
                mCallProcessMessage = null;
                mCallFreeMessage = null;
                if (m_hModule != IntPtr.Zero) {
                    CallFinalizeMessage callFinalizeMessage = (CallFinalizeMessage)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("Finalize")), typeof(CallFinalizeMessage));
                    if (callFinalizeMessage == null) {
                    }
                    else {
                        callFinalizeMessage();
                    }
                    NativeMethods.FreeLibrary(m_hModule);
                }
                m_hModule = IntPtr.Zero;
                mLibraryFolderPath = null;
            }
        }

        private bool LoadLibraryWithPath(string libFolderPath) {
            // Reloading is skipped when a module is already loaded from the same folder. Otherwise
            // whatever is loaded is unloaded first.
            if (string.IsNullOrEmpty(mLibraryFolderPath) || mLibraryFolderPath.Equals(libFolderPath) == false) {
                UnLoad();

                List<string> validModulePathNames = new List<string>();

                string gOOTModulePath = GetCommonLibPath(GetModuleName());
                string localModulePath = System.IO.Path.Combine(libFolderPath, GetModuleName());

                // The shared copy is a candidate only when its version is strictly higher than the
                // local one and its signature and chain checks pass. A missing shared file reads
                // as version 0 and is never chosen. Example: shared 2.1 against local 2.0 puts
                // shared first and local second, while equal versions leave only local.
                if (CommonUtil.GetFileVersion(gOOTModulePath) > CommonUtil.GetFileVersion(localModulePath)) {
                    if (CommonUtil.VerifyCertificate(gOOTModulePath)) {
                        validModulePathNames.Add(gOOTModulePath);
                    }
                }

                if (File.Exists(localModulePath)) {
                    validModulePathNames.Add(localModulePath);
                }

                // Candidates are tried in order, unloading any earlier attempt, and the search
                // stops at the first module that binds ProcessMessage.
                foreach (string curModulePath in validModulePathNames) {
                    UnLoad();

                    m_hModule = NativeMethods.LoadLibrary(curModulePath);

                    if (m_hModule != IntPtr.Zero) {
                        mCallProcessMessage = (CallProcessMessage)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("ProcessMessage")), typeof(CallProcessMessage));

                        mCallFreeMessage = (CallFreeMessage)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(m_hModule, GetFuntionName("FreeMessage")), typeof(CallFreeMessage));

                        if (IsLoaded()) {
                            // Records the folder the module actually came from, which may be the
                            // shared folder rather than libFolderPath.
                            mLibraryFolderPath = CommonUtil.GetParentDirectory(curModulePath);
                            CallInitializeMessage initializeCb =
                                (CallInitializeMessage)Marshal.GetDelegateForFunctionPointer(
                                    NativeMethods.GetProcAddress(m_hModule, GetFuntionName("Initialize")),
                                    typeof(CallInitializeMessage));
                            // The result of Initialize is stored in m_iInitReturnCode, which Load
                            // checks through IsDisabled.
                            m_iInitReturnCode = (int)initializeCb?.Invoke();

                            // A retry-version result unloads the module, and the break then ends
                            // the search without trying the remaining candidates. Because this
                            // code is disabling, later Load calls return it without loading again.
                            if (kRetryVersion == m_iInitReturnCode) {
                                UnLoad();
                            }
                            break;
                        }
                    }
                }
            }

            return IsLoaded();
        }

        /// <summary>
        /// Last result from a module's Initialize export, and 0 until one has run.
        /// </summary>
        int m_iInitReturnCode = 0;

        /// <summary>
        /// Returns kSuccess at once when a module is already loaded, and returns the stored
        /// Initialize code when that code is disabling.
        /// </summary>
        private int Load() {
            int retCode = kSuccess;
            if (IsLoaded()) {
                return retCode;
            }

            if (IsDisabled()) {
                return m_iInitReturnCode;
            }

            string tempLibPath = LibraryPath.sLibraryPath;
            // The default "" is not rooted, so each default folder is used as it is. A value of
            // "libs" is tried as <dll folder>\libs and then <exe folder>\libs. A rooted folder
            // that exists is tried first, and if that fails the default folders are tried on their
            // own.
            bool realativePath = !Path.IsPathRooted(tempLibPath);
            if (realativePath == false && Directory.Exists(tempLibPath)) {
                LoadLibraryWithPath(tempLibPath);
            }

            string[] defualtFolderPathList = new string[] { CommonUtil.GetParentDirectory(CommonUtil.GetCurrentDllPath()),  CommonUtil.GetParentDirectory(CommonUtil.GetCurrentExePath()) };

            foreach (string curFolderPath in defualtFolderPathList) {
                if (IsLoaded()) {
                    break;
                }

                tempLibPath = curFolderPath;
                if (realativePath) {
                    tempLibPath = Path.Combine(tempLibPath, LibraryPath.sLibraryPath);
                }
                LoadLibraryWithPath(tempLibPath);
            }

            // Only whether a module is bound decides this result, so Initialize codes other than
            // kRetryVersion don't change it.
            if (IsLoaded()) {
                retCode = kSuccess;
            }
            else {
                retCode = kInvalidFilePath;
            }

            return retCode;
        }

        #region Call library method

        /// <summary>
        /// Both strings are copied to null-terminated UTF-8 blocks that are freed right after the
        /// call, so the native side must copy anything it keeps. The reply is copied into a managed
        /// string before it is handed back through FreeMessage. When nothing is loaded or the reply
        /// pointer is null, the result is null.
        /// </summary>
        string FnCallProcessMessage(string inMessage, string inMessageData) {
            string retResult = null;

            if (mCallProcessMessage != null) {
                IntPtr paramMessage = CommonUtil.NativeUtf8FromString(inMessage);
                IntPtr paramMessageData = CommonUtil.NativeUtf8FromString(inMessageData);


                IntPtr msgResult = mCallProcessMessage(paramMessage, paramMessageData);
                Marshal.FreeHGlobal(paramMessage);
                Marshal.FreeHGlobal(paramMessageData);

                if (msgResult != IntPtr.Zero) {
                    retResult = CommonUtil.StringFromNativeUtf8(msgResult);
                    mCallFreeMessage(msgResult);
                }
            }

            return retResult;
        }

        /// <summary>
        /// When Load fails, its code is returned and outResult stays null. The Before callback gets
        /// the input payload, and the After callback gets the parsed reply, but only when the reply
        /// has "_returnCode". An empty reply gives kInvalidFilePath, and a reply without that key
        /// gives kInvalidHandle with outResult still set.
        /// </summary>
        public virtual int ProcessMessage(string inMessage, CalvoRia.JsonValue inMessageData, out CalvoRia.JsonValue outResult) {
            int retCode = Load();

            outResult = null;
            if (retCode == kSuccess) {
                CallCallback(CallbackType.BeforeProcessMessage, inMessageData);

                string msgRetResult = FnCallProcessMessage(inMessage, inMessageData.GetJsonString());
                if (string.IsNullOrEmpty(msgRetResult)) {
                    retCode = kInvalidFilePath;
                }
                else {
                    outResult = CalvoRia.JsonValue.FromJsonString(msgRetResult);

                    if (outResult.ContainsKey("_returnCode")) {
                        // The library's own code passes through unchanged as this method's result.
                        retCode = (int)outResult["_returnCode"];
                        CallCallback(CallbackType.AfterProcessMessage, outResult);
                    }
                    else {
                        retCode = kInvalidHandle;
                    }
                }
            }

            return retCode;
        }

        /// <summary>
        /// Arguments are read as alternating keys and values, so ("name","a","id","7") becomes
        /// {"name":"a","id":"7"}. A trailing key with no value is dropped, and every value is added
        /// as a string.
        /// </summary>
        public int ProcessMessageWithArguments(string inMessage, out CalvoRia.JsonValue outResult, params String[] args) {
            CalvoRia.JsonValue inMessageData = new CalvoRia.JsonValue();

            string curKey = null;

            foreach (string curTemp in args) {
                if (curKey == null) {
                    curKey = curTemp;
                }
                else {
                    inMessageData.Add(curKey, curTemp);
                    curKey = null;
                }
            }

            return this.ProcessMessage(inMessage, inMessageData, out outResult);
        }

        /// <summary>
        /// Static, so callers can test any code that ProcessMessage returns.
        /// </summary>
        public static bool IsDisabled(int returnCode) {
            return (returnCode == kRetryVersion || returnCode == kInvalidFilePath ||
            returnCode == kDuplicateObject);
        }

        /// <summary>
        /// Once a disabling code is stored it stays for the life of the instance, because Load
        /// returns before it can run Initialize again.
        /// </summary>
        private bool IsDisabled() {
            return LibraryMessageSender.IsDisabled(m_iInitReturnCode);
        }
        #endregion

    }
}
