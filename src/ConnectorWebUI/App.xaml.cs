/*
 * Starts a helper window for a connector process: the first command-line argument names a
 * parameters file, the app connects to that process as a named-pipe client, and then it shows the
 * browser window modally until it closes. The pipe and window are held in static fields so
 * WebUIWindow can reach them. SendToConnectorSDK writes each message to the pipe as raw UTF-8
 * bytes. ReadFromConnectorUI waits for one reply that can re-enable the window.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Interop;

namespace Autodesk.DataExchange.UI.WebUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Stays zero until startup reads the created handle. EnableWindow reads it to find the
        /// window's system menu.
        /// </summary>
        internal static IntPtr WindowHandle = IntPtr.Zero;
        /// <summary>
        /// The same handle narrowed to 32 bits; it is placed in advance-load messages sent to the
        /// connector.
        /// </summary>
        internal static int webUIWindowHandle = 0; 
        /// <summary>
        /// Null until CreateIPCConnection runs. Every send and read in the app goes through this
        /// one stream.
        /// </summary>
        internal static NamedPipeClientStream DataExchangeWebUIPipe;
        internal static WebUIWindow webUIWindow;
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Parameters webUIParameters;
            try
            {
                // A missing argument or unreadable file throws here and lands in the catch below.
                // Because the pipe does not exist yet, that error is only logged to the console.
                webUIParameters = Parameters.ReadParameters(System.IO.File.ReadAllText(e.Args[0]));
                // Connecting before the window is built lets later startup failures be reported
                // through the pipe.
                CreateIPCConnection(webUIParameters.ConnectionName);
                Console.WriteLine("Application started.");
                webUIWindow = new WebUIWindow(webUIParameters);
                WindowInteropHelper windowInterop = new WindowInteropHelper(webUIWindow);
                // Forces the Win32 window to exist before it is shown, so its handle can be stored
                // for EnableWindow and the load messages.
                windowInterop.EnsureHandle();
                WindowHandle = windowInterop.Handle;
                webUIWindowHandle = windowInterop.Handle.ToInt32();
                Console.WriteLine(webUIParameters.ProcessId);
                windowInterop.Owner = new IntPtr(webUIParameters.ProcessId);
                Console.WriteLine("handle is set" + webUIParameters.ProcessId);
                // Blocks until the window closes; Window_Closing sends the final messages and
                // closes the pipe.
                webUIWindow.ShowDialog();
                Console.WriteLine("Application stopped.");
            }
            catch (Exception ex)
            {
                SendToConnectorSDK("Error: "+ ex.Message + " "+ ex.StackTrace);
                SendToConnectorSDK(string.Empty);
                Current.Shutdown();
            }
        }
        private void CreateIPCConnection(string connectionName)
        {
            try
            {
                // "." is the local machine. InOut lets this stream both send messages and receive
                // the reply read by ReadFromConnectorUI.
                DataExchangeWebUIPipe = new NamedPipeClientStream(".", connectionName, PipeDirection.InOut);
                Console.WriteLine("Connecting to ConnectorUI...");
                // Connect with no timeout blocks until the named server pipe is available.
                DataExchangeWebUIPipe.Connect();
                Console.WriteLine("Connected to ConnectorUI...");
                SendToConnectorSDK("Connected...");
            }
            catch (Exception ex)
            {
                // Failure is reported but not rethrown, so startup continues, and later writes
                // fail inside SendToConnectorSDK and are only logged.
                SendToConnectorSDK("Error: " + ex.Message + " " + ex.StackTrace);
                Console.Write(ex);
            }
        }
       
        public static void SendToConnectorSDK(string data)
        {
            try
            {
                // No separator or length prefix is added, so consecutive messages go onto the pipe
                // back to back.
                var sendRequestChar = Encoding.UTF8.GetBytes(data);
                DataExchangeWebUIPipe.Write(sendRequestChar, 0, sendRequestChar.Length);
                Console.WriteLine("Send:" + data);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Performs a single read of at most 1024 bytes. As an async void method, its caller cannot
        /// await it or observe its exceptions.
        /// </summary>
        internal static async void ReadFromConnectorUI()
        {
            var buffer = new byte[1024];
            var bytesRead = await DataExchangeWebUIPipe.ReadAsync(buffer, 0, buffer.Length);
            // Compares the whole chunk read, so only a read that yields exactly the text "false"
            // re-enables the window.
            if (Encoding.UTF8.GetString(buffer, 0, bytesRead) == "false")
            {
                webUIWindow.EnableWindow(true);
            }
        }
    }
}
