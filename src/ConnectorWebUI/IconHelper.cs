using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Autodesk.DataExchange.UI.WebUI
{
    /// <summary>
    /// Removes the caption icon through user32 calls. WindowInteropHelper gives a zero handle until
    /// the native window exists, so call this after SourceInitialized.
    /// </summary>
    internal static class IconHelper
    {
        private const int _gwl_EXSTYLE = -20;
        /// <summary>
        /// Adding this extended style gives the dialog frame, which hides the caption icon.
        /// </summary>
        private const int _ws_EX_DLGMODALFRAME = 0x1;
        private const int _swp_NOSIZE = 0x0001;
        private const int _swp_NOMOVE = 0x0002;
        private const int _swp_NOZORDER = 0x0004;
        /// <summary>
        /// SetWindowLong style changes reach the frame only after SetWindowPos with this flag. The
        /// other three flags make SetWindowPos ignore its zero position and size.
        /// </summary>
        private const int _swp_FRAMECHANGED = 0x0020;
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);
        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter,
                                                int x, int y, int width, int height, uint flags);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Removes the icon from a window's title bar.
        /// </summary>
        /// <param name="window">The window to remove the icon from.</param>
        public static void RemoveIcon(Window window)
        {
            // Fetch the window handle.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            // Obtain the window style.
            int extendedStyle = GetWindowLong(hwnd, _gwl_EXSTYLE);
            // Update the window style to hide the icon.
            SetWindowLong(hwnd, _gwl_EXSTYLE, extendedStyle | _ws_EX_DLGMODALFRAME);
            // Refresh the window to ensure the icon does not appear in the window's title bar
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, _swp_NOSIZE | _swp_NOMOVE | _swp_NOZORDER | _swp_FRAMECHANGED);
        }
    }
}
