/*
 * Lazily creates one shared TestingCallbackManager that maps a product key string to a testing
 * callback and its user data, with one static lock guarding both creation and the map.
 * SetTestingCallback adds or removes entries, and it hooks or unhooks ProcessMessage_Callback on
 * the library message sender when the entry count changes and ends at one or zero. Before a
 * message is processed, the handler builds the product key from four fields and flags the message
 * with "_testingCallback" if a callback matches. After processing, it reads the "_callbackData"
 * array and passes each element to the matched callback. An entry keyed by the empty string serves
 * as a fallback for any product key.
 */
using System.Security.Cryptography;
using System.Collections.Generic;

namespace Autodesk.CalvoRia
{
    /// <summary>
    /// Class that manages the registration of Testing Callback with native ADP SDK library.  Note that this is internal, not meant for external user to use directly
    /// </summary>
    internal sealed class TestingCallbackManager
    {
        /// <summary>
        /// Stays null until the first SetTestingCallback call with a non-null callback; it is
        /// volatile so the unlocked first check in Instance sees a fully published object.
        /// </summary>
        private static volatile TestingCallbackManager instance;
        private static TestingCallbackManager Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the object exists,
                // and the inner test stops two racing threads from each creating one.
                if (instance == null)
                {
                    lock (mLock)
                    {
                        if (instance == null)
                        {
                            instance = new TestingCallbackManager();
                        }
                    }
                }
                return instance;
            }
        }

        public static int SetTestingCallback(string upi1_product_id, CalvoRiaAPI.TestingCallback callback = null, object? userData = null)
        {
            // A removal request (null callback) before any manager exists has nothing to remove,
            // so it fails here without creating the singleton.
            if (instance == null && callback == null)
            {
                return (int)CalvoRiaAPI.ErrorTypes.ERROR_INVALID_ARGUMENT;
            }

            return Instance.SetTestingCallbackInt(upi1_product_id, callback, userData);
        }

        private class CallbackData
        {
            public CallbackData(CalvoRiaAPI.TestingCallback callback = null, object? userData = null)
            {
                this.callback = callback;
                this.userData = userData;
            }
            public CalvoRiaAPI.TestingCallback? callback { get; set; }
            public object? userData { get; set; }
        }

        /// <summary>
        /// Keys are '&amp;'-joined product identifiers built by GetUPI1ProductId; the empty-string
        /// key acts as the catch-all entry.
        /// </summary>
        SortedDictionary<string, CallbackData> mMapCallbackData = new SortedDictionary<string, CallbackData>();

        public TestingCallbackManager()
        {
        }

        /// <summary>
        /// Static because it is the delegate handed to the message sender; if the manager is gone
        /// it unregisters itself (false) and reports an invalid argument.
        /// </summary>
        private static int ProcessMessage_Callback(LibraryMessageSender.CallbackType type, JsonValue data)
        {
            if (data == null)
            {
                return (int)CalvoRiaAPI.ErrorTypes.ERROR_INVALID_ARGUMENT;
            }
            if (instance == null)
            {
                LibraryMessageSenderInstance.GetLibraryMessageSender.UpdateCallback(ProcessMessage_Callback, false);
                return (int)CalvoRiaAPI.ErrorTypes.ERROR_INVALID_ARGUMENT;
            }

            return Instance.ProcessMessage_CallbackInt(type, data);
        }

        /// <summary>
        /// Joins the four fields in fixed order with '&amp;', e.g. values "L", "R", "M", "B" give
        /// "L&amp;R&amp;M&amp;B"; if any key is absent the result is "", which then matches only
        /// the catch-all entry.
        /// </summary>
        private static string GetUPI1ProductId(JsonValue json)
        {
            string upi1 = "";

            string[] arrKey = { "product_line_name", "product_release_id", "product_master_id", "product_build_id" };
            foreach (string key in arrKey)
            {
                if (!json.ContainsKey(key))
                {
                    return "";
                }
                if (upi1.Length > 0)
                {
                    upi1 += "&";
                }
                upi1 += json[key]?.ToString();
            }
            return upi1;
        }

        /// <summary>
        /// Exact key first, then the "" fallback, so a catch-all registration makes every message
        /// eligible.
        /// </summary>
        private bool HasCallback(string up1_product_id)
        {
            bool bRet = false;
            lock (mLock)
            {
                bRet = mMapCallbackData.ContainsKey(up1_product_id);
                if (!bRet)
                {
                    bRet = mMapCallbackData.ContainsKey("");
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same lookup order as HasCallback; returns null when neither the exact key nor "" is
        /// registered.
        /// </summary>
        private CallbackData GetCallback(string upi1_product_id)
        {
            CallbackData? callback = null;
            lock (mLock)
            {
                if (mMapCallbackData.ContainsKey(upi1_product_id))
                {
                    callback = mMapCallbackData[upi1_product_id];
                }
                else if (mMapCallbackData.ContainsKey(""))
                {
                    callback = mMapCallbackData[""];
                }
            }
            return callback;
        }

        private int ProcessMessage_CallbackInt(LibraryMessageSender.CallbackType type, JsonValue data)
        {
            int iRetValue = (int)CalvoRiaAPI.ErrorTypes.ERROR_INVALID_ARGUMENT;
            // Only a matched message is flagged and gets ERROR_NONE; unmatched messages and any
            // other callback type return ERROR_INVALID_ARGUMENT.
            if (type == LibraryMessageSender.CallbackType.BeforeProcessMessage)
            {
                if (HasCallback(GetUPI1ProductId(data)))
                {
                    data["_testingCallback"] = true;
                    iRetValue = (int)CalvoRiaAPI.ErrorTypes.ERROR_NONE;
                }
            }
            else if (type == LibraryMessageSender.CallbackType.AfterProcessMessage)
            {
                iRetValue = InvoveCallback(data);
            }
            return iRetValue;
        }

        private int InvoveCallback(JsonValue data)
        {
            int iRetValue = (int)CalvoRiaAPI.ErrorTypes.ERROR_INVALID_ARGUMENT;
            // Missing or empty "_callbackData" leaves ERROR_INVALID_ARGUMENT; a present array with
            // no matching callback gives ERROR_NOT_FOUND.
            JsonValue[]? jsonArray = data.GetObjectForKey<JsonValue[]>("_callbackData");
            if (jsonArray != null && jsonArray.Length > 0)
            {
                // The callback is chosen once from the first element's product fields and applied
                // to every element; the method returns the last call's result.
                CallbackData cb = GetCallback(GetUPI1ProductId(jsonArray[0]));
                if (cb != null && cb.callback != null)
                {
                    foreach (JsonValue json in jsonArray)
                    {
                        iRetValue = cb.callback(json.GetObjectForKey<JsonValue>("data"), cb.userData, json.GetObjectForKey<JsonValue>("extra"));
                    }
                }
                else
                {
                    iRetValue = (int)CalvoRiaAPI.ErrorTypes.ERROR_NOT_FOUND;
                }
            }
            return iRetValue;
        }

        private int SetTestingCallbackInt(string upi1_product_id, CalvoRiaAPI.TestingCallback callback = null, object? userData = null)
        {
            lock (mLock)
            {
                int iOriginalSize = mMapCallbackData.Count;
                if (callback == null)
                {
                    if (!mMapCallbackData.Remove(upi1_product_id))
                    {
                        return (int)CalvoRiaAPI.ErrorTypes.ERROR_INVALID_ARGUMENT;
                    }
                }
                else
                {
                    mMapCallbackData[upi1_product_id] = new CallbackData(callback, userData);
                }
                int iNewSize = mMapCallbackData.Count;
                // Count changes only on adding a new key or removing one, and replacing a key's
                // callback leaves it unchanged. The sender is updated when the count ends at 0
                // (false) or 1 (true). For example, 0→1 hooks, 1→0 unhooks, and 2→1 calls
                // UpdateCallback(true) again.
                if (iOriginalSize != iNewSize && iNewSize <= 1)
                {
                    LibraryMessageSenderInstance.GetLibraryMessageSender.UpdateCallback(ProcessMessage_Callback, iNewSize > 0);
                }
            }
            return (int)CalvoRiaAPI.ErrorTypes.ERROR_NONE;
        }

        /// <summary>
        /// Shared by Instance creation and every map access, so registration and lookup never
        /// interleave.
        /// </summary>
        private static object mLock = new object();
    }

}
