/*
 * Starts a separate WebUI executable, hands it startup parameters through a temporary JSON file,
 * and reads JSON messages back from it over a named pipe. Run blocks input to the parent window
 * and builds the parameters from user preferences, the auth token and the parent view model. It
 * starts the process, then awaits CreateConnection, whose read loop passes each message to
 * ProcessInputs to collect ConsoleData into consoleActionData. An advance-load request is answered
 * during the session after a dialog raised through the parent view model. Once the pipe closes,
 * ExecuteWebUIActions stores preferences and loads the chosen exchange from the last matching
 * actions.
 */
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Autodesk.DataExchange.UI.ViewModels.Models;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Each Run is one WebUI session: process launch, pipe conversation, then applying the
    /// collected actions; the fields carry state between those steps.
    /// </summary>
    internal class DXWebUI
    {
        // For receiving the data from WebUI process.
        private NamedPipeServerStream pipeServer;
        /// <summary>
        /// Public; CreateConnection watches it to stop waiting when the process exits early, and
        /// ProcessInputs kills it after an accepted advance load.
        /// </summary>
        public Process WebUIProcess;
        /// <summary>
        /// Filled during the pipe session in arrival order and read only after the session ends, by
        /// ExecuteWebUIActions.
        /// </summary>
        private List<ConsoleData> consoleActionData;
        private ParentViewModel parentViewModel;
        /// <summary>
        /// Written by ExecuteAdvanceLoadExchangeEvent and read immediately afterwards in
        /// ProcessInputs.
        /// </summary>
        private DialogResult dialogResult;
        private IReadOnlyBrowserViewModel readOnlyBrowserViewModel;
        /// <summary>
        /// May be null here; Run then falls back to the parent view model's address.
        /// </summary>
        private string webUIBrowserPageAddress;
        private Window parentWindow;
        private string connectionName;
        private readonly ApplicationRegistry applicationRegistry;
        private readonly IAuth auth;
        private readonly ILogger logger;
        private readonly IEventsController eventsController;

        /// <summary>
        /// GetRequiredService throws when a service is not registered, so a missing registration
        /// fails here rather than during Run.
        /// </summary>
        public DXWebUI(IReadOnlyBrowserViewModel readOnlyBrowserViewModel, ParentViewModel parentViewModel, 
            string webUIBrowserPageAddress, Window parentWindow)
        {
            this.applicationRegistry = readOnlyBrowserViewModel.ApplicationRegistry;
            this.readOnlyBrowserViewModel = readOnlyBrowserViewModel;
            this.parentViewModel = parentViewModel;
            this.webUIBrowserPageAddress = webUIBrowserPageAddress;
            this.parentWindow = parentWindow;
            this.auth = applicationRegistry.container.GetRequiredService<IAuth>();
            this.logger = applicationRegistry.container.GetRequiredService<ILogger>();
            this.eventsController = applicationRegistry.container.GetRequiredService<IEventsController>();
        }

        /// <summary>
        /// Being async void, callers cannot await completion; every exception is caught and logged
        /// here, and the finally block re-enables the window and saves storage whether the session
        /// succeeded or not.
        /// </summary>
        public async void Run()
        {
            // A random name in the temp folder, deleted in the finally block even if launching
            // fails.
            string tempJsonFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var windowInteropHelper = new WindowInteropHelper(this.parentWindow);
                // EnsureHandle creates the native handle even if the window is not yet shown; that
                // handle value, not a process id, goes into ProcessId.
                windowInteropHelper.EnsureHandle();
                int processId = windowInteropHelper.Handle.ToInt32();
                (this.parentWindow as MainWindow).IsHitTestVisible = false;
                // A fresh list per run, so actions from an earlier session never leak into this
                // one.
                consoleActionData = new List<ConsoleData>();

                // An address passed to the constructor takes precedence over the parent view
                // model's.
                if (webUIBrowserPageAddress == null && parentViewModel != null)
                {
                    webUIBrowserPageAddress = parentViewModel.WebUIBrowserPageAddress;
                }

                var defaulWebUIWindowLocation = GetWebUIWindowPosition();
                // The pipe name gets a GUID in "N" format (32 hex digits, no hyphens), so each run
                // listens on its own pipe; the token is awaited while the object is built.
                ViewModels.Models.Parameters webUIParameters = new ViewModels.Models.Parameters()
                {
                    ProcessId = processId,
                    ConnectionName = "DataExchangeWebUIPipe" + Guid.NewGuid().ToString("N"),
                    Key = "FDXImport",
                    UserId = this.applicationRegistry.UserDetails.GetCurrentUserID(),
                    Token = await this.auth.GetAuthTokenAsync(),
                    WebUIUrl = webUIBrowserPageAddress,
                    GrayoutExchangeURNs = this.parentViewModel.GetExchangeUrns(),
                    EnableAdvancedLoad = this.parentViewModel.CanAdvanceLoadExchangeAction(),
                    WindowLocationTop = defaulWebUIWindowLocation.Item1,
                    WindowLocationLeft = defaulWebUIWindowLocation.Item2,
                    SelectedProject = GetDefaultWebUIProject(),
                    SelectedFolders = GetDefaultWebUIFolders(),
                    ConnectorName = GetConnectorName(),
                };

                // Parameters travel in a file whose quoted path is the only command-line argument,
                // which keeps the token off the command line itself.
                string json = JsonConvert.SerializeObject(webUIParameters);
                File.AppendAllText(tempJsonFile, json);

                string addinDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The executable is found relative to this assembly's directory, in its WebUI
                // subfolder.
                string targetExe = addinDirectory + @"\WebUI\ConnectorWebUI.exe";

                // UseShellExecute must be false for RedirectStandardOutput to work.
                var startInfo = new ProcessStartInfo()
                {
                    FileName = targetExe,
                    WorkingDirectory = addinDirectory + @"\WebUI\",
                    Arguments = string.Format("{0}", "\"" + tempJsonFile + "\""),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                WebUIProcess = Process.Start(startInfo);
                // The handler is attached before BeginOutputReadLine, so every stdout line from
                // the WebUI is routed to the logger.
                WebUIProcess.OutputDataReceived += WebUIProcess_OutputDataReceived;
                WebUIProcess.BeginOutputReadLine();
                connectionName = webUIParameters.ConnectionName;
                // Returns only when the pipe session ends; ExecuteWebUIActions then acts on
                // whatever was collected.
                await CreateConnection(connectionName);
                ExecuteWebUIActions();
            }
            catch (Exception ex)
            {
                // A failure anywhere above skips ExecuteWebUIActions, so no preferences are
                // written and no exchange is loaded.
                this.logger?.Error(ex);
            }
            finally
            {
                // A separate try, so a failed delete cannot stop the window from being re-enabled.
                try
                {
                    if (File.Exists(tempJsonFile))
                    {
                        File.Delete(tempJsonFile);
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex);
                }

                (this.parentWindow as MainWindow).IsHitTestVisible = true;
                applicationRegistry.container.GetRequiredService<IStorage>().Save();
            }
        }

        /// <summary>
        /// Runs on a background thread for each stdout line; the null Data that signals end of
        /// stream is filtered out.
        /// </summary>
        private void WebUIProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(e.Data))
                {
                    this.logger?.Information(e.Data, "WebUIProcess_OutputDataReceived");
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex);
            }
        }

        /// <summary>
        /// Gets the WebUI window position.
        /// </summary>
        private Tuple<double, double> GetWebUIWindowPosition()
        {
            // The preference holds "top-left" in invariant culture: "120.5-300" gives (120.5,
            // 300). A negative value such as "-10-20" splits into three parts and falls back to
            // (0, 0), as does an unparsable number, which is logged.
            try
            {
                string position = this.applicationRegistry.UserPrefCached.
                    GetUserPrefValue("WebUIWindowLocation", this.applicationRegistry.UserDetails.GetCurrentUserID());
                if (!string.IsNullOrEmpty(position))
                {
                    var top_left = position.Split('-');
                    if (top_left.Length == 2)
                    {
                        return new Tuple<double, double>(Convert.ToDouble(top_left[0], CultureInfo.InvariantCulture),
                            Convert.ToDouble(top_left[1], CultureInfo.InvariantCulture));
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex);
            }

            return new Tuple<double, double>(0, 0);
        }

        /// <summary>
        /// Gets the default WebUI project.
        /// </summary>
        private string GetDefaultWebUIProject()
        {
            // Written by ExecuteWebUIActions from the last Select action.
            return this.applicationRegistry.UserPrefCached.
                GetUserPrefValue("WebUISelectedProject", this.applicationRegistry.UserDetails.GetCurrentUserID());
        }

        /// <summary>
        /// Gets the default WebUI Folders.
        /// </summary>
        private string GetDefaultWebUIFolders()
        {
            // Written from the last Select action, or from the last AdvanceLoad when no Select
            // arrived.
            return this.applicationRegistry.UserPrefCached.
                GetUserPrefValue("WebUISelectedFolders", this.applicationRegistry.UserDetails.GetCurrentUserID());
        }


        /// <summary>
        /// Get the Connector Name.
        /// </summary>
        /// <returns>The connector name.</returns>
        private string GetConnectorName()
        {
            // Resolved from the container rather than using the parentViewModel field; returns
            // null when the container yields no view model.
            var parentViewModel = this.applicationRegistry.container.GetRequiredService<IParentViewModel>();
            string connectorName = null;
            if (parentViewModel != null)
            {
                connectorName = (parentViewModel.ViewModel as IMainViewModel).ConnectorName;
            }

            return connectorName;
        }

        private async Task CreateConnection(string connectionName)
        {
            int safeCounter = 0;
            try
            {
                // One server instance in message mode, so each ReadAsync returns a single message
                // written by the WebUI.
                this.pipeServer = new NamedPipeServerStream(connectionName, PipeDirection.InOut, 1, PipeTransmissionMode.Message);
                System.Console.WriteLine("Waiting for client connection...");
                // Wait for a client to connect
                var connectTask = this.pipeServer.WaitForConnectionAsync();
                // WaitForExit runs on a pool thread so a process that exits without connecting
                // ends the wait; the pipe is still closed in finally.
                var exitTask = Task.Run(() => this.WebUIProcess.WaitForExit());
                if (await Task.WhenAny(connectTask, exitTask) != connectTask)
                {
                    return;
                }

                // Awaiting the completed task surfaces any connection exception to the catch
                // below.
                await connectTask;
                System.Console.WriteLine("Connected to client application...");
                // Leaves on "Exit", when ProcessInputs returns false, after 1000 empty reads, or
                // on an exception; a disconnected client gives zero-byte reads, which the counter
                // eventually stops.
                while (true)
                {
                    // A new 10 MB (10,485,760 byte) buffer is allocated on every read.
                    byte[] buffer = new byte[1024 * 1024 * 10];
                    var data = await this.pipeServer.ReadAsync(buffer, 0, buffer.Length);
                    string response = Encoding.UTF8.GetString(buffer, 0, data);
                    if (response == "Exit")
                    {
                        break;
                    }
                    else if (string.IsNullOrEmpty(response))
                    {
                        safeCounter++;
                    }
                    else
                    {
                        if (!ProcessInputs(response))
                        {
                            break;
                        }
                    }

                    if (safeCounter >= 1000)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex);
            }
            finally
            {
                // Closing here releases the pipe on every path, including the early return when
                // the process exits first.
                if (pipeServer != null)
                {
                    pipeServer.Close();
                }
            }
        }

        /// Parse the data from webUI application.
        /// <param name="data">Json data from WebUI.</param>
        /// <returns>Returns false to break the exist.</returns>
        private bool ProcessInputs(string data)
        {
            // Anything without the substring "Action" is ignored, and true keeps the read loop
            // going.
            if (data == null || !data.Contains("Action"))
            {
                return true;
            }

            var consoledata = ParseConsoleData(data);
            if (consoledata == null)
            {
                this.logger?.Information(data + " is failed to parse to consoledata class.", "ProcessInputs");
                return true;
            }

            // On an advance-load request the dialog runs first; if declined, "false" is written
            // back and the session continues; if accepted, the action is recorded as AdvanceLoad,
            // the WebUI is killed and the loop ends.
            if (consoledata.Action == ActionEnum.AdvanceLoadRequest)
            {
                ExecuteAdvanceLoadExchangeEvent(consoledata.WindowHandle);
                // Result starts as true and only the parent view model can change it, so with no
                // parent view model the request counts as accepted.
                if (this.dialogResult.Result == false)
                {
                    // sending the response back to WebUI process.
                    byte[] bytes = Encoding.UTF8.GetBytes("false");
                    this.pipeServer.Write(bytes, 0, bytes.Length);
                }

                if (this.dialogResult.Result == true)
                {
                    consoledata.Action = ActionEnum.AdvanceLoad;
                    consoleActionData.Add(consoledata);
                    this.WebUIProcess.Kill();
                    return false;
                }
            }
            else
            {
                // Duplicates are kept; ExecuteWebUIActions uses only the last action of each kind.
                consoleActionData.Add(consoledata);
            }

            return true;
        }

        /// <summary>
        /// Executes the advanced load exchange event.
        /// </summary>
        private void ExecuteAdvanceLoadExchangeEvent(int windowHandle)
        {
            // Carries the window handle sent in the WebUI message.
            this.dialogResult = new DialogResult() { Result = true, ConnectorUIWindowHandle = windowHandle };
            this.parentViewModel?.AdvanceLoadExchangeAction(this.dialogResult);
        }

        /// <summary>
        /// Deserialize the raw data stream to ConsoleData.
        /// </summary>
        /// <param name="data">The raw data stream.</param>
        /// <returns>Console data.</returns>
        private ConsoleData ParseConsoleData(string data)
        {
            // Empty input or a parse exception yields null, which ProcessInputs logs before
            // reading on.
            ConsoleData parseData = null;
            if (string.IsNullOrEmpty(data))
            {
                return parseData;
            }

            try
            {
                parseData = new ConsoleData().Read(data);
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex);
            }

            return parseData;
        }

        /// <summary>
        /// Execute the actions based on the data from WebUI.
        /// </summary>
        private void ExecuteWebUIActions()
        {
            if (consoleActionData == null)
            {
                return;
            }

            var userId = this.applicationRegistry.UserDetails.GetCurrentUserID();
            // A Select action wins: its project and folders are both stored, and only when no
            // Select exists do the folders come from the last AdvanceLoad.
            var webLoadaction = consoleActionData.LastOrDefault(n => n.Action == ActionEnum.Select);
            if (webLoadaction != null)
            {
                this.applicationRegistry.UserPrefCached.WriteSettinginUserPref("WebUISelectedProject", webLoadaction.Project, userId);
                this.applicationRegistry.UserPrefCached.WriteSettinginUserPref("WebUISelectedFolders", webLoadaction.SelectedFolders, userId);
            }
            else
            {
                var advanceLoadAction = consoleActionData.LastOrDefault(n => n.Action == ActionEnum.AdvanceLoad);
                if (advanceLoadAction != null)
                {
                    this.applicationRegistry.UserPrefCached.WriteSettinginUserPref("WebUISelectedFolders", advanceLoadAction.SelectedFolders, userId);
                }
            }

            // Stored as "top-left" in invariant culture, e.g. Top 120.5 and Left 300 give
            // "120.5-300", the format GetWebUIWindowPosition parses.
            var webLocationUpdateAction = consoleActionData.LastOrDefault(n => n.Action == ActionEnum.WindowChange);
            if (webLocationUpdateAction != null)
            {
                string data = webLocationUpdateAction.Top.ToString(CultureInfo.InvariantCulture)
                    + "-" + webLocationUpdateAction.Left.ToString(CultureInfo.InvariantCulture);
                this.applicationRegistry.UserPrefCached.WriteSettinginUserPref("WebUIWindowLocation", data, userId);
            }

            // Whichever of AdvanceLoad or Load arrived last is the one loaded.
            var webDataLoadAction = consoleActionData.LastOrDefault(n => n.Action == ActionEnum.AdvanceLoad || 
                n.Action == ActionEnum.Load);
            if(webDataLoadAction != null)
            {
                // All three ids are required; if any is missing, nothing is loaded and an error is
                // logged.
                if(!string.IsNullOrEmpty(webDataLoadAction.ExchangeId) && 
                    !string.IsNullOrEmpty(webDataLoadAction.CollectionId) &&
                    !string.IsNullOrEmpty(webDataLoadAction.HubId))
                {
                    DataExchangeIdentifier dataExchangeIdentifier = new DataExchangeIdentifier();
                    dataExchangeIdentifier.CollectionId = webDataLoadAction.CollectionId;
                    dataExchangeIdentifier.ExchangeId = webDataLoadAction.ExchangeId;
                    dataExchangeIdentifier.HubId = webDataLoadAction.HubId;
                    this.readOnlyBrowserViewModel?.GetExchangeDetails(dataExchangeIdentifier);
                    // The update-event subscription happens only when Constants.EventingStatus
                    // equals "ON", ignoring case.
                    if(string.Equals(Constants.EventingStatus, "ON", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.eventsController.SubscribeToExchangeUpdateEvent(dataExchangeIdentifier.ExchangeId);
                    }
                }
                else
                {
                    this.logger.Error("ExchangeId/CollectionId/HubId is not found.", "ExecuteWebUIActions");
                }
            }
        }
    }
}
