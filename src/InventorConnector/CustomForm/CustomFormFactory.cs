using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.CustomForm;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace InventorConnector.CustomForm
{
    /// <summary>
    /// Creates the custom forms shown by the Data Exchange UI.
    /// </summary>
    internal class CustomFormFactory : BaseCustomFormFactory
    {
        /// <summary>
        /// Represent the current application mode.
        /// </summary>
        private readonly ApplicationMode applicationMode;

        /// <summary>
        /// The custom form data source.
        /// </summary>
        private readonly ICustomFormDataSource dataSource;

        internal ICustomFormDataSource DataSource { get { return dataSource; } }

        internal CustomFormFactory(ApplicationMode applicationMode, ICustomFormDataSource dataSource)
        {
            this.applicationMode = applicationMode;
            // Rejecting null here lets the forms use the data source without their own null
            // checks.
            this.dataSource = dataSource ?? throw new ArgumentNullException(nameof(dataSource));
        }

        /// <summary>
        /// Asynchronously creates a custom form for the specified form id.
        /// </summary>
        /// <param name="formId">Form id for which custom form needs to be created.</param>
        /// <returns>Returns a task, which represents the asynchronous operation of creating a custom form.</returns>
        protected override Task<ICustomForm> CreateCore(string formId)
        {
            // With no application or no open document this is null, and a load request then gets
            // AdvancedLoadForm.
            var activeDocument = ConnectorInventorModel.InventorApp?.ActiveDocument;
            if (formId == CustomFormId.AdvancedCreateOptions)
            {
                return Task.FromResult<ICustomForm>(new CreateExchangeForm(formId, dataSource));
            }
            else if (formId == CustomFormId.AdvancedLoadOptions)
            {
                // Part documents get no load-options form. Assemblies, other types and a missing
                // document get AdvancedLoadForm.
                if (activeDocument != null && activeDocument.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
                {
                    // if part
                    return Task.FromResult<ICustomForm>(null);
                }
                else
                {
                    return Task.FromResult<ICustomForm>(new AdvancedLoadForm(formId, dataSource));
                }
            }
            else
            {
                // Not handled
                return Task.FromResult<ICustomForm>(null);
            }
        }

        /// <summary>
        /// Save the unsaved document
        ///  </summary>
        public void documentSave()
        {
            // Any exception from saving or flashing is discarded, so the caller never sees a
            // failure.
            try
            {
                var activeDocument = StandardAddInServer.InventorApp?.ActiveDocument;
                // Saves only a modified document that has never been saved, meaning it has no file
                // name yet.
                if (activeDocument != null && activeDocument.Dirty && string.IsNullOrEmpty(activeDocument.FullFileName))
                {
                    activeDocument.Save2(false);
                    // The flash runs only if Save2 returned without throwing.
                    FlashInventorCommandDialog();
                }
            }
            catch (Exception)
            {
                // Swallowing exception ( note that swallowing exceptions is considered bad practice)
            }
        }

        protected void FlashInventorCommandDialog()
        {
            // A null class name matches any top-level window whose title is exactly "Inventor". If
            // none matches, nothing is flashed or activated.
            var hWnd = FindWindow(null, "Inventor");

            if (hWnd != IntPtr.Zero)
            {
                var flashInfo = new FLASHWINFO
                {
                    cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(FLASHWINFO))),
                    hwnd = hWnd,
                    dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG,
                    uCount = 3,
                    dwTimeout = 0
                };

                FlashWindowEx(ref flashInfo);
                SetForegroundWindow(hWnd);
            }
        }

        // DLLs and constants to Flash the window in the taskbar
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Sequential layout keeps the fields in native FLASHWINFO order, so they must not be
        /// reordered.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public UInt32 cbSize;
            public IntPtr hwnd;
            public UInt32 dwFlags;
            public UInt32 uCount;
            public UInt32 dwTimeout;
        }

        /// <summary>
        /// Caption flag (0x1) combined with tray flag (0x2).
        /// </summary>
        public const UInt32 FLASHW_ALL = 0x00000003;
        public const UInt32 FLASHW_TIMERNOFG = 0x0000000C;
    }
}
