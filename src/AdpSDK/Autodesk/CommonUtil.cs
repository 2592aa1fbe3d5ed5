/*
 * Turns a file's version resource into a single comparable 64-bit number, resolves the paths of
 * this assembly and of the running executable, and checks a file's signature with WinVerifyTrust
 * and then its certificate chain against a fixed publisher name. It also moves strings and byte
 * arrays between managed memory and unmanaged HGlobal blocks. Each unmanaged block returned here
 * belongs to the caller and must be released with Marshal.FreeHGlobal or FreeUnmanagedPtr. The
 * enum helpers map values to and from DescriptionAttribute text.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;

namespace Autodesk {
    internal class CommonUtil {
        /// <summary>
        /// Packs four 16-bit parts into one UInt64 so that two versions compare with a single &gt;,
        /// with major as the most significant part. Shifting left and then right by 48 keeps only
        /// the low 16 bits of minor, patch and build, and the high bits of major fall off when it
        /// is shifted by 48. Example: 1,2,3,4 gives 0x0001000200030004, and a minor of 0x12345 is
        /// cut to 0x2345.
        /// </summary>
        public static UInt64 GetVersionFromParts(UInt64 major, UInt64 minor, UInt64 patch, UInt64 build) {
            return (UInt64) (
                 (major << 48) |
                (((minor << 48) >> 48) << 32) |
                (((patch << 48) >> 48) << 16) |
                ((build << 48) >> 48));
        }

        /// <summary>
        /// Returns 0 when the file is missing or its version can't be read, so a missing file
        /// compares lower than any versioned file. FileBuildPart fills the third slot and
        /// FilePrivatePart fills the lowest.
        /// </summary>
        public static UInt64 GetFileVersion(string inFile) {
            UInt64 retVersion = 0;

            try {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(inFile);
                retVersion =
                    GetVersionFromParts(
                        (UInt64)versionInfo.FileMajorPart,
                        (UInt64)versionInfo.FileMinorPart,
                        (UInt64)versionInfo.FileBuildPart,
                        (UInt64)versionInfo.FilePrivatePart);
            }
            catch {
                // FileNotFoundException
                // NotSupportedException
            }

            return retVersion;
        }

        /// <summary>
        /// Returns null instead of throwing when the parent can't be resolved, including a root
        /// path, where GetParent gives null and reading FullName throws inside the try.
        /// </summary>
        public static string GetParentDirectory(string inPath) {
            string retPath=null;

            try {
                retPath = Directory.GetParent(inPath).FullName;
            }
            catch (Exception) {
            }

            return retPath;
        }

        /// <summary>
        /// Location is parsed by UriBuilder and unescaped, so percent-encoded characters become
        /// literal ones, and GetFullPath then normalizes the separators.
        /// </summary>
        public static string GetCurrentDllPath() {
            return System.IO.Path.GetFullPath(Uri.UnescapeDataString(new UriBuilder(typeof(CommonUtil).Assembly.Location).Path));
        }

        /// <summary>
        /// GetEntryAssembly is null when unmanaged code started the process, so the path of the
        /// process's main module is used instead.
        /// </summary>
        public static string GetCurrentExePath() {
            if (System.Reflection.Assembly.GetEntryAssembly() == null)
                return System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            else
                return System.IO.Path.GetFullPath(Uri.UnescapeDataString(new UriBuilder(System.Reflection.Assembly.GetEntryAssembly().Location).Path));
        }

        /// <summary>
        /// Returns true only when WinVerifyTrust accepts the signature, the signer's chain builds,
        /// and the fixed publisher name is among the names collected. Any exception, such as a file
        /// with no embedded signature, leaves the set empty and the result is false.
        /// </summary>
        public static bool VerifyCertificate(string inFileName) {
            HashSet<string> validCertNames = new HashSet<string>();

            try {
                if (!VerifyFileSignature(inFileName)) {
                    return false;
                }

                X509Certificate2 cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(inFileName));

                // Revocation is checked online for every element of the chain, with up to one
                // minute allowed for fetching revocation data. Certificates outside their validity
                // period are still accepted.
                X509Chain chain = new X509Chain
                {
                    ChainPolicy =
                    {
                        RevocationFlag = X509RevocationFlag.EntireChain,
                        RevocationMode = X509RevocationMode.Online,
                        UrlRetrievalTimeout = new TimeSpan(0, 1, 0),// 1 mins timeout
                        VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid,
                    },
                };

                // Names are gathered only from a chain that built. GetNameInfo with false reads
                // the subject's DnsName form and with true the issuer's, and the loop adds the
                // subject of each chain element.
                if (chain.Build(cert)) {
                    validCertNames.Add(cert.GetNameInfo(X509NameType.DnsName, false));
                    validCertNames.Add(cert.GetNameInfo(X509NameType.DnsName, true));
                    foreach (X509ChainElement chainElement in chain.ChainElements) {
                        validCertNames.Add(chainElement.Certificate.GetNameInfo(X509NameType.DnsName, false));
                    }
                }
            }
            catch (Exception) {
            }

            return validCertNames.Contains("Autodesk, Inc.");
        }

        /// <summary>
        /// Mirrors the native file-info structure, so the fields must keep this order and the
        /// sequential layout for marshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO {
            public uint cbStruct;
            [MarshalAs(UnmanagedType.LPWStr)] public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Mirrors the native trust-data structure field for field, and cbStruct must hold its
        /// marshaled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, ref WINTRUST_DATA pWVTData);

        /// <summary>
        /// Copies the file info into an HGlobal block that WINTRUST_DATA points to, and returns
        /// true only when WinVerifyTrust returns zero. The finally block uses DestroyStructure to
        /// free the path string that StructureToPtr allocated, then frees the block itself, so both
        /// are released even if the call throws.
        /// </summary>
        private static bool VerifyFileSignature(string fileName) {
            WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO {
                cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)),
                pcwszFilePath = fileName,
            };
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(fileInfo, pFile, false);
            try {
                WINTRUST_DATA data = new WINTRUST_DATA {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
                    dwUIChoice = 2,          // WTD_UI_NONE
                    fdwRevocationChecks = 0, // WTD_REVOKE_NONE
                    dwUnionChoice = 1,       // WTD_CHOICE_FILE
                    pFile = pFile,
                    dwProvFlags = 0x10,      // WTD_REVOCATION_CHECK_NONE
                };
                Guid action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"); // WINTRUST_ACTION_GENERIC_VERIFY_V2
                return WinVerifyTrust(new IntPtr(-1), ref action, ref data) == 0;
            }
            finally {
                Marshal.DestroyStructure(pFile, typeof(WINTRUST_FILE_INFO));
                Marshal.FreeHGlobal(pFile);
            }
        }

        /// <summary>
        /// The buffer is one byte longer than the encoded text, and a new array starts zeroed, so
        /// the last byte is the null terminator. Example: "é" encodes to 2 bytes and produces a
        /// 3-byte block. The caller frees the block with Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr NativeUtf8FromString(string managedString) {
            byte[] buffer = new byte[System.Text.Encoding.UTF8.GetByteCount(managedString) + 1];
            System.Text.Encoding.UTF8.GetBytes(managedString, 0, managedString.Length, buffer, 0);
            IntPtr nativeUtf8 = Marshal.AllocHGlobal(buffer.Length);
            Marshal.Copy(buffer, 0, nativeUtf8, buffer.Length);
            return nativeUtf8;
        }

        /// <summary>
        /// Counts the bytes up to the first zero and decodes only those, so the pointer must
        /// reference null-terminated data. The memory is not freed here.
        /// </summary>
        public static string StringFromNativeUtf8(IntPtr nativeUtf8) {
            int len = 0;
            while (Marshal.ReadByte(nativeUtf8, len) != 0) ++len;
            byte[] buffer = new byte[len];
            Marshal.Copy(nativeUtf8, buffer, 0, buffer.Length);
            return System.Text.Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// Null or empty input returns IntPtr.Zero without allocating. Otherwise the caller owns
        /// the block and releases it with FreeUnmanagedPtr.
        /// </summary>
        public static IntPtr UnmanagedPtrFromBytes(byte[] inputData) {
            if (inputData == null || inputData.Length <= 0) {
                return IntPtr.Zero;
            }

            IntPtr unmanagedPtr = Marshal.AllocHGlobal(inputData.Length);

            Marshal.Copy(inputData, 0, unmanagedPtr, inputData.Length);

            return unmanagedPtr;
        }

        /// <summary>
        /// Accepts IntPtr.Zero, so any result of UnmanagedPtrFromBytes can be passed here.
        /// </summary>
        public static void FreeUnmanagedPtr(IntPtr unmanagedPointer) {
            if (unmanagedPointer != IntPtr.Zero) {
                Marshal.FreeHGlobal(unmanagedPointer);
            }
        }

        /// <summary>
        /// A null string gives null rather than an empty array.
        /// </summary>
        public static Byte[] ByteFromString(string inString) {
            if(inString == null) {
                return null;
            }
            return System.Text.Encoding.UTF8.GetBytes(inString);
        }

        /// <summary>
        /// Finds the public field named by the value and returns the text of its first
        /// DescriptionAttribute, or the name itself when the field has none.
        /// </summary>
        public static string GetEnumDescription(Enum value) {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Get Enum value from its description or field name
        /// </summary>
        public static T GetValueFromDescription<T>(string description) {
            var type = typeof(T);
            if (!type.IsEnum)
                throw new InvalidOperationException();

            // A field with a DescriptionAttribute matches only by its description and never by its
            // name, while a field without one matches by name. Comparisons are case-sensitive and
            // the first match wins.
            foreach (System.Reflection.FieldInfo field in type.GetFields()) {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute) {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            // With no match the result is default(T), the enum value whose underlying number is 0,
            // whether or not a member with that value exists.
            return default;
        }


        /// <summary>
        /// Get current tick count
        /// </summary>
        public static int GetTickCount() {
            // Environment.TickCount counts milliseconds since the system started and wraps to
            // negative after about 24.9 days, so compare differences between readings rather than
            // raw values.
            return Environment.TickCount;
        }

    }
}
