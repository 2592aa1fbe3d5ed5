using System.Collections.Generic;

namespace Autodesk.CalvoRia
{
	// Testing callback manager - keeps a track of all current testing callbacks
	internal sealed class TestingCallbackManager
	{
		// Status returned when nothing was handled
		private const int StatusNotHandled = 3;

		// Status returned when there is no callback to deliver the response to
		private const int StatusNoCallback = 9;

		/// <summary>
		/// volatile so the double-checked lock below never hands out a partly built instance.
		/// </summary>
		private static volatile TestingCallbackManager instance = null;

		// Instance access
		private static TestingCallbackManager Instance
		{
			get
			{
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

		public static int SetTestingCallback(
			string upi1_product_id,
			CalvoRiaAPI.TestingCallback callback = null,
			object userData = null)
		{
			// Clearing a callback before any was set must not create the singleton.
			if (instance == null && callback == null)
			{
				// instance has not been created and no callback - no op
				return StatusNotHandled;
			}

			// Call the instance version
			return Instance.SetTestingCallbackInt(upi1_product_id, callback, userData);
		}

		// Use this to receive messages from the internal SDK LibraryMessageSender instance
		private static int ProcessMessage_Callback(LibraryMessageSender.CallbackType type, JsonValue data)
		{
			if (data == null)
			{
				return StatusNotHandled;
			}

			// If we have no instance now, no custom callback, so we should turn off the callback here
			if (instance == null)
			{
				// No instance means no callbacks, so the listener unregisters itself.
				LibraryMessageSenderInstance.GetLibraryMessageSender.UpdateCallback(ProcessMessage_Callback, false);
				return StatusNotHandled;
			}

			return Instance.ProcessMessage_CallbackInt(type, data);
		}

		// Instance methods
		public TestingCallbackManager()
		{
			mMapCallbackData = new SortedDictionary<string, CallbackData>();
		}

		private class CallbackData
		{
			public CallbackData(CalvoRiaAPI.TestingCallback callback = null, object userData = null)
			{
				this.callback = callback;
				this.userData = userData;
			}

			public CalvoRiaAPI.TestingCallback callback { get; set; }
			public object userData { get; set; }
		}

			/// <summary>
			/// Joins the four product fields with "&amp;", e.g. a, b, c, d gives
			/// "a&amp;b&amp;c&amp;d". If any field is missing it returns "", which then matches
			/// only a callback registered under "".
			/// </summary>
			private static string GetUPI1ProductId(JsonValue json)
			{
				string product_id_str = "";
				string[] keys = { "product_line_name", "product_release_id", "product_master_id", "product_build_id" };
				foreach (string key in keys)
				{
					if (!json.ContainsKey(key))
					{
						return "";
					}
					if (product_id_str.Length > 0)
					{
						product_id_str += "&";
					}
					product_id_str += json[key]?.ToString();
				}
				return product_id_str;
			}

			private bool HasCallback(string up1_product_id)
		{
			bool bRetVal = false;

			lock (mLock)
			{
				bRetVal = mMapCallbackData.ContainsKey(up1_product_id);
				if (!bRetVal)
				{
					// A callback registered under "" is the fallback for any product id.
					bRetVal = mMapCallbackData.ContainsKey("");
				}
			}

			return bRetVal;
		}

		private CallbackData GetCallback(string upi1_product_id)
		{
			CallbackData callbackData = null;

			lock (mLock)
			{
				if (mMapCallbackData.ContainsKey(upi1_product_id))
				{
					callbackData = mMapCallbackData[upi1_product_id];
				}
				else if (mMapCallbackData.ContainsKey(""))
				{
					callbackData = mMapCallbackData[""];
				}
			}

			return callbackData;
		}

		private int ProcessMessage_CallbackInt(LibraryMessageSender.CallbackType type, JsonValue data)
		{
			int iRetVal = StatusNotHandled;

			if (type == LibraryMessageSender.CallbackType.BeforeProcessMessage)
			{
					// The message is flagged and OK returned only when some callback would receive
					// the response.
					if (HasCallback(GetUPI1ProductId(data)))
					{
						data["_testingCallback"] = true;
						// Only change status if we have a callback, otherwise it could result in an invalid result
						iRetVal = (int)CalvoRiaAPI.Status.eStatusOk;
					}
			}
			else if (type == LibraryMessageSender.CallbackType.AfterProcessMessage)
			{
				iRetVal = InvoveCallback(data);
			}

			return iRetVal;
		}

		private int InvoveCallback(JsonValue data)
		{
			int iRetVal = StatusNotHandled;
			// The callback is chosen from the first entry's product id and used for every entry.
			// The status returned is that of the last call.
			JsonValue[] callbackDataArr = data.GetObjectForKey<JsonValue[]>("_callbackData");
			if (callbackDataArr != null && callbackDataArr.Length > 0)
			{

				CallbackData callbackData = GetCallback(GetUPI1ProductId(callbackDataArr[0]));
				if (callbackData != null && callbackData.callback != null)
				{
					foreach (var callbackValue in callbackDataArr)
					{
						var response = callbackValue.GetObjectForKey<JsonValue>("data");
						var extra = callbackValue.GetObjectForKey<JsonValue>("extra");
						// Callback result, return error if any
						iRetVal = callbackData.callback(response, callbackData.userData, extra);
					}
				}
				// No callback to receive the response
				else
				{
					iRetVal = StatusNoCallback;
				}
			}
			return iRetVal;
		}

		private int SetTestingCallbackInt(
			string upi1_product_id,
			CalvoRiaAPI.TestingCallback callback = null,
			object userData = null)
		{
			lock (mLock)
			{
				// The message listener is toggled only when the count changes and ends at 0 or 1.
				// Replacing an existing id keeps the count, so it does not re-register.
				int iOrigCount = mMapCallbackData.Count;
				if (callback == null)
				{
					// Removing an id that was never registered reports not handled.
					if (!mMapCallbackData.Remove(upi1_product_id))
					{
						return StatusNotHandled;
					}
				}
				else
				{
					mMapCallbackData[upi1_product_id] = new CallbackData(callback, userData);
				}

				int iNewCount = mMapCallbackData.Count;

				if (iOrigCount != iNewCount && iNewCount <= 1)
				{
					LibraryMessageSenderInstance.GetLibraryMessageSender.UpdateCallback(ProcessMessage_Callback, (iNewCount > 0));
				}
			}

			return (int)CalvoRiaAPI.Status.eStatusOk;
		}

		// Thread lock
		private static object mLock = new object();

		// Private member variables
		private SortedDictionary<string, CallbackData> mMapCallbackData;
	}
}
