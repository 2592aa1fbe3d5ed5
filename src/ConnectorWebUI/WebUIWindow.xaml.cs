/*
 * Hosts the embedded browser window. It loads the page named in the parameters and exposes a
 * HostObject to it under the name "hostObject", whose delegates answer from those parameters. Page
 * actions arrive through the object's DoActionHandler and are turned into ConsoleData messages
 * sent over App's pipe. An advance-load request disables the window until App.ReadFromConnectorUI
 * receives "false". Closing sends the project selection, the window location and "Exit", then
 * closes the pipe. The window position comes from the parameters at start and is reported back on
 * close.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using static Autodesk.DataExchange.UI.WebUI.WinApi;

using Autodesk.DataExchange.WebBrowser;

using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.IO.Pipes;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.UI.WebUI
{
    /// <summary>
    /// Interaction logic for WebUIWindow.xaml
    /// </summary>
    internal partial class WebUIWindow : Window, IWebBrowserTextEvents, IWebBrowserLoadingEvents
    {
        private const uint MF_BYCOMMAND = 0x00000000;
        private const uint MF_GRAYED = 0x00000001;
        private const uint MF_ENABLED = 0x00000000;
        /// <summary>
        /// Window-menu Close command id; EnableWindow greys it with MF_GRAYED.
        /// </summary>
        private const uint SC_CLOSE = 0xF060;
        private const int SC_MINIMIZE = 0xF020;
        private const int WM_SHOWWINDOW = 0x00000018;
        private const int WM_CLOSE = 0x0010;
        private static bool WindowVisiblityUserAction;
        /// <summary>
        /// Last fileUrn received from a load action. It is not reset between calls, so a later load
        /// without a fileUrn still sees the earlier value in the check below.
        /// </summary>
        private string item;
        private string editData;
        private string selectedFolders;
        /// <summary>
        /// Copied from Parameters.Key while the window is being built.
        /// </summary>
        private string _keyName;
        private HostObject host;
        private Parameters WebUIParameters;
        public InvWebBrowserUserControl Browser { get; private set; }

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        /// <summary>
        /// False while an advance load is pending; Window_Closing cancels any close attempt until
        /// it is true again.
        /// </summary>
        private bool IsEnableWindow = true;
        /// <summary>
        /// Filled by TryToSetFocusToCefLoop, innermost handle first; TryToSetFocusToCef reverses it
        /// before focusing.
        /// </summary>
        private readonly List<IntPtr> _handlesToSetFocus = new List<IntPtr>();
        public WebUIWindow(Parameters WebUIParameters)
        {
            // Must run before InitializeWebUIComponent, which adds the browser to RootGrid from
            // the XAML.
            InitializeComponent();
            this.WebUIParameters = WebUIParameters;
            InitializeWebUIComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // SourceInitialized is raised once the Win32 handle exists, which RemoveIcon needs;
            // App's EnsureHandle call triggers it.
            IconHelper.RemoveIcon(this);
        }
        public void InitializeWebUIComponent()
        {
            SetWindowPosition();
            _keyName = WebUIParameters.Key;
            Browser = new InvWebBrowserUserControl()
            {
                EnableContextMenu = false,

            };
            Browser.RegisterTextEventsHandler(this);
            // The implementation and the console logger are set before Initialize is called; the
            // page is loaded only after the control is in the grid.
            Browser.WebBrowserImplementation = InvWebBrowserUserControl.eWebBrowserImplementation.WB_CEF;
            Browser.RegisterConsoleHandler(new WebBrowseConsoleMessageLogger());

            Browser.Initialize();
            RootGrid.Children.Add(Browser);
            Browser.RegisterLoadingEventsHandler(this);
            // skipTimeStamp true loads the URL from the parameters unchanged.
            SetStartPage(WebUIParameters.WebUIUrl, true);

            host = new HostObject();
            host.GetOAuth2TokenHandler = () => { return WebUIParameters.Token; };
           
            host.GetExchangesToGreyedOutHandler = () => { return WebUIParameters.GrayoutExchangeURNs; };
            // At this point neither GetProjectIdHandler nor DoActionHandler is assigned, so this
            // call only stores ProjectID; the fallback DoAction returns null.
            host.SetProjectId(WebUIParameters.SelectedProject);
            // Reads the stored property, so later SetProjectId calls from the page are returned
            // here.
            host.GetProjectIdHandler = () => { return host.ProjectID; };
            host.SetSelectedFolders(WebUIParameters.SelectedFolders);
            host.GetSelectedFolderHandler = () => { return host.SelectedFolders; };
            host.GetAdvancedLoadSettingHandler = () => { return WebUIParameters.EnableAdvancedLoad; };
            host.GetHostApplicationNameHandler = () => { return WebUIParameters.ConnectorName; };
            
            // Handles only GenericAction and LaunchBrowser; every other ActionType, including the
            // set notifications, gets null.
            host.DoActionHandler = (at, actionName, data) =>
            {
                if (at == HostObject.ActionType.GenericAction)
                {
                    // Sends the current project and folders. CloseDialog and Window_Closing then
                    // each send their own messages before the pipe is closed.
                    if (actionName == "closeDialog")
                    {
                        ConsoleData closeDialog = new ConsoleData();
                        closeDialog.Action = ActionEnum.ProjectSelection;
                        closeDialog.Project = host.ProjectID;
                        closeDialog.SelectedFolders = host.SelectedFolders;
                        Console.WriteLine(closeDialog.ToString());
                        App.SendToConnectorSDK(closeDialog.ToString());

                        CloseWithImportUrl(null);
                        this.Dispatcher.Invoke(CloseDialog);
                    }
                    else if (actionName == "loadFilterSnapshot" || actionName == "loadAdvanceHandler")
                    {
                        ConsoleData consoleData = new ConsoleData();
                        // loadAdvanceHandler starts as AdvanceLoadSelect and loadFilterSnapshot as
                        // PerformLoad; the branches below may change or short-circuit this.
                        consoleData.Action = actionName == "loadAdvanceHandler" ? ActionEnum.AdvanceLoadSelect : ActionEnum.PerformLoad;
                       
                        if (data != null)
                        {
                            // HostObject has already converted script objects into dictionaries,
                            // so this cast succeeds for object arguments.
                            Dictionary<string, object> fileData = data as Dictionary<string, object>;
                            if (fileData != null)
                            {
                                if (fileData.TryGetValue("fileUrn", out object value))
                                {
                                    item = value.ToString();
                                    consoleData.FileURN = item;
                                }
                                if (fileData.TryGetValue("region", out object region))
                                {
                                    consoleData.Region = region.ToString();
                                }
                                if (fileData.TryGetValue("collectionId", out object collectionId))
                                {
                                    consoleData.CollectionId = collectionId.ToString();
                                }
                                if (fileData.TryGetValue("exchangeId", out object exchangeId))
                                {
                                    consoleData.ExchangeId = exchangeId.ToString();
                                }
                                if (fileData.TryGetValue("projectType", out object projectType))
                                {
                                    consoleData.ProjectType = projectType.ToString();
                                }
                                if (fileData.TryGetValue("hubId", out object hubId))
                                {
                                    consoleData.HubId = hubId.ToString();
                                }
                                // Reuses value; editData is serialized to JSON text so nested
                                // structures travel as one string field.
                                if (fileData.TryGetValue("editData", out value))
                                {
                                    editData = JsonConvert.SerializeObject(value);
                                    consoleData.EditData = editData;
                                }

                                if (item != null)
                                {
                                    // With advance load enabled, the request becomes
                                    // AdvanceLoadExchangeEvent carrying this window's 32-bit
                                    // handle and the selected folders. With it disabled, it stays
                                    // AdvanceLoadSelect and is sent below.
                                    if (actionName == "loadAdvanceHandler" && WebUIParameters.EnableAdvancedLoad)
                                    {
                                        consoleData.WindowHandle = App.webUIWindowHandle;
                                        consoleData.Action = ActionEnum.AdvanceLoadExchangeEvent;
                                        consoleData.SelectedFolders = host.SelectedFolders;
                                    }
                                    else if (actionName == "loadFilterSnapshot")
                                    {
                                        
                                        // A snapshot load with a file URN is sent and the dialog
                                        // closes without waiting for a reply. Returning null skips
                                        // the send and read below.
                                        Console.WriteLine(consoleData.ToString());
                                        App.SendToConnectorSDK(consoleData.ToString());
                                        this.Dispatcher.Invoke(CloseDialog);
                                        return null;
                                    }
                                }
                            }
                        }

                        if (consoleData.Action == ActionEnum.AdvanceLoadExchangeEvent)
                        {
                            // Disables closing and mouse input before the message goes out; the
                            // window is re-enabled only when ReadFromConnectorUI reads "false".
                            EnableWindow(false);
                        }
                        Console.WriteLine(consoleData.ToString());
                        App.SendToConnectorSDK(consoleData.ToString());
                        // A reply read is started after every message that reaches this point, not
                        // only after advance loads.
                        App.ReadFromConnectorUI();
                    }
                }
                else if (at == HostObject.ActionType.LaunchBrowser)
                {
                    // Opens absolute http or https URLs whatever the sign flag is; a missing or
                    // other-scheme url is ignored.
                    Dictionary<string, object> dataProperty = data as Dictionary<string, object>;
                    if (dataProperty != null && dataProperty.ContainsKey("url"))
                    {
                        string url = Convert.ToString(dataProperty["url"]);
                        if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                        {
                            Process.Start(url);
                        }
                    }
                }
                return null;
            };
            // Registered after every delegate is assigned; the page reaches these methods under
            // the name "hostObject".
            Browser.RegisterDynamicHostObject("hostObject", host);
        }
        /// <summary>
        /// Sends the project selection and window position, then Close raises Window_Closing, which
        /// sends its own final messages.
        /// </summary>
        private void CloseDialog()
        {
            ConsoleData consoleData = new ConsoleData();
            consoleData.Action = ActionEnum.ProjectSelection;
            consoleData.Project = host.ProjectID;
            consoleData.SelectedFolders = host.SelectedFolders;
            Console.Write(consoleData.ToString());
            App.SendToConnectorSDK(consoleData.ToString());
            SaveWindowPosition();
            Close();
        }
        private void GetExchangeDetails()
        {
            var urn = item.Split(new[] { '=', '=' }).LastOrDefault();
            var urnRegion = string.Empty;
        }
        public void OnLoadError(IWebBrowser browser, IFrame frame, string errorCode, string errorText,
            string failedUrl)
        {
        }

        public void OnLoadingStateChanged(IWebBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        {
        }
        public void Refresh(string filename, string viewName, bool forceRefresh = false)
        {
           
        }

        public void SetDocumentTitle(string documentTitle)
        {
        }

     
        private string Prefix
        {
            get
            {
                double scalePercent = 100;
                return string.Format("{0}:{1}:", _keyName, (int)scalePercent);
            }
        }

        public void DoOnUiThread(Action f)
        {
            if (CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => { return; }));
                return;
            }
        }

        public void SetStartPage(string url, bool skipTimeStamp)
        {
            Browser.Load(skipTimeStamp ? url : AddTimeStamp(url));
        }

        public void OnShowDevTools()
        {
            Browser.ShowDevTools();
        }

        void IWebBrowserTextEvents.OnBrowserTitleChanged(string newTitle)
        {
            DoOnUiThread(() => { OnBrowserTitleChanged(newTitle); });
        }

        void IWebBrowserTextEvents.OnBrowserAddressChanged(string newAddress)
        {
            DoOnUiThread(() => { OnBrowserAddressChanged(newAddress); });
        }

        void IWebBrowserTextEvents.OnWindowStatusChanged(string newStatus)
        {
            DoOnUiThread(() => { OnWindowStatusChanged(newStatus); });
        }

        public void OnBrowserTitleChanged(string newTitle)
        {
            // A title containing "://", such as a bare URL, is ignored; any other title is applied
            // and makes the window fully opaque.
            if (newTitle.IndexOf("://", StringComparison.Ordinal) == -1)
            {

                Opacity = 1;
                Title = newTitle;

            }

        }
        public virtual void OnBrowserAddressChanged(string newAddress) { }
        public virtual void OnWindowStatusChanged(string newStatus) { }
        public static string AddTimeStamp(string urlToModify)
        {
            var timeStamp = string.Format("{0}",
                new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds());
            if (urlToModify.IndexOf('?') < 0)
            {
                return urlToModify + "?" + timeStamp;
            }

            return urlToModify + "&" + timeStamp;
        }

        /// <summary>
        /// Searches the window tree for the embedded browser. If it is found, focus is set along
        /// the path from the outermost window down to the browser's first child, in that order.
        /// </summary>
        private bool TryToSetFocusToCef(IntPtr handle)
        {
            _handlesToSetFocus.Clear();
            if (TryToSetFocusToCefLoop(handle))
            {
                _handlesToSetFocus.Reverse();
                foreach (var childHandle in _handlesToSetFocus)
                {
                    WinApi.SetFocus(childHandle);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Depth-first search by class name. On a match, the matched window's first child is
        /// recorded, and each ancestor adds itself while the recursion unwinds. For example, R → A
        /// → CefBrowserWindow C with child K gives [K, A, R], reversed to [R, A, K]; C itself is
        /// never focused.
        /// </summary>
        private bool TryToSetFocusToCefLoop(IntPtr handle)
        {
            StringBuilder sb = new StringBuilder(256);
            // GetClassName returns 0 on failure, so such a window is only searched through its
            // children.
            if (GetClassName(handle, sb, sb.Capacity) > 0)
            {
                if (string.Compare(sb.ToString(), "CefBrowserWindow", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IntPtr child = WinApi.GetWindow(handle, WinApi.GetWindowType.GW_CHILD);
                    _handlesToSetFocus.Add(child);
                    return true;
                }
            }

            for (var child = WinApi.GetWindow(handle, WinApi.GetWindowType.GW_CHILD); child != IntPtr.Zero;
                child = WinApi.GetWindow(child, WinApi.GetWindowType.GW_HWNDNEXT))
            {
                if (TryToSetFocusToCefLoop(child))
                {
                    _handlesToSetFocus.Add(handle);
                    return true;
                }
            }
            return false;
        }
        private void SetWindowPosition()
        {
            Top = WebUIParameters.WindowLocationTop;
            Left = WebUIParameters.WindowLocationLeft;
        }
        /// <summary>
        /// Reports the current Top and Left as a WindowLocation message so the next start can
        /// restore them.
        /// </summary>
        private void SaveWindowPosition()
        {
            ConsoleData windowData = new ConsoleData();
            windowData.Action = ActionEnum.WindowLocation;
            windowData.Top = Top;
            windowData.Left = Left;
            Console.WriteLine(windowData.ToString());
            App.SendToConnectorSDK(windowData.ToString());
        }
       
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Blocks every close, including the title-bar button, while an advance load is
            // pending.
            if (!IsEnableWindow)
            {
                e.Cancel = true;
                return;
            }
            ConsoleData consoleData = new ConsoleData();
            consoleData.Action = ActionEnum.ProjectSelection;
            consoleData.Project = host.ProjectID;
            consoleData.SelectedFolders = host.SelectedFolders;
            Console.WriteLine(consoleData.ToString());
            App.SendToConnectorSDK(consoleData.ToString());
            SaveWindowPosition();
            App.SendToConnectorSDK("Exit");
            // After this, any further SendToConnectorSDK call fails and is only logged.
            App.DataExchangeWebUIPipe.Close();
        }

        /// <summary>
        /// Records the state for Window_Closing and toggles the window menu and mouse input. With
        /// false, the menu's Close item is greyed; with true, the revert flag makes GetSystemMenu
        /// restore the default window menu.
        /// </summary>
        internal void EnableWindow(bool status)
        {
            IsEnableWindow = status;
            try
            {
                var windowMenu = GetSystemMenu(App.WindowHandle, status);
                if (windowMenu != IntPtr.Zero)
                {
                    EnableMenuItem(windowMenu, SC_CLOSE, MF_GRAYED);
                }
                // Dispatcher.Invoke lets this be called from a non-UI thread; turning hit testing
                // off blocks mouse input to the content.
                App.webUIWindow.Dispatcher.Invoke(() => IsHitTestVisible = status);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Win API is failed.");
                Console.WriteLine(ex.Message);
            }
        }

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Takes focus whenever the pointer enters; failures are only logged.
                Focus();
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
        }

        private void CloseWithImportUrl(string importUrl)
        {
            DoOnUiThread(() =>
            {
                item = importUrl;
                Close();
            });
        }

        /// <summary>
        /// Writes page console output to stdout. Verbose and error messages include the source and
        /// line, and severities not listed here write nothing.
        /// </summary>
        private class WebBrowseConsoleMessageLogger : IWebBrowserJavaScriptConsoleMessageEvents
        {
            public void OnJavaScriptConsoleMessage(LogSeverity level, string message, string source, int line)
            {
                switch (level)
                {
                    case LogSeverity.LOGSEVERITY_DEFAULT:
                    case LogSeverity.LOGSEVERITY_INFO:
                    case LogSeverity.LOGSEVERITY_WARNING:
                        Console.WriteLine(message);
                        break;
                    case LogSeverity.LOGSEVERITY_VERBOSE:
                        Console.WriteLine("Message: " + message + ", Source: " + source + ", Line: " +
                                          line);
                        break;
                    case LogSeverity.LOGSEVERITY_ERROR:
                        Console.WriteLine("Message: " + message + ", Source: " + source + ", Line: " +
                                          line);
                        break;
                }
            }
        }
    }
}
