/*
 * Builds the Data Exchange custom forms for the connector and saves and brings forward the
 * Inventor window. CreateCore maps a form id to a CreateExchangeForm or AdvancedLoadForm, both
 * sharing the data source given to the constructor. It yields null for unknown ids or when loading
 * while a part is active. documentSave saves an active document that is modified but has never
 * been saved, then flashes and focuses the main Inventor window through user32 calls.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Services.Common;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.CustomForm;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Inventor;
using InvAddIn.Helper.Utilities;
using InventorConnector;
using InventorConnector2027;
using Inventor24CADUtility.Models;
using System;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace InvAddIn.CustomForm
{
    internal class CustomFormFactory : BaseCustomFormFactory
    {
        private readonly ApplicationMode applicationMode;
        private readonly ICustomFormDataSource dataSource;
        
        internal ICustomFormDataSource DataSource => dataSource;

        internal CustomFormFactory(ApplicationMode applicationMode, ICustomFormDataSource dataSource)
        {
            this.applicationMode = applicationMode;
            // A null data source is rejected at construction, so the forms created later always
            // receive one.
            this.dataSource = dataSource
                              ?? throw new ArgumentNullException(nameof(dataSource));
        }

        /// <summary>
        /// Every branch returns an already completed task, and a null form means no form is shown.
        /// </summary>
        protected override Task<ICustomForm> CreateCore(string formId)
        {
            var activeDoc = ConnectorInventorModel.InventorApp?.ActiveDocument;
            
            if (formId == CustomFormId.AdvancedCreateOptions)
            {
                return Task.FromResult<ICustomForm>(new CreateExchangeForm(formId, dataSource));
            }
            else if (formId == CustomFormId.AdvancedLoadOptions)
            {
                // Do not show the form for Load Exchange command when Active Document is of type Part.
                if (activeDoc != null && activeDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    return Task.FromResult<ICustomForm>(null);
                }
                return Task.FromResult<ICustomForm>(new AdvancedLoadForm(formId, dataSource));
            }
            else
            {
                return Task.FromResult<ICustomForm>(null);
            }
        }

        public void documentSave()
        {
            try
            {
                var activeDocument = StandardAddInServer.InventorApp?.ActiveDocument;
                // Saves only when the document is dirty and has no file name yet. Passing false
                // leaves dependent documents unsaved, and any failure is swallowed by the empty
                // catch.
                if (activeDocument != null)

                    if (activeDocument.Dirty && string.IsNullOrEmpty(activeDocument.FullFileName))
                    {
                        activeDocument.Save2(false);
                        FlashInventorCommandDialog();
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sequential layout keeps the field order of the native FLASHWINFO struct, and cbSize must
        /// hold its marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool FlashWindowEx(ref FLASHWINFO pwfi);
        /// <summary>
        /// FLASHW_ALL flashes the caption and taskbar button, and FLASHW_TIMERNOFG keeps flashing
        /// until the window comes to the foreground. uCount reuses the value 3 as the flash count.
        /// </summary>
        public const uint FLASHW_ALL = 3;
        public const uint FLASHW_TIMERNOFG = 12;


        protected void FlashInventorCommandDialog()
        {
            // Looks for a top-level window titled exactly "Inventor". If none is found, nothing
            // happens.
            IntPtr windowHandle = FindWindow(null, "Inventor");
            if (windowHandle != IntPtr.Zero)
            {
                FLASHWINFO fInfo = new FLASHWINFO()
                {
                    cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(FLASHWINFO))),
                    hwnd = windowHandle,
                    dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG,
                    uCount = FLASHW_ALL,
                    dwTimeout = 0
                };
                FlashWindowEx(ref fInfo);
                SetForegroundWindow(windowHandle);
            }
        }
    }
}
