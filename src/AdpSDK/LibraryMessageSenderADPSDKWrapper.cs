/*
 * Adds the SDK version to outgoing messages and supplies the process-wide senders. The wrapper
 * writes the version into each non-empty object payload before passing it to the base
 * ProcessMessage. LibraryMessageSenderInstance lazily creates one singleton, and inside it one
 * sender each for the core, UI and insight libraries. Each sender is created under double-checked
 * locking on the same syncRoot and has its own DLL name and export suffix.
 */
using System;

namespace Autodesk.CalvoRia
{
    class LibraryMessageSenderADPSDKWrapper : LibraryMessageSender
    {
        public LibraryMessageSenderADPSDKWrapper(string libName = null, string functionSuffixName = null) : base(libName, functionSuffixName){
        }

        public override int ProcessMessage(string inMessage, JsonValue inMessageData, out JsonValue outResult)
        {
            // '_sdk_api_version' is for let ACC know the api version
            if (inMessageData.Count > 0 && (inMessageData.IsList() == false))
            {
                // The version is formatted as major.minor.patch.build, for example 1.2.3.4. Empty
                // payloads and lists are passed on unchanged.
                inMessageData["_sdk_api_version"] = string.Format("{0}.{1}.{2}.{3}", CalvoRiaAPI.ADPSDK_MAJOR_VERSION, CalvoRiaAPI.ADPSDK_MINOR_VERSION, CalvoRiaAPI.ADPSDK_PATCH_VERSION, CalvoRiaAPI.ADPSDK_BUILD_VERSION);
            }

            return base.ProcessMessage(inMessage, inMessageData, out outResult);
        }
    }

    internal sealed class LibraryMessageSenderInstance
    {
        /// <summary>
        /// Volatile, so the unlocked first check in Instance reads the field fresh rather than a
        /// cached value.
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
                // The first check skips the lock once the instance exists, and the second check
                // inside the lock stops two threads from each creating one.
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
        /// bCore selects the core or the UI sender, so false gives "AdpSDKUI.dll" with exports
        /// suffixed "_AdpSDKUI". The field is read again inside the lock so racing threads share
        /// one wrapper, and writing it back is harmless when it was already set.
        /// </summary>
        private LibraryMessageSender GetMessageSender(bool bCore = true)
        {
            LibraryMessageSender retSender = bCore ? coreSender : uiSender;
            if (retSender == null)
            {
                lock (syncRoot)
                {
                    retSender = bCore ? coreSender : uiSender;
                    if (retSender == null)
                    {
                        retSender = new LibraryMessageSenderADPSDKWrapper(bCore? "AdpSDKCore.dll" : "AdpSDKUI.dll", bCore ? "_AdpSDKCore" : "_AdpSDKUI");
                    }

                    if (bCore)
                    {
                        coreSender = retSender;
                    }
                    else
                    {
                        uiSender = retSender;
                    }
                }
            }

            return retSender;
        }

        /// <summary>
        /// Same double-checked pattern as GetMessageSender, for the insight library.
        /// </summary>
        private LibraryMessageSender GetInsightMessageSender()
        {
            if (insightSender == null)
            {
                lock (syncRoot)
                {
                    if (insightSender == null)
                    {
                        insightSender = new LibraryMessageSenderADPSDKWrapper("InsightCore.dll", "_InsightCore");
                    }
                }
            }

            return insightSender;
        }

        public static LibraryMessageSender GetLibraryMessageSender
        {
            get
            {
                // Returns the core-library sender, the default of GetMessageSender.
                return Instance.GetMessageSender();
            }
        }

        /// <summary>
        /// Gtret UI library message sender
        /// </summary>
        public static LibraryMessageSender GetUILibraryMessageSender
        {
            get
            {
                return Instance.GetMessageSender(false);
            }
        }

        /// <summary>
        /// Gtret Insight library message sender
        /// </summary>
        public static LibraryMessageSender GetInsightLibraryMessageSender
        {
            get
            {
                return Instance.GetInsightMessageSender();
            }
        }
    }
}
