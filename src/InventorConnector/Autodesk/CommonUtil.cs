using StandardAddInServer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Path = System.IO.Path;

namespace Autodesk
{
    internal static class LibraryPath
    {
        public static string sLibraryPath = string.Empty;
    }

    //! 
    //! @brief This file contains commonly used utility functions for an AddIn
    //!
    internal class CommonUtil
    {
        //! @brief This method composes a 64bit version number from the 4 individual numbers
        //! @param major    16bit major number
        //! @param minor    16bit minor number
        //! @param patch    16bit patch number
        //! @param build    16bit build number
        public static ulong GetVersionFromParts(ulong major, ulong minor, ulong patch, ulong build)
        {
            return ((major << 48) | ((minor & 0xFFFF) << 32) | ((patch & 0xFFFF) << 16) | ((build & 0xFFFF) << 000));
        }

        //! @brief This method returns the version information from an executable or library file.
        //! @param inFile   The full path to a file.
        //! @returns the 64bit version number of the file specified or a zero if there is no match.
        public static ulong GetFileVersion(string inFile)
        {
            // Zero is the result when the file is missing or has no readable version resource,
            // because the exception below is swallowed.
            ulong ulVersion = 0;
            try
            {
                // Read the file version from Windows
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(inFile);

                // Save the version number
                ulVersion = GetVersionFromParts((ulong)fileVersion.FileMajorPart, (ulong)fileVersion.FileMinorPart,
                                                (ulong)fileVersion.FileBuildPart, (ulong)fileVersion.FilePrivatePart);
            }
            // There was a failure reading the file version from Windows
            catch (Exception)
            {
            }
            return ulVersion;
        }

        //!
        //! @brief This method returns the directory that contains the specified path.
        //! @param inPath   A file or directory path.
        //! @returns the directory that contains the specified path or null if not found
        //!
        public static string GetParentDirectory(string inPath)
        {
            string szDir = null;
            try
            {
                szDir = Directory.GetParent(inPath).FullName;
            }
            catch (Exception)
            {

            }
            return szDir;
        }

        //! @brief This function returns the full path for the current DLL being loaded.
        public static string GetCurrentDllPath()
        {
            // The location goes through a Uri and is unescaped, then GetFullPath turns the forward
            // slashes back into native separators.
            var uriBuilder = new UriBuilder(typeof(CommonUtil).Assembly.Location);
            return Path.GetFullPath(Uri.UnescapeDataString(uriBuilder.Path));
        }

        //! @brief This function returns the full path for the current executing assembly
        public static string GetCurrentExePath()
        {
            // The entry assembly is null when the code runs inside an unmanaged host, so the main
            // module of the process names the executable instead.
            if (Assembly.GetEntryAssembly() == null)
            {
                return Process.GetCurrentProcess().MainModule.FileName;
            }
            var uriBuilder = new UriBuilder(Assembly.GetEntryAssembly().Location);
            return Path.GetFullPath(Uri.UnescapeDataString(uriBuilder.Path));
        }

        //!
        //! @brief This function verifies a file was signed by the expected publisher.
        //! @param inFileName   The full path and filename to the file we want to check.
        //! @returns True if the file was signed by the expected publisher or false if the signature doesn't match
        //!
        public static bool VerifyCertificate(string inFileName)
        {
            // The result depends only on this set, so any failure before names are added leaves it
            // empty and yields false.
            var hostCertificateOrganizationNames = new HashSet<string>();

            try
            {
                // The Authenticode check runs first, with revocation off; revocation is checked
                // online by the chain build below.
                if (!VerifyFileSignature(inFileName))
                {
                    return false;
                }

                // Read the certificate that was used to sign the specified file.
                X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(inFileName));
                // Expired certificates in the chain are accepted, but revoked ones are not. Each
                // revocation fetch may wait up to one minute.
                var chain = new X509Chain
                {
                    ChainPolicy =
                    {
                        RevocationFlag = X509RevocationFlag.EntireChain,
                        RevocationMode = X509RevocationMode.Online,
                        UrlRetrievalTimeout = new TimeSpan(0, 1, 0),
                        VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid
                    }
                };

                // Check to see if the certificate chain builds successfully
                bool chainBuilds = chain.Build(certificate);

                // If the certificate chain is fine, our list of applicable certificates
                if (chainBuilds)
                {
                    // Save the Subject name and the Issuer name
                    hostCertificateOrganizationNames.Add(certificate.GetNameInfo(X509NameType.DnsName, false));
                    // The second call takes the issuer name, so a match on the issuer alone also
                    // passes.
                    hostCertificateOrganizationNames.Add(certificate.GetNameInfo(X509NameType.DnsName, true));

                    // Iterate through the chain of CA's all the way to the Root CA.
                    // Add all of the Issuer names to the list above.
                    foreach (X509ChainElement chainElement in chain.ChainElements)
                    {
                        // Store the name of the certificate
                        hostCertificateOrganizationNames.Add(chainElement.Certificate.GetNameInfo(X509NameType.DnsName, false));
                    }
                }
            }
            catch (Exception)
            {
                // The file is signed with a chain that we can't verify.
                // Go ahead and ignore this error.
            }

            // If the name information in the certificates matches our list, then the file hasn't been tampered with
            return hostCertificateOrganizationNames.Contains("Example Publisher Corp.");
        }

