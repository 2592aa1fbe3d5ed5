using System;
using System.Runtime.InteropServices;

namespace Autodesk.DataExchange.UI.WebUI
{
    /// <summary>
    /// Raw user32 declarations. Those marked SetLastError keep the error code for
    /// Marshal.GetLastWin32Error, read right after a failed call.
    /// </summary>
    class WinApi
    {

        /// <summary>
        /// Items appended to the system menu report clicks as this message with the item id in
        /// wParam, so those ids must not clash with system command values.
        /// </summary>
        internal const Int32 WM_SYSCOMMAND = 0x112;
        internal const Int32 MF_STRING = 0x0;
        internal const Int32 MF_SEPARATOR = 0x800;

        /// <summary>
        /// With bRevert false this returns an editable copy of the window menu. With true it
        /// restores the default menu.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool AppendMenu(IntPtr hMenu, Int32 uFlags, Int32 uIDNewItem, string lpNewItem);

        /// <summary>
        /// Passed straight through as uCmd, so values must equal the Windows GW_ constants.
        /// </summary>
        internal enum GetWindowType : uint
        {
            /// <summary>
            /// The retrieved handle identifies the window of the same type that is highest in the Z order.
            /// <para/>
            /// If the specified window is a topmost window, the handle identifies a topmost window.
            /// If the specified window is a top-level window, the handle identifies a top-level window.
            /// If the specified window is a child window, the handle identifies a sibling window.
            /// </summary>
            GW_HWNDFIRST = 0,
            /// <summary>
            /// The retrieved handle identifies the window of the same type that is lowest in the Z order.
            /// <para/>
            /// If the specified window is a topmost window, the handle identifies a topmost window.
            /// If the specified window is a top-level window, the handle identifies a top-level window.
            /// If the specified window is a child window, the handle identifies a sibling window.
            /// </summary>
            GW_HWNDLAST = 1,
            /// <summary>
            /// The retrieved handle identifies the window below the specified window in the Z order.
            /// <para/>
            /// If the specified window is a topmost window, the handle identifies a topmost window.
            /// If the specified window is a top-level window, the handle identifies a top-level window.
            /// If the specified window is a child window, the handle identifies a sibling window.
            /// </summary>
            GW_HWNDNEXT = 2,
            /// <summary>
            /// The retrieved handle identifies the window above the specified window in the Z order.
            /// <para/>
            /// If the specified window is a topmost window, the handle identifies a topmost window.
            /// If the specified window is a top-level window, the handle identifies a top-level window.
            /// If the specified window is a child window, the handle identifies a sibling window.
            /// </summary>
            GW_HWNDPREV = 3,
            /// <summary>
            /// The retrieved handle identifies the specified window's owner window, if any.
            /// </summary>
            GW_OWNER = 4,
            /// <summary>
            /// The retrieved handle identifies the specified window's first child window, if it has any.
            /// </summary>
            GW_CHILD = 5,
            /// <summary>
            /// The retrieved handle identifies the enabled popup window owned by the specified window, if any.
            /// If no enabled popup window exists, the retrieved handle identifies the specified window.
            /// Otherwise, it identifies any disabled popup windows owned by the specified window.
            /// </summary>
            GW_ENABLEDPOPUP = 6
        }


        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr GetWindow(IntPtr hWnd, GetWindowType uCmd);

        /// <summary>
        /// Returns the number of characters copied, or zero on failure. nMaxCount must not exceed
        /// the builder's capacity.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Affects only windows attached to the calling thread's message queue. Returns the
        /// previous focus window, or zero.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr SetFocus(IntPtr hWnd);
    }
}
