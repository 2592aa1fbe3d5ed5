using System;
using System.Runtime.InteropServices;

namespace Autodesk
{
    /// <summary>
    /// NativeMethods for setting up DLL handles and pointers.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Uses Windows SystemLoadLibrary function.
        /// </summary>
        /// <param name="dllToLoad"> the library to load.</param>
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// Use the Windows GetProcAddress to get function pointer.
        /// </summary>
        /// <param name="hModule">the module handle pointer.</param>
        /// <param name="procedureName">the procedure to get.</param>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        /// <summary>
        /// Use the windows API to free the library when done.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