        /// <summary>
        /// The layout must match the native WINTRUST_FILE_INFO field for field, because it is
        /// copied into unmanaged memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            [MarshalAs(UnmanagedType.LPWStr)] public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// The fields keep the native order; cbStruct tells WinVerifyTrust which fields the
        /// structure carries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA
        {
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

        private static bool VerifyFileSignature(string fileName)
        {
            var fileInfo = new WINTRUST_FILE_INFO
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)),
                pcwszFilePath = fileName,
            };
            // WINTRUST_DATA refers to the file info by pointer, so the file info has to live in
            // unmanaged memory for the whole call.
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(fileInfo, pFile, false);
            try
            {
                var data = new WINTRUST_DATA
                {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
                    dwUIChoice = 2,          // WTD_UI_NONE
                    fdwRevocationChecks = 0, // WTD_REVOKE_NONE
                    dwUnionChoice = 1,       // WTD_CHOICE_FILE
                    pFile = pFile,
                    dwProvFlags = 0x10,      // WTD_REVOCATION_CHECK_NONE
                };
                var action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"); // WINTRUST_ACTION_GENERIC_VERIFY_V2
                // An hwnd of -1 means no interactive user. Any nonzero return, such as unsigned or
                // untrusted, becomes false. dwStateAction is left at 0, so no state handle needs
                // closing afterwards.
                return WinVerifyTrust(new IntPtr(-1), ref action, ref data) == 0;
            }
            finally
            {
                // DestroyStructure frees the marshalled path string. It must run before
                // FreeHGlobal, or that string leaks.
                Marshal.DestroyStructure(pFile, typeof(WINTRUST_FILE_INFO));
                Marshal.FreeHGlobal(pFile);
            }
        }

        //!
        //! @brief This function converts .NET String to pointer to native UTF8
        //! @param managedString .NET managed String
        //! @returns pointer to native UTF8, the user must free the memory using Marshal.FreeHGlobal
        //!
        public static IntPtr NativeUtf8FromString(string managedString)
        {
            // The extra byte is the NUL terminator; the new array is already zeroed. Example: "é"
            // takes 2 bytes plus 1, which is 3. A null string throws here.
            var utf8Bytes = new byte[Encoding.UTF8.GetByteCount(managedString) + 1];
            Encoding.UTF8.GetBytes(managedString, 0, managedString.Length, utf8Bytes, 0);
            IntPtr nativeUtf8 = Marshal.AllocHGlobal(utf8Bytes.Length);
            Marshal.Copy(utf8Bytes, 0, nativeUtf8, utf8Bytes.Length);
            return nativeUtf8;
        }

        //!
        //! @brief This function converts a pointer to native UTF8 to .NET String
        //! @param nativeUtf8 pointer to native UTF8. 
        //! @returns .NET managed String
        //!
        public static string StringFromNativeUtf8(IntPtr nativeUtf8)
        {
            int len = 0;
            // The pointer must be nonzero and point to NUL-terminated data. Text after an embedded
            // NUL is lost, and the memory is not freed here.
            while (Marshal.ReadByte(nativeUtf8, len) != 0) { ++len; }
            var buffer = new byte[len];
            Marshal.Copy(nativeUtf8, buffer, 0, buffer.Length);
            return Encoding.UTF8.GetString(buffer);
        }

        //!
        //! @brief This function converts a .NET Byte array to unmanaged pointer. Memory allocated here
        //! should be freed by calling FreeUnmanagedPtr
        //! @param inputData .NET Byte array
        //! @returns unmanaged pointer, 
        //!
        public static IntPtr UnmanagedPtrFromBytes(Byte[] inputData)
        {
            if ((inputData == null) || (inputData.Length == 0))
            {
                // The length is not returned, so the caller must keep it. A zero pointer here
                // pairs with the zero check in FreeUnmanagedPtr.
                return IntPtr.Zero;
            }
            IntPtr ptr = Marshal.AllocHGlobal(inputData.Length);
            Marshal.Copy(inputData, 0, ptr, inputData.Length);
            return ptr;
        }

        //!
        //! @brief This function free up will-free unmanaged pointer
        //! @param pointer will-free unmanaged pointer
        //! @returns nothing
        //!
        public static void FreeUnmanagedPtr(IntPtr unmanagedPointer)
        {
            if (unmanagedPointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(unmanagedPointer);
            }
        }

        //!
        //! @brief This function converts .NET string to byte array with UTF8
        //! @param input .NET string
        //! @returns bytes representing the string in UTF8
        public static Byte[] ByteFromString(String inString)
        {
            if (inString == null)
            {
                return null;
            }
            return (Encoding.UTF8.GetBytes(inString));
        }

        //!
        //! @brief This function reads the description attribute on an enum value
        //! @param value enum value
        //! @returns description if there is one or enum value in a string
        //! 
        public static string GetEnumDescription(Enum value)
        {
            // The value must be a single named member. For combined flags or undefined values
            // GetField returns null and this line throws.
            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if ((attributes != null) && (attributes.Length > 0))
            {
                return attributes[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        //!
        //! @brief This function retrieves an enum value if the description matches the given description
        //! @param description
        //! @returns enum, default value if not found
        //! 
        public static T GetValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                // Only enum types are accepted.
                throw new InvalidOperationException();
            }

            foreach (var field in type.GetFields())
            {
                // A field that has a description matches only by that description, never by its
                // name. Both comparisons are case-sensitive.
                if (Attribute.GetCustomAttribute(field,
                typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            // A miss returns the zero value of the enum, which callers cannot tell apart from a
            // member whose value is 0.
            return default(T);
        }

        //!
        //! @brief This function returns the number of milliseconds that have elapsed since the computer was started
        //! @returns   number of milliseconds since computer was started
        //! 
        public static int GetTickCount()
        {
            // Environment.TickCount is an int, so it wraps to negative after int.MaxValue ms,
            // about 24.9 days of uptime.
            return Environment.TickCount;
        }
    }
}
