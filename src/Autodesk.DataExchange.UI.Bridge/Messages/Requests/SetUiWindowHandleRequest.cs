using Autodesk.DataExchange.UI.Messages.Interfaces;
using System;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Request to pass the UI window handle so that the host can Associate a 
    /// PID of the DXUI with the passed UI window handle.
    /// </summary>
    internal class SetUiWindowHandleRequest : BaseRequest
    {
        internal static string GetMessageType() => nameof(SetUiWindowHandleRequest);
        /// <summary>
        /// Stays IntPtr.Zero unless the sender assigns a handle.
        /// </summary>
        public IntPtr UiWindowHandle { get; set; } = IntPtr.Zero;
    }
}
