namespace Autodesk.CalvoRia
{
    public partial class CalvoRiaAPI
    {
        /// <summary>
        /// Return codes of the testing callback registration and delivery (see TestingCallbackManager).
        /// </summary>
        public enum ErrorTypes
        {
            /// <summary>
            /// Each value reuses the matching native ADP_SDK_ERR code, so callers compare against
            /// the same numbers the native library uses.
            /// </summary>
            ERROR_NONE = ADP_SDK_ERR_SUCCESS,
            ERROR_INVALID_ARGUMENT = ADP_SDK_ERR_INVALID_ARGUMENTS,
            // no callback registered to deliver the data to
            ERROR_NOT_FOUND = ADP_SDK_ERR_NO_COLLECTION,
        }
    }
}
