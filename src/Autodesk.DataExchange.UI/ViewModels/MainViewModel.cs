/*
 * Drives the main exchange list panel. It loads exchanges into Items and wires each list item's
 * triggers back to its own create, update, delete, load-latest and selection handlers. It also
 * feeds project and folder data, through a per-user storage cache, to the create-exchange and
 * folder-selection view models. Most user operations run inside a SessionManager session that is
 * started, marked aborted or failed, and stopped in a finally block, followed by a check for a
 * skipped-element report. InitializeDependencies must run after construction to build the commands
 * and subscribe to child view-model events. IsExchangeLoading and the panel-visibility flags are
 * shared state that many methods toggle and several computed properties derive from.
 */
using Autodesk.DataExchange.ADPAnalytics;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using static Autodesk.DataExchange.UI.ViewModels.Delegates;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Resiliency;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Application = System.Windows.Application;
using Autodesk.DataExchange.Insights.SessionManager;
using Constants = Autodesk.DataExchange.Core.Models.Constants;



namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// Members used here but not declared in this class come from MainViewBaseViewModel. These
    /// include Items, ExchangeReader, hostingProvider, logger, DisplayMessage, ProgressMessage,
    /// LoggedinUserID and ProjectList.
    /// </summary>
    internal class MainViewModel : MainViewBaseViewModel, IMainViewModel
    {
        /// <summary>
        /// Assembly version of this library as text. It is null if any step of the lookup returns
        /// null, and it is reported through AddConnectorDetails.
        /// </summary>
        private static readonly string SdkVersion = Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString();
        /// <summary>
        /// Target framework name of the entry assembly, not of this library, so it reflects the
        /// host process. It is null when there is no entry assembly or the attribute is absent.
        /// </summary>
        private static readonly string DotNetVersion = Assembly.GetEntryAssembly()?.GetCustomAttribute<TargetFrameworkAttribute>()?.FrameworkName;

        /// <summary>
        /// Raised with a null sender and null args at the end of a successful GetExchangesAsync
        /// run, after Items has been repopulated.
        /// </summary>
        internal event EventHandler ExchangesLoaded;
        /// <summary>
        /// Shared client wrapper whose GetInstance result FetchRegisteredLatestConnectorVersions
        /// uses for the connector version lookup.
        /// </summary>
        private readonly CustomHttpClient customHttpClient = new CustomHttpClient("", null);

        /// <summary>
        /// While true, the IsExchangeLoading setter ignores new values but still raises its change
        /// notifications.
        /// </summary>
        private bool lockLoadingStatus = false;
        private bool isShowHelpPop;
        private String revitFileName = String.Empty;
        private List<Lookup<String>> helpItemsList;
        private bool isAnythingSelected;
        private bool isCreatExchangeControlLoaded = false;
        private bool isExchangeLoading = false;
        private bool isSelectFolderControlLoaded = false;
        private bool isLogViewControlLoaded = false;
        /// <summary>
        /// Resolved in every application mode and used for listing, selecting, viewing and copying
        /// links.
        /// </summary>
        private readonly IExchange exchange;
        /// <summary>
        /// Left null in ReadOnly mode, because the constructor only resolves it in the other modes.
        /// The create, update and delete paths dereference it.
        /// </summary>
        private readonly IExchangeWriter exchangeWriter;
        /// <summary>
        /// Id of the most recent GetExchangesAsync search. A run whose own id no longer matches
        /// this field discards its results.
        /// </summary>
        private String searchId = string.Empty;
        private bool noAccDocAccess;
        private Lookup<String> selectedHelpItem;
        private object uIElementCreateExchange;
        private object uIElementReadOnlyBrowserExchange;
        private object uIElementFolderSelection;
        private object uIElementLoggerView;
        /// <summary>
        /// Process-wide session tracker obtained from SessionManager.GetInstance. Every Start/Stop
        /// pair in this class goes through it.
        /// </summary>
        private SessionManager sessionManager;
        private string connectorName;
        private string connectorVersion;

        /// <summary>
        /// Invoked by CreateExchangeCommand. InitializeDependencies binds the delegate as it is at
        /// that call, so handlers must be attached before then.
        /// </summary>
        public event SyncArgsEventHandler ShowExchangeViewTrigger;

        /// <summary>
        /// Raised with the list of selected exchange IDs, and only when at least one item is
        /// selected.
        /// </summary>
        public event SyncArgsEventHandler ExchangeSelectionChangedEvent;

        public override event SyncArgsEventHandler ReadOnlyBrowserExchangeViewTrigger;

        /// <summary>
        /// Raised with a null argument by the Notifications help entry.
        /// </summary>
        public event SyncArgsEventHandler ShowLoggerViewTrigger;

        public RelayCommand<object> CreateExchangeCommand { get; set; }
        public RelayCommand<object> ReadOnlyBrowserExchangeCommand { get; set; }
        public RelayCommand<object> RefreshCommand { get; set; }
        public RelayCommand<object> HelpItemClickedCommand { get; set; }
        public RelayCommand<object> HelpButtonCommand { get; set; }
        /// <summary>
        /// Runs MainViewLoadedAction, which loads the exchange list and checks for connector
        /// updates.
        /// </summary>
        public ICommand MainViewLoadedCommand { get; set; }
        public ICommand ExchangeItemSelectionChangedEventCommand { get; set; }

        public ICommand VersionUpdateDownloadLinkClickedCommand { get; set; }

        /// <summary>
        /// True only after GetACCProjectAsync has copied the project list into the folder-selection
        /// view model. It is reset to false at the start of each load and on failure.
        /// </summary>
        public bool IsProjectsLoaded { get; set; } = false;

        /// <summary>
        /// Holds whatever view object the host assigns for the create-exchange panel. The setter
        /// stores it and notifies bindings; the three view properties below follow the same
        /// pattern.
        /// </summary>
        public object CreateExchangeView
        {
            get => uIElementCreateExchange;
            set
            {
                this.uIElementCreateExchange = value;
                OnPropertyChanged(nameof(CreateExchangeView));
            }
        }

        public object ReadOnlyBrowserExchangeView
        {
            get => uIElementReadOnlyBrowserExchange;
            set
            {
                this.uIElementReadOnlyBrowserExchange = value;
                OnPropertyChanged(nameof(ReadOnlyBrowserExchangeView));
            }
        }

        public ICreateExchangeViewModel CreateExchangeViewModel { get; set; }

        public object FolderSelectionView
        {
            get => uIElementFolderSelection;
            set
            {
                this.uIElementFolderSelection = value;
                OnPropertyChanged(nameof(FolderSelectionView));
            }
        }

        public object LoggerView
        {
            get => uIElementLoggerView;
            set
            {
                this.uIElementLoggerView = value;
                OnPropertyChanged(nameof(LoggerView));
            }
        }

        public bool IsShowHelpPop
        {
            get
            {
                return isShowHelpPop;
            }
            set
            {
                isShowHelpPop = value;
                OnPropertyChanged(nameof(IsShowHelpPop));
            }
        }

        public ICommand GetExchangesCommand { get; set; }

        public List<Lookup<string>> HelpItemList
        {
            get
            {
                return helpItemsList;
            }
            set
            {
                helpItemsList = value;
                OnPropertyChanged(nameof(HelpItemList));
            }
        }

        public bool IsAnythingSelected
        {
            get
            {
                return this.isAnythingSelected;
            }
            set
            {
                this.isAnythingSelected = value;
                OnPropertyChanged(nameof(IsAnythingSelected));
            }
        }

        /// <summary>
        /// Showing or hiding the create-exchange panel also changes IsOtherControlLoaded and
        /// IsShowHelp, so the setter notifies those too.
        /// </summary>
        public bool IsCreatExchangeControlLoaded
        {
            get
            {
                return this.isCreatExchangeControlLoaded;
            }
            set
            {
                this.isCreatExchangeControlLoaded = value;
                OnPropertyChanged(nameof(IsCreatExchangeControlLoaded));
                OnPropertyChanged(nameof(IsOtherControlLoaded));
                OnPropertyChanged(nameof(IsShowHelp));
            }
        }

        /// <summary>
        /// Raises notifications for the three properties computed from the loading flag, so the
        /// list, the empty-state text and the create link refresh together.
        /// </summary>
        public override bool IsExchangeLoading
        {
            get
            {
                return this.isExchangeLoading;
            }
            set
            {
                // The notifications below fire even when the lock rejects the value, so bindings
                // re-read an unchanged flag.
                if (!lockLoadingStatus)
                {
                    this.isExchangeLoading = value;
                }
                OnPropertyChanged(nameof(IsExchangeLoading));
                OnPropertyChanged(nameof(IsZeroDocPresent));
                OnPropertyChanged(nameof(IsCreateExchangeLinkVisible));
                OnPropertyChanged(nameof(IsExchangePresent));
            }
        }

        /// <summary>
        /// At most one of this and IsZeroDocPresent is true. Both are false while loading or when
        /// Items is null.
        /// </summary>
        public bool IsExchangePresent
        {
            get
            {
                return Items != null && Items.Count != 0 && !IsExchangeLoading;
            }
        }

        /// <summary>
        /// Example: an empty Items with IsExchangeLoading false gives true. The same empty list
        /// during a load gives false, so the empty state is not shown while fetching.
        /// </summary>
        public override bool IsZeroDocPresent
        {
            get
            {
                return Items != null && Items.Count == 0 && !IsExchangeLoading;
            }
        }

        /// <summary>
        /// The create link appears on an empty list in every mode except ReadOnly, where no
        /// IExchangeWriter is resolved.
        /// </summary>
        public override bool IsCreateExchangeLinkVisible => IsZeroDocPresent && ApplicationRegistry.Utilities.ApplicationMode != ApplicationMode.ReadOnly;

        public bool IsOtherControlLoaded
        {
            get
            {
                // Any of the four states counts here, including the no-document-access state.
                return IsSelectFolderControlLoaded || IsCreatExchangeControlLoaded || NoAccDocAccess || IsLogViewControlLoaded;
            }
        }

        public override bool IsSelectFolderControlLoaded
        {
            get
            {
                return this.isSelectFolderControlLoaded;
            }
            set
            {
                this.isSelectFolderControlLoaded = value;
                OnPropertyChanged(nameof(IsSelectFolderControlLoaded));
                OnPropertyChanged(nameof(IsOtherControlLoaded));
                OnPropertyChanged(nameof(IsShowHelp));
            }
        }

        /// <summary>
        /// Unlike IsOtherControlLoaded, this ignores NoAccDocAccess. With no document access and no
        /// panel open, help stays visible while IsOtherControlLoaded is true.
        /// </summary>
        public bool IsShowHelp
        {
            get
            {
                if (IsSelectFolderControlLoaded || IsCreatExchangeControlLoaded || IsLogViewControlLoaded)
                {
                    return false;
                }

                return true;
            }
        }

        public bool NoAccDocAccess
        {
            get
            {
                return this.noAccDocAccess;
            }
            set
            {
                this.noAccDocAccess = value;
                OnPropertyChanged(nameof(NoAccDocAccess));
                OnPropertyChanged(nameof(IsOtherControlLoaded));
                OnPropertyChanged(nameof(IsShowHelp));
            }
        }

        public string RevitFileName
        {
            get
            {
                return revitFileName;
            }
            set
            {
                revitFileName = value;
                OnPropertyChanged(nameof(RevitFileName));
            }
        }

        public string ConnectorName
        {
            get
            {
                return connectorName;
            }
            set
            {
                connectorName = value;
                OnPropertyChanged(nameof(ConnectorName));
            }
        }

        public string ConnectorVersion
        {
            get
            {
                return connectorVersion;
            }
            set
            {
                connectorVersion = value;
                OnPropertyChanged(nameof(ConnectorVersion));
            }
        }

        public String SelectedFolderPath { get; set; }

        public Lookup<string> SelectedHelpItem
        {
            get
            {
                return selectedHelpItem;
            }
            set
            {
                selectedHelpItem = value;
                OnPropertyChanged(nameof(SelectedHelpItem));
            }
        }

        public bool IsLogViewControlLoaded
        {
            get
            {
                return this.isLogViewControlLoaded;
            }
            set
            {
                this.isLogViewControlLoaded = value;
                OnPropertyChanged(nameof(IsLogViewControlLoaded));
                OnPropertyChanged(nameof(IsOtherControlLoaded));
                OnPropertyChanged(nameof(IsShowHelp));
            }
        }

        /// <summary>
        /// These host-supplied identity values go into the feedback link query and the connector
        /// detail list.
        /// </summary>
        public string HostingProductID { get; set; }
        public string HostingProductVersion { get; set; }
        public string ClientID { get; set; }
        public string FeedBackURL { get; set; }

        /// <summary>
        /// Resolved with GetService, so it is null when no IAdpAnalytics is registered.
        /// </summary>
        internal IAdpAnalytics AdpAnalytics { get; private set; }

        /// <summary>
        /// Host-supplied fallback used by GetLatestConnectorVersionInfo when the registered version
        /// list has no entry named ConnectorName. When the callback is null, no version info is
        /// found.
        /// </summary>
        public Func<Task<ConnectorVersionInfo>> ConnectorLatestVersionCallback { get; set; }

        /// <summary>
        /// Resolves services according to ApplicationMode: WriteOnly skips the read-only browser
        /// view model and ReadOnly skips the writer, leaving those references null. Commands and
        /// child view-model subscriptions are not set up here; InitializeDependencies does that.
        /// </summary>
        public MainViewModel(ICreateExchangeViewModel createExchangeViewModel, ApplicationRegistry applicationRegistry) : base(applicationRegistry)
        {
            this.CreateExchangeViewModel = createExchangeViewModel;

            if (this.ApplicationRegistry.Utilities.ApplicationMode != ApplicationMode.WriteOnly)
            {
                this.ReadOnlyBrowserViewModel = this.ApplicationRegistry.container.GetRequiredService<IReadOnlyBrowserViewModel>();
            }

            // Goes through the setter, so the IsOtherControlLoaded and IsShowHelp notifications
            // fire at construction.
            IsSelectFolderControlLoaded = false;
            exchange = this.ApplicationRegistry.container.GetRequiredService<IExchange>();
            LoggedinUserID = this.ApplicationRegistry.UserDetails.GetCurrentUserID();
            if (this.ApplicationRegistry.Utilities.ApplicationMode != ApplicationMode.ReadOnly)
            {
                exchangeWriter = this.ApplicationRegistry.container.GetRequiredService<IExchangeWriter>();
            }

            AdpAnalytics = this.ApplicationRegistry.container.GetService<IAdpAnalytics>();
            sessionManager = SessionManager.GetInstance();
        }
        /// <summary>
        /// Creates a new exchange in the given folder, adds it to Items, and runs the first update
        /// through UpdateExchangeAsync with isFromCreateExchange set, all under a CreateExchange
        /// session. Failures are logged, recorded on the session and rethrown for
        /// CreateExchangeAsync to turn into messages.
        /// </summary>
        public async Task CreateExchangesAsync(String title, FolderInfo folderInfo)
        {
            // The writer's token is fetched here and released in the finally block. The create
            // call and the following update therefore share one cancellation scope, because the
            // token is passed on to UpdateExchangeAsync.
            CancellationToken cancellationToken = (exchangeWriter as BaseExchangeModel).GetCancellationToken();
            logger.Information("CreateExchange Token start: " + cancellationToken.GetHashCode(), nameof(CreateExchangesAsync));

            {
                IExchangeListItemViewModel exVM = null;
                string sessionId = null;
                try
                {
                    sessionId = sessionManager.StartSession(OperationType.CreateExchange);
                    ExchangeInput exchangeInput = new ExchangeInput()
                    {
                        ExchangeTitle = title,
                        ExchangeDescription = string.Empty,
                        ProjectID = folderInfo.ProjectId,
                        ProjectName = folderInfo.ProjectName,
                        FolderID = folderInfo.FolderId,
                        HubId = folderInfo.HubId,
                        HubRegion = folderInfo.HubRegion,
                        ProjectType = folderInfo.ProjectType
                    };

                    // Turned on before any remote call so the list shows progress. It is cleared
                    // by UpdateExchangeAsync's finally or by the outer catch here.
                    IsExchangeLoading = true;
                    ProgressMessage = Resources.Properties.Resources.CreatingExchange;


                    // When the folder carries no project type, it is looked up from the hosting
                    // provider and this call blocks until the lookup returns. A missing project
                    // name is filled from the same result, falling back to an empty string.
                    if (exchangeInput.ProjectType == null)
                    {
                        var projectinfo = Task.Run(async () => await hostingProvider.GetProjectInformationAsync(exchangeInput.HubId, exchangeInput.ProjectID)).Result;
                        exchangeInput.ProjectType = projectinfo?.ProjectType;
                        if (string.IsNullOrEmpty(exchangeInput.ProjectName)) exchangeInput.ProjectName = projectinfo?.ProjectName ?? string.Empty;
                    }

                    Autodesk.DataExchange.Core.Models.DataExchange dataExchange = null;
                    try
                    {

                        dataExchange = await exchangeWriter.CreateExchangeAsync(exchangeInput, cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        // dataExchange is still null here when the create call itself threw.
                        // ExchangeId and CollectionId are then recorded as null, and only the
                        // folder and hub fields identify the attempt.
                        sessionManager.SetCurrentSessionExchangeInfos(new[]
                        {
                            new ExchangeInfo()
                            {
                                ExchangeId = dataExchange?.ExchangeID,
                                CollectionId = dataExchange?.CollectionID,
                                FolderId = folderInfo.FolderId,
                                HubId = folderInfo.HubId,
                                HubRegion = folderInfo.HubRegion
                            }
                        });
                        sessionManager.SetCurrentSessionAsFailed(ex);
                        throw;
                    }

                    // A null result skips list insertion and the update step without raising an
                    // error.
                    if (dataExchange != null)
                    {
                        String timeString = GetTimeString(dataExchange.Updated);
                        exVM = ApplicationRegistry.container.GetRequiredService<IExchangeListItemViewModel>();
                        exVM.ContainerID = dataExchange.CollectionID;
                        exVM.ExchangeID = dataExchange.ExchangeID;
                        exVM.Name = dataExchange.ExchangeTitle;
                        exVM.Description = dataExchange.ExchangeDescription;
                        // LastModifiedDate is a display string such as "Last Updated : 5 minutes
                        // ago", while LastModified keeps the raw timestamp.
                        exVM.LastModifiedDate = "Last Updated : " + timeString;
                        exVM.LastModified = dataExchange.Updated;
                        exVM.FileURN = dataExchange.FileURN;
                        exVM.FolderURN = dataExchange.FolderURN;
                        exVM.FolderTitle = folderInfo.FolderName;
                        exVM.ProjectURN = dataExchange.ProjectURN;
                        exVM.ProjectName = dataExchange.ProjectName;

                        // Falls back to the project name cached with the project's folders. The
                        // name is empty if that project's folders were never cached.
                        if (String.IsNullOrEmpty(exVM.ProjectName))
                            exVM.ProjectName = GetProjectName(dataExchange.ProjectURN);

                        exVM.ProjectType = dataExchange.ProjectType;
                        exVM.IsUpdateEnabled = dataExchange.IsValid;
                        exVM.CreatedDateTime = dataExchange.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                        exVM.FileVersion = dataExchange.FileVersionId;
                        // ToDictionary gives the list item its own dictionary built from the
                        // attribute pairs.
                        exVM.Attributes = dataExchange.Attributes.ToDictionary(n => n.Key, n => n.Value);
                        exVM.FolderPath = dataExchange.FolderPath;
                        exVM.SchemaNamespace = dataExchange.SchemaNamespace;
                        exVM.HubRegion = folderInfo.HubRegion;
                        exVM.ExchangeThumbnail = dataExchange.ExchangeThumbnail;
                        exVM.HubId = folderInfo.HubId;
                        exVM.ExchangeThumbnail = dataExchange.ExchangeThumbnail;
                        exVM.CreatedBy = dataExchange.CreatedBy;
                        exVM.LastModifiedBy = dataExchange.UpdatedBy;

                        // These subscriptions route each list item's actions back to this view
                        // model. GetExchangesAsync wires the same set for loaded items.
                        exVM.ItemCheckTrigger += new SyncEventHandler(TriggerItemCheck);
                        exVM.UpdateExchangeTrigger += new ExchangeListItemUpdateEventHandler(UpdateExchange);
                        exVM.DeleteExchangeTrigger += new ExchangeListItemEventHandler(DeleteExchange);
                        exVM.SelectElementsTrigger += new AsyncArgsEventHandler(SelectElements);
                        exVM.DeleteMultipleExchangesTrigger += new SyncEventHandler(DeleteSelectedExchanges);
                        exVM.ViewExchangeActionTrigger += new ExchangeListItemEventHandler(ViewExchange);
                        exVM.CopyExchangeActionTrigger += new ExchangeListItemEventHandler(CopyExchangeLink);
                        exVM.UnloadExchangeActionTrigger += new UnloadExchangeEventHandler(UnloadExchange);
                        exVM.GetLatestExchangeDetailsTrigger += new ExchangeListItemEventHandler(GetLatestExchangeDetailsEventHandler);
                        exVM.GetSelectedItemCount += new ItemCountEventHandler(ItemsSelected);
                        exVM.ClearSelection += new SyncEventHandler(ClearSelection);
                        // Replaces the session's exchange info with the created IDs now that they
                        // are known.
                        sessionManager.SetCurrentSessionExchangeInfos(new[]
                        {
                            new ExchangeInfo()
                            {
                                ExchangeId = dataExchange.ExchangeID,
                                CollectionId = dataExchange.CollectionID,
                            }
                        });

                        try
                        {
                            // The add and the first update run on the parent window's dispatcher
                            // because Items is bound to the UI. InvokeAsync with an async lambda
                            // yields an operation whose result is the inner task. Unwrap makes the
                            // await wait for that inner task to finish, not just for it to start.
                            await this.ApplicationRegistry.Utilities.ParentWindowDispatcher.InvokeAsync(async () =>
                            {
                                Items.Add(exVM);
                                await UpdateExchangeAsync(exVM, true, cancellationToken);
                            }).Task.Unwrap();
                        }
                        catch (ViewableGenerationException)
                        {
                            // A viewable-generation failure is rethrown without deleting, so the
                            // created exchange stays in the list.
                            throw;
                        }
                        catch (OperationCanceledException)
                        {
                            // A cancelled first update removes the half-created exchange from the
                            // server and the list before rethrowing.
                            DeleteExchangeWithoutConfirmation(exVM);
                            throw;
                        }
                        catch (AggregateException exception)
                        {
                            // An aggregate that wraps a viewable failure is treated like a direct
                            // one and keeps the exchange. Any other aggregate deletes it and shows
                            // its message.
                            if (exception.InnerExceptions?.Any(n => n is ViewableGenerationException) == true)
                            {
                                throw;
                            }

                            DeleteExchangeWithoutConfirmation(exVM);
                            DisplayMessage(exception.Message, NotificationType.Error);
                            throw;
                        }

                        catch (System.Exception exception)
                        {
                            DeleteExchangeWithoutConfirmation(exVM);
                            DisplayMessage(exception.Message, NotificationType.Error);
                            throw;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Every failure, including those already handled above, passes through here.
                    // The loading flag is cleared, the error is logged and the session is marked
                    // failed before rethrowing.
                    IsExchangeLoading = false;
                    logger.Error(ex);
                    sessionManager.SetCurrentSessionAsFailed(ex);
                    throw;
                }
                finally
                {
                    // Runs on success and failure alike. Releasing the token here ends the
                    // cancellation scope obtained at the top.
                    sessionManager.StopSession(sessionId);
                    DisplaySkippedElementsNotification();
                    (exchangeWriter as BaseExchangeModel).ReleaseCancellationToken();
                }
            }
        }

        /// <summary>
        /// Handler for a list item's delete action. It asks for confirmation, or takes the answer
        /// from DeleteExchangeSuppressUIArgs when the host supplied them, then deletes and reports.
        /// A declined confirmation ends the session as aborted rather than failed.
        /// </summary>
        public void DeleteExchange(IExchangeListItemViewModel item)
        {
            bool userResponse = false;
            bool isAborted = false;

            string sessionId = null;
            try
            {
                sessionId = sessionManager.StartSession(OperationType.DeleteExchange, GetInfoFromExchangeItem(item));
                String message = Resources.Properties.Resources.DeleteExchangeMessage;
                String title = Resources.Properties.Resources.DeleteExchangeMessageTitle;
                // A null result means no suppression was configured, in which case the
                // confirmation dialog is shown.
                DeleteExchangeSuppressUIArgs deleteExchangeSuppressUIArgs = GetSuppressUIArgs<DeleteExchangeSuppressUIArgs>();

                if (deleteExchangeSuppressUIArgs == null)
                {
                    userResponse = ApplicationRegistry.Utilities.ParentViewModel.ShowDeleteConfirmationMessage(message, title);

                }
                else
                {
                    userResponse = deleteExchangeSuppressUIArgs.ShowConfirmationMessage;
                }
                if (userResponse != true)
                {
                    return;
                }
                DeleteExchangeWithoutConfirmation(item);
                DisplayMessage(Resources.Properties.Resources.ExchangeDeleted, NotificationType.Info);
            }
            catch (Exception ef)
            {
                logger.Error(ef);
                sessionManager.SetCurrentSessionAsFailed(ef);
                isAborted = true;
                DisplayMessage(Resources.Properties.Resources.ExchangeDeleteFailed, NotificationType.Error);
            }
            finally
            {
                // Trace: the user declines, so userResponse and isAborted are both false and the
                // session is marked aborted. The user accepts, so there is no abort mark. An
                // exception sets isAborted, so the session stays marked failed.
                if (!userResponse && !isAborted) sessionManager.SetCurrentSessionAsAbortedByConnector("Aborted");
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        /// <summary>
        /// Selects in the host every checked exchange plus the one passed as the parameter.
        /// Example: checked items A and B with parameter B give A, B, B, which Distinct reduces to
        /// A, B. Errors are logged and reported as false.
        /// </summary>
        public async Task<bool> SelectElements(object parameter)
        {
            try
            {
                var selectedExVM = Items.Where(n => n.IsSelected).Select(n => n.ExchangeItem.ExchangeID).ToList();
                String selectedExID = Convert.ToString(parameter);
                selectedExVM.Add(selectedExID);
                selectedExVM = selectedExVM.Distinct().ToList();
                await exchange.SelectElementsAsync(selectedExVM);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Deletes without asking. The writer deletion is awaited, the hosting-side deletion runs
        /// on a background task, and the item is removed from Items on the UI dispatcher.
        /// Exceptions are logged and swallowed, so if the writer call throws, the item stays in the
        /// list.
        /// </summary>
        public async Task DeleteExchangeWithoutConfirmation(IExchangeListItemViewModel item)
        {
            try
            {
                await exchangeWriter.DeleteExchangeAsync(item.ExchangeItem);
                _ = Task.Run(async () => { await hostingProvider.DeleteExchangeAsync(item.ProjectURN, item.FileURN); });
                this.ApplicationRegistry.Utilities.ParentWindowDispatcher.Invoke(() => { Items.Remove(item); });
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        public void ViewExchange(IExchangeListItemViewModel item)
        {
            exchange.ViewExchangeAsync(item.ExchangeItem);
        }

        public void CopyExchangeLink(IExchangeListItemViewModel item)
        {
            exchange.CopyExchangeLinkAsync(item.ExchangeItem);
        }

        /// <summary>
        /// async void entry point for a list item's load-latest action, so it catches everything
        /// itself. If the folder or file is found deleted, the item is removed and the user is
        /// told. Otherwise GetLatestExchangeDetailsAsync refreshes the item with isLoadLatest set,
        /// so a failure does not drop it.
        /// </summary>
        public async void GetLatestExchangeDetailsEventHandler(IExchangeListItemViewModel item)
        {
            string sessionId = null;
            try
            {
                sessionId = sessionManager.StartSession(OperationType.LoadLatestExchange, GetInfoFromExchangeItem(item));
                // Blocks on the deletion check, which itself makes blocking hosting-provider
                // calls.
                if (IsExchangeDeletedAsync(item.FileURN, item.FolderURN, item.ProjectURN).Result)
                {
                    PopupExchangeDeleted();
                    this.ApplicationRegistry.Utilities.ParentWindowDispatcher.Invoke(() => { Items.Remove(item); });
                    return;
                }

                // Uses the reader's cancellation token when ExchangeReader derives from
                // BaseExchangeModel, otherwise a token that never cancels.
                CancellationToken cancellationToken = (ExchangeReader as BaseExchangeModel)?.GetCancellationToken() ?? CancellationToken.None;
                await GetLatestExchangeDetailsAsync(item, cancellationToken, isLoadLatest: true);
                DisplayMessage(Resources.Properties.Resources.ExchangeLoadLatest, NotificationType.Info);
            }
            catch (ValidationFailedException ex)
            {
                // A validation refusal ends the session as aborted and, unlike other failures,
                // shows no error message.
                logger.Error(ex);
                sessionManager.SetCurrentSessionAsAbortedByConnector("Aborted");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                sessionManager.SetCurrentSessionAsFailed(ex);
                DisplayMessage(Resources.Properties.Resources.ExchangeLoadLatestFailed, NotificationType.Error);
            }
            finally
            {
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        /// <summary>
        /// Runs the reader's validation, lets the reader fetch the latest data for the item, clears
        /// its update-available badge, and then refreshes the thumbnail from hosting metadata. On
        /// any failure the item is removed from Items unless isLoadLatest is true, and the
        /// exception is rethrown. IsExchangeLoading is cleared at the end in every case.
        /// </summary>
        public async Task GetLatestExchangeDetailsAsync(IExchangeListItemViewModel item, CancellationToken cancellationToken, bool isLoadLatest = false)
        {
            try
            {
                if (!await ExchangeReader.ValidateGetLatestExchangeDetailsAsync())
                {
                    // Thrown as ValidationFailedException so callers can end the session as
                    // aborted instead of failed.
                    throw new ValidationFailedException("Validation failed.", ValidationContext.CustomValidation);
                }

                await ExchangeReader.OnGetLatestExchangeDataAction(item.ExchangeItem, cancellationToken);
                // Cleared only after the reader's fetch succeeds, so a failed fetch keeps the
                // badge.
                item.IsUpdateAvailable = false;

                IsExchangeLoading = true;
                ILogger logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
                ExchangeMetaData dxMetaData = await hostingProvider.GetExchangeMetaDataAsync(item.ProjectURN, item.FileURN);
                if (dxMetaData != null)
                {
                    // Only an actual Image is saved. The item's thumbnail becomes whatever
                    // SaveExchangeThumbnail returns for this exchange ID.
                    if (dxMetaData.ThumbnailsImage is Image exchangeThumbnail)
                    {
                        item.ExchangeThumbnail = ApplicationRegistry.Utilities.SaveExchangeThumbnail(ApplicationBasePath, item.ExchangeID, exchangeThumbnail);
                    }
                }
            }
            catch (Exception ex)
            {
                // LoadExchangeAsync calls this with the default false, so a freshly added item
                // that fails to load is taken back out. The load-latest handler passes true to
                // keep an existing item.
                if (!isLoadLatest)
                {
                    Items.Remove(item);
                }
                logger.Error(ex);
                throw;
            }
            finally
            {
                IsExchangeLoading = false;
            }
        }

        /// <summary>
        /// Asks once for all items, then deletes them one by one, each in its own DeleteExchange
        /// session. The first failure stops the loop: that item's session is marked failed and
        /// stopped, later items stay in place, and earlier deletions stand.
        /// </summary>
        public async Task DeleteExchanges(List<IExchangeListItemViewModel> items)
        {

            String message = Resources.Properties.Resources.DeleteExchangesMessage;
            String title = Resources.Properties.Resources.DeleteExchangeMessageTitle;
            string sessionId = null;

            try
            {
                if (this.ApplicationRegistry.Utilities.ParentViewModel.ShowDeleteConfirmationMessage(message, title) == false)
                { return; }
                foreach (var exchange in items)
                {
                    sessionId = sessionManager.StartSession(OperationType.DeleteExchange, GetInfoFromExchangeItem(exchange));
                    await exchangeWriter.DeleteExchangeAsync(exchange.ExchangeItem);
                    // The foreach variable is a fresh variable per iteration, so each background
                    // hosting deletion uses its own item.
                    _ = Task.Run(async () => { await hostingProvider.DeleteExchangeAsync(exchange.ProjectURN, exchange.FileURN); });
                    this.ApplicationRegistry.Utilities.ParentWindowDispatcher.Invoke(() => { Items.Remove(exchange); });
                    sessionManager.StopSession(sessionId);
                    DisplaySkippedElementsNotification();
                }
                DisplayMessage(Resources.Properties.Resources.ExchangesDeleted, NotificationType.Info);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                DisplayMessage(Resources.Properties.Resources.ExchangeDeleteFailed, NotificationType.Error);
                sessionManager.SetCurrentSessionAsFailed(ex);
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        public void DeleteSelectedExchanges()
        {
            // Collects the currently checked items and hands them to DeleteExchanges, which does
            // its own confirmation.
            List<IExchangeListItemViewModel> selectedItems = Items.Where(n => n.IsSelected).ToList();
            DeleteExchanges(selectedItems);
        }

        /// <summary>
        /// Fills ProjectList and the folder-selection project list from the per-user cache,
        /// refetching hubs and projects when needed. It also picks which project to preselect and
        /// sets the no-access flags. Errors are logged and leave IsProjectsLoaded false.
        /// </summary>
        public override async Task GetACCProjectAsync()
        {
            IsProjectsLoaded = false;

            try
            {
                CreateExchangeViewModel.FolderSelectionViewModel.IsLoading = true;

                if (ProjectList != null)
                {
                    ProjectList.Clear();
                }

                Autodesk.DataExchange.Core.Interface.IStorage cache = this.ApplicationRegistry.container.GetRequiredService<Autodesk.DataExchange.Core.Interface.IStorage>();
                // The cache key joins a fixed prefix with the user ID, so different signed-in
                // users do not share project lists.
                var ProjectData = cache.Get<List<ProjectInfo>>("HubsProjects" + LoggedinUserID, true);
                // Refetch cases are nothing cached, an empty cached list, or the folder
                // selection's IsRefresh flag set by FolderSelectionVM_Refresh. That flag is not
                // cleared here; GetACCProjectFoldersAsync clears it.
                if (ProjectData == null || CreateExchangeViewModel.FolderSelectionViewModel.IsRefresh || ProjectData?.Count == 0)
                {
                    ProjectData = await hostingProvider.GetHubsProjectsAsync();
                    // Only a non-null result is cached, so a failed fetch is retried on the next
                    // call.
                    if (ProjectData != null)
                    {
                        cache.Add("HubsProjects" + LoggedinUserID, ProjectData);
                    }
                }
                string selectedProjectName = string.Empty;
                if (ProjectData != null)
                {
                    // A null project list, not an empty one, marks the user as having no document
                    // access. An empty list keeps NoAccDocAccess false.
                    NoAccDocAccess = false;
                    ProjectData.ForEach(ProjectList.Add);

                    if (ProjectData.Count > 0)
                    {
                        // Preselection picks the project whose ID matches the saved DefaultProject
                        // preference, else the first project. Example: a saved ID P2 with projects
                        // P1 and P2 selects P2's name; a saved ID that is no longer listed falls
                        // back to P1.
                        string defaultprojid = ApplicationRegistry.UserPrefCached.GetUserPrefValue("DefaultProject", LoggedinUserID);
                        if (string.IsNullOrEmpty(defaultprojid))
                        {
                            selectedProjectName = ProjectData[0]?.ProjectName;
                        }
                        else
                        {
                            var retrivedproj = ProjectData.Where(x => string.Equals(x.ProjectId, defaultprojid)).FirstOrDefault();
                            if (retrivedproj != null)
                            {
                                selectedProjectName = retrivedproj?.ProjectName;
                            }
                            else
                            {
                                selectedProjectName = ProjectData[0]?.ProjectName;
                            }
                        }
                    }
                }
                else
                {
                    NoAccDocAccess = true;
                }

                // populate project information
                if (CreateExchangeViewModel.FolderSelectionViewModel.ProjectList == null) CreateExchangeViewModel.FolderSelectionViewModel.ProjectList = new ObservableCollection<ProjectInfo>();
                CreateExchangeViewModel.FolderSelectionViewModel.ProjectList.Clear();
                foreach (var data in ProjectList) CreateExchangeViewModel.FolderSelectionViewModel.ProjectList.Add(data);
                // NoAccFolderAccess becomes true when the copied list is empty.
                CreateExchangeViewModel.FolderSelectionViewModel.NoAccFolderAccess = CreateExchangeViewModel.FolderSelectionViewModel.ProjectList?.Count == 0;
                // Selection is matched by project name, so when two projects share a name, the
                // first one in ProjectList wins.
                CreateExchangeViewModel.FolderSelectionViewModel.SelectedProject = ProjectList.FirstOrDefault(n => n.ProjectName == selectedProjectName);
                IsProjectsLoaded = true;
            }

            catch (Exception ex)
            {
                IsProjectsLoaded = false;
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Subscribed to the folder selection's UpdateProjectSelection event; it takes no action.
        /// </summary>
        public void UpdateProjectSelection(ProjectInfo selectedProject) { }

        /// <summary>
        /// Loads the top-level folders of the selected project from cache or the hosting provider,
        /// and builds the folder tree through GetExchangeFolders. Subfolders of a lone top-level
        /// folder are cached under a second key. Returns at once if no project is selected.
        /// </summary>
        public async Task GetACCProjectFoldersAsync()
        {
            ProjectInfo selectedProject = CreateExchangeViewModel.FolderSelectionViewModel.SelectedProject;
            if (selectedProject == null) return;

            Autodesk.DataExchange.Core.Interface.IStorage cache = this.ApplicationRegistry.container.GetRequiredService<Autodesk.DataExchange.Core.Interface.IStorage>();
            // Both keys are scoped to project and user and stored in the "folders" group.
            // GetProjectName reads the first key format to recover project names.
            var folderKey = selectedProject.ProjectId + "." + LoggedinUserID;
            var projectFilesSubFoldersKey = selectedProject.ProjectId + "." + LoggedinUserID + "ProjectFilesSubFolders";
            var folderGroup = "folders";
            List<FolderInfo> folders =
                cache.Get<List<FolderInfo>>(folderKey, folderGroup, true);
            List<FolderInfo> projectFilesSubFolders =
                cache.Get<List<FolderInfo>>(projectFilesSubFoldersKey, folderGroup, true);

            #region async task

            // The work runs on a thread-pool thread. Exceptions are logged and rethrown to the
            // awaiting caller, and the loading and refresh flags are reset in every case.
            await Task.Run(async () =>
            {
                try
                {
                    CreateExchangeViewModel.FolderSelectionViewModel.IsLoading = true;

                    if (folders == null || (folders != null && folders.Count == 0 ||
                                            CreateExchangeViewModel.FolderSelectionViewModel.IsRefresh))
                    {
                        // On refresh, the stale entry is removed before the new list is written.
                        if (CreateExchangeViewModel.FolderSelectionViewModel.IsRefresh)
                        {
                            cache.Remove(folderKey, folderGroup);
                        }

                        folders = await hostingProvider.GetProjectFoldersAsync(selectedProject);
                        // Permissions are fetched for the same list objects before caching, so the
                        // cached folders carry them. IsFolderHaveAccessPermission relies on the
                        // same call filling IsReadOnly on the object it passes.
                        await hostingProvider.GetProjectFoldersPermissionsAsync(folders);
                        cache.Add(folderKey, folders, folderGroup, true);
                    }
                    else
                    {
                        // Only the cached path sorts by name; a freshly fetched list keeps the
                        // provider's order.
                        folders = folders.OrderBy(n => n.FolderName).ToList();
                    }

                    var updateProjectFilesSubFolders = await GetExchangeFolders(folders, projectFilesSubFolders);

                    //Cache subfolders under project files folder
                    var exchangeFolders = CreateExchangeViewModel.FolderSelectionViewModel.RootExchangeFolder;
                    if (updateProjectFilesSubFolders)
                    {
                        // GetExchangeFolders returns true only in the single "Project Files" case.
                        // Even then, subfolders are cached only when there are at least two, so a
                        // lone subfolder is fetched again next time.
                        if (exchangeFolders[0].SubFolders?.Count > 1)
                        {
                            projectFilesSubFolders =
                                (from n in exchangeFolders[0].SubFolders select n.AccFolderInfo).ToList();
                            cache.Add(projectFilesSubFoldersKey, projectFilesSubFolders, folderGroup, true);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
                finally
                {
                    CreateExchangeViewModel.FolderSelectionViewModel.IsLoading = false;
                    // IsRefresh is consumed here, after both the project and the folder loads have
                    // seen it.
                    CreateExchangeViewModel.FolderSelectionViewModel.IsRefresh = false;
                }
            });

            #endregion
        }

        /// <summary>
        /// async void command handler that clears and repopulates Items from IExchange. It tags the
        /// search with a fresh GUID; if a newer call has started by the time results arrive, this
        /// call's results are dropped. Items are built for every exchange, but folder, hub and
        /// author details are filled only for valid ones, and an exchange ID already in the list is
        /// not added twice.
        /// </summary>
        public override async void GetExchangesAsync(object obj)
        {
            // Set before clearing, so the empty-state text and the create link stay hidden while
            // the list is empty during the load.
            IsExchangeLoading = true;
            ProgressMessage = Resources.Properties.Resources.LoadingDataExchanges;
            ClearItems();
            try
            {
                //Initializing SearchFilter for GetExchanges
                var exchangeSearchFilter = new ExchangeSearchFilter() { SearchId = Guid.NewGuid().ToString() };
                searchId = exchangeSearchFilter.SearchId;


                var dxs = await exchange.GetExchangesAsync(exchangeSearchFilter);

                // Subscription status is set only when the eventing constant equals "ON", compared
                // without regard to case.
                if (string.Equals(Constants.EventingStatus, "ON", StringComparison.InvariantCultureIgnoreCase))
                    await SetSubscribeStatusForCachedExchanges(dxs);

                // Example: call 1 stores id A, then call 2 stores id B before call 1's fetch
                // returns. Call 1 sees A differ from B and discards its results, so only call 2's
                // list is shown.
                if (exchangeSearchFilter.SearchId != searchId)
                {
                    dxs.Clear(); //Clearing the dxs object if the SearchIDs mismatch(Debouncing processing)
                }

                if (dxs != null)
                {
                    foreach (var dx in dxs)
                    {
                        IExchangeListItemViewModel exVM = ApplicationRegistry.container.GetRequiredService<IExchangeListItemViewModel>();
                        exVM.ContainerID = dx.CollectionID;
                        exVM.ExchangeID = dx.ExchangeID;
                        exVM.Description = dx.ExchangeDescription;
                        exVM.SchemaNamespace = dx.SchemaNamespace;
                        exVM.FileURN = dx.FileURN;
                        exVM.ProjectURN = dx.ProjectURN;
                        exVM.Name = dx.ExchangeTitle;
                        exVM.CreatedDateTime = dx.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                        exVM.FileVersion = dx.FileVersionId;
                        exVM.IsUpdateAvailable = dx.IsUpdateAvailable;
                        exVM.Attributes = dx.Attributes.ToDictionary(n => n.Key, n => n.Value);
                        exVM.FolderPath = dx.FolderPath;

                        exVM.ItemCheckTrigger += new SyncEventHandler(TriggerItemCheck);
                        exVM.UpdateExchangeTrigger += new ExchangeListItemUpdateEventHandler(UpdateExchange);
                        exVM.DeleteExchangeTrigger += new ExchangeListItemEventHandler(DeleteExchange);
                        exVM.SelectElementsTrigger += new AsyncArgsEventHandler(SelectElements);
                        exVM.DeleteMultipleExchangesTrigger += new SyncEventHandler(DeleteSelectedExchanges);
                        exVM.ViewExchangeActionTrigger += new ExchangeListItemEventHandler(ViewExchange);
                        exVM.CopyExchangeActionTrigger += new ExchangeListItemEventHandler(CopyExchangeLink);
                        exVM.UnloadExchangeActionTrigger += new UnloadExchangeEventHandler(UnloadExchange);
                        exVM.GetLatestExchangeDetailsTrigger += new ExchangeListItemEventHandler(GetLatestExchangeDetailsEventHandler);
                        exVM.GetSelectedItemCount += new ItemCountEventHandler(ItemsSelected);
                        exVM.ClearSelection += new SyncEventHandler(ClearSelection);

                        exVM.IsExchangeFromRead = dx.IsExchangeFromRead;
                        exVM.ExternalGuid = dx.ExternalGuid;


                        exVM.ExchangeThumbnail = dx.ExchangeThumbnail;
                        exVM.ProjectName = dx.ProjectName;

                        if (String.IsNullOrEmpty(exVM.ProjectName))
                            exVM.ProjectName = GetProjectName(dx.ProjectURN);

                        exVM.ProjectType = dx.ProjectType;

                        // Invalid exchanges keep only the basic fields set above and have updating
                        // disabled. FolderTitle, LastModified, hub and author fields stay unset
                        // for them.
                        if (!dx.IsValid)
                        {
                            exVM.IsUpdateEnabled = false;
                        }
                        else
                        {
                            String timeString = GetTimeString(dx.Updated);
                            exVM.Name = dx.ExchangeTitle;
                            exVM.LastModifiedDate = "Last Updated : " + timeString;
                            exVM.LastModified = dx.Updated;
                            exVM.FolderURN = dx.FolderURN;
                            exVM.FolderTitle = GetFolderNameFromFolderPath(dx.FolderPath);
                            exVM.IsUpdateEnabled = true;
                            exVM.CreatedDateTime = dx.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                            exVM.FileVersion = dx.FileVersionId;
                            exVM.CreatedBy = dx.CreatedBy;
                            exVM.LastModifiedBy = dx.UpdatedBy;
                            exVM.HubId = dx.HubId;
                            exVM.HubRegion = dx.HubRegion;

                        }

                        // Skips an exchange ID that is already in Items, whether it came earlier
                        // in this batch or was added by another path during the await.
                        if (!Items.Any(n => n.ExchangeID == exVM.ExchangeID))
                        {
                            Items.Add(exVM);
                        }
                    }
                }
                ExchangesLoaded?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                // Cleared in every case, including when the fetch throws.
                IsExchangeLoading = false;  //Turn off flag to enable "Create Exchange"
            }
        }

        /// <summary>
        /// Returns the last "/"-separated segment. "Proj/Project Files/Design" gives "Design"; a
        /// path ending in "/" gives an empty string, and null gives empty.
        /// </summary>
        private String GetFolderNameFromFolderPath(String folderPath)
        {
            if (folderPath == null) return string.Empty;
            String[] folders = folderPath.Split('/');
            return folders.LastOrDefault();
        }

        private async Task SetSubscribeStatusForCachedExchanges(List<Autodesk.DataExchange.Core.Models.DataExchange> validCachedExchanges)
        {
            // Delegates to the registered IEventsController for the exchanges just fetched.
            var eventsController = this.ApplicationRegistry.container.GetRequiredService<IEventsController>();
            await eventsController.SetSubscribeStatusForCachedExchanges(validCachedExchanges);
        }

        /// <summary>
        /// Looks up a project's name from its cached folder list, using the same key as
        /// GetACCProjectFoldersAsync. Returns empty when the folders are not cached or no folder
        /// has a matching ProjectId. Callers pass a project URN as the ID.
        /// </summary>
        private string GetProjectName(string projectId)
        {
            try
            {
                var folderKey = projectId + "." + LoggedinUserID;
                var folderGroup = "folders";
                var folders = this.ApplicationRegistry.container.GetRequiredService<Autodesk.DataExchange.Core.Interface.IStorage>().Get<List<FolderInfo>>(folderKey, folderGroup, true);
                return folders?.FirstOrDefault(n => n.ProjectId == projectId)?.ProjectName ?? string.Empty;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Second-stage setup that must run before the view uses the commands. It creates every
        /// command, fills the help menu, hooks collection changes, starts loading projects and
        /// folders, and subscribes to the create-exchange and folder-selection view models. Any
        /// exception is logged and reported, and the instance is returned either way.
        /// </summary>
        public IMainViewModel InitializeDependencies()
        {
            try
            {
                // Binds the ShowExchangeViewTrigger delegate as it exists now, so handlers added
                // later are not called by this command. If the event is null at this point, this
                // line throws and the rest of the setup is skipped into the outer catch.
                CreateExchangeCommand = new RelayCommand<object>(ShowExchangeViewTrigger.Invoke);
                ReadOnlyBrowserExchangeCommand = new RelayCommand<object>(ReadOnlyBrowserExchangeAction);
                // Refresh and GetExchanges both run GetExchangesAsync.
                RefreshCommand = new RelayCommand<object>(GetExchangesAsync);
                HelpItemClickedCommand = new RelayCommand<object>(OnHelpItemSelected);
                HelpButtonCommand = new RelayCommand<object>(HelpButtonAction);
                MainViewLoadedCommand = new RelayCommand<object>(MainViewLoadedAction);
                ExchangeItemSelectionChangedEventCommand = new RelayCommand<object>(ExchangeItemSelectionChangedEventAction);
                GetExchangesCommand = new RelayCommand<object>(GetExchangesAsync);
                VersionUpdateDownloadLinkClickedCommand = new RelayCommand<object>(VersionUpdateDownloadLinkClickedAction);

                PopulateHelpMenu();
                // Any add or remove in Items recomputes IsAnythingSelected.
                Items.CollectionChanged += ItemsCollectionChanged;
                IAuth oAuth = ApplicationRegistry.container.GetRequiredService<IAuth>();
                LoggedinUserID = ApplicationRegistry.UserDetails.GetCurrentUserID();
                logger.Debug("MainViewModel Before GetACCProjectAsync", "InitializeDependencies");

                try
                {
                    // LoadProjectAndFolders catches and logs its own errors, and the setup
                    // continues without waiting for it to finish.
                    LoadProjectAndFolders();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    DisplayMessage(Resources.Properties.Resources.ErrorMessage, NotificationType.Error);
                }


                this.CreateExchangeViewModel.CloseCreateExchangeTrigger += new SyncArgsEventHandler(Close);
                this.CreateExchangeViewModel.CreateExchangeTrigger += new SyncArgsEventHandler(CreateExchange);
                // Both the create panel and the folder selection request folder reloads through
                // the same handler.
                this.CreateExchangeViewModel.GetAccProjectFolderAsyncTrigger += new AsyncEventHandler(GetACCProjectFoldersAsync);
                this.CreateExchangeViewModel.FolderSelectionViewModel.GetAccProjectFolderAsyncTrigger += new AsyncEventHandler(GetACCProjectFoldersAsync);
                this.CreateExchangeViewModel.FolderSelectionViewModel.UpdateProjectSelection += new Delegates.UpdateProjectSelection(UpdateProjectSelection);
                this.CreateExchangeViewModel.FolderSelectionViewModel.CloseTrigger += new SyncArgsEventHandler(FolderSelectionVM_Close);
                this.CreateExchangeViewModel.FolderSelectionViewModel.RefreshTrigger += new SyncArgsEventHandler(FolderSelectionVM_Refresh);
                CreateExchangeViewModel.InitializeDependecies(LoggedinUserID);
                // Null in WriteOnly mode, where the constructor does not resolve it.
                if (ReadOnlyBrowserViewModel != null)
                {
                    this.ReadOnlyBrowserViewModel.LoadExchangeTrigger += new SyncArgsLoadEventHandler(LoadExchange);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                DisplayMessage(Resources.Properties.Resources.ErrorMessage, NotificationType.Error);
            }

            return this;
        }

        /// <summary>
        /// Loads projects, then the folders of whichever project GetACCProjectAsync preselected.
        /// The order matters because the folder load reads SelectedProject and returns early when
        /// it is null.
        /// </summary>
        private async Task LoadProjectAndFolders()
        {
            try
            {
                CreateExchangeViewModel.FolderSelectionViewModel.IsLoading = true;
                await GetACCProjectAsync();
                await GetACCProjectFoldersAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                // Cleared after both steps, including when either one fails.
                CreateExchangeViewModel.FolderSelectionViewModel.IsLoading = false;
            }
        }

        /// <summary>
        /// Returns the total checked count and splits it by origin. Example: three selected items,
        /// one of them loaded from read, give fromWriteCount 2, fromReadCount 1 and a return value
        /// of 3.
        /// </summary>
        public int ItemsSelected(out int fromWriteCount, out int fromReadCount)
        {
            fromWriteCount = Items.Count(x => x.IsSelected && !x.IsExchangeFromRead);
            fromReadCount = Items.Count(x => x.IsSelected && x.IsExchangeFromRead);
            return Items.Count(x => x.IsSelected == true);
        }

        public void ClearSelection()
        {
            foreach (var item in Items)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Update path used right after creation. It validates, runs the writer update and shows
        /// messages, but unlike UpdateExchange it rethrows viewable-generation, cancellation and
        /// general failures to the caller. An AggregateException without a viewable failure is
        /// reported and swallowed.
        /// </summary>
        public async Task UpdateExchangeAsync(IExchangeListItemViewModel item, bool isFromCreateExchange, CancellationToken cancellationToken)
        {
            // CreateExchangesAsync passes its own token. A caller passing CancellationToken.None
            // gets a token from the writer instead.
            if (cancellationToken == CancellationToken.None)
            {
                cancellationToken = (exchangeWriter as BaseExchangeModel).GetCancellationToken();
            }

            String sessionId = null;
            // The writer validates from a parameter dictionary keyed by the ExchangeId resource
            // string.
            Dictionary<string, Object> param = new Dictionary<string, object>() { { Resources.Properties.Resources.ExchangeId, item.ExchangeID } };
            try
            {
                sessionId = sessionManager.StartSession(OperationType.UpdateExchange, GetInfoFromExchangeItem(item));
                IEnumerable<String> validationFailedResult = await exchangeWriter.ValidateCanUpdateExchangeAsync(param);
                // Validation failures are ignored when coming from creation, so a newly created
                // exchange always goes on to its first update.
                if (validationFailedResult != null && validationFailedResult.Any() && !isFromCreateExchange)
                {

                    // Each failure message goes on its own line of the error popup.
                    sessionManager.SetCurrentSessionAsAbortedByConnector("Aborted");
                    StringBuilder message = new StringBuilder();
                    foreach (String msg in validationFailedResult)
                    {
                        message.AppendLine(msg);
                    }
                    DisplayMessage(message.ToString(), NotificationType.Error);
                    return;
                }

                try
                {
                    if (!isFromCreateExchange)
                    {
                        ProgressMessage = Resources.Properties.Resources.UpdatingExchange;
                        IsExchangeLoading = true;    //Turn on flag to disable "Create Exchange"
                    }
                    // Lets the dispatcher process pending higher-priority work before the
                    // long-running writer call.
                    RefreshUI();
                    await exchangeWriter.UpdateExchangeAsync(item.ExchangeItem, cancellationToken);
                    if (!isFromCreateExchange)
                    {
                        DisplayMessage(Resources.Properties.Resources.ExchangeUpdated, NotificationType.Info);
                    }
                    IsExchangeLoading = false;
                }
                catch (ViewableGenerationException ex)
                {
                    logger.Error(ex);
                    throw;
                }
                catch (AggregateException exception)
                {
                    logger.Error(exception);
                    if (exception.InnerExceptions?.Any(n => n is ViewableGenerationException) == true)
                    {
                        throw;
                    }
                    sessionManager.SetCurrentSessionAsFailed(exception);
                    if (!isFromCreateExchange)
                    {
                        DisplayMessage(Resources.Properties.Resources.ExchangeUpdateFailed, NotificationType.Error);
                    }
                    else
                    {
                        DisplayMessage(Resources.Properties.Resources.ExchangeCreateFailed, NotificationType.Error);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown untouched, so CreateExchangesAsync can delete the
                    // partly created exchange.
                    throw;
                }
                catch (Exception exp)
                {
                    logger.Error(exp);
                    sessionManager.SetCurrentSessionAsFailed(exp);
                    if (!isFromCreateExchange)
                    {
                        DisplayMessage(Resources.Properties.Resources.ExchangeUpdateFailed, NotificationType.Error);
                    }
                    else
                    {
                        DisplayMessage(Resources.Properties.Resources.ExchangeCreateFailed, NotificationType.Error);
                    }
                    IsExchangeLoading = false;
                    throw;
                }
                finally
                {
                    IsExchangeLoading = false;
                }
            }
            catch (Exception ex)
            {
                // Catches both the rethrows from the inner block and validation errors, marking
                // the session failed before propagating.
                sessionManager.SetCurrentSessionAsFailed(ex);
                throw;
            }
            finally
            {
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        /// <summary>
        /// Checks write permission on one folder by passing a temporary FolderInfo to the
        /// permission lookup and reading its IsReadOnly afterwards. It blocks until the lookup
        /// completes. A read-only folder shows a permission error and returns false.
        /// </summary>
        private bool IsFolderHaveAccessPermission(string folderId, string projectId)
        {
            FolderInfo folderInfo = new FolderInfo()
            {
                FolderId = folderId,
                ProjectId = projectId
            };

            //Getting Folder Permission over the data-exchange folder
            Task.Run(() => hostingProvider.GetProjectFoldersPermissionsAsync(new List<FolderInfo>() { folderInfo })).Wait();

            if (folderInfo.IsReadOnly)
            {
                DisplayMessage(Resources.Properties.Resources.FolderPermissionDenied, NotificationType.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Treats an exchange as deleted when its folder is reported deleted, when its metadata has
        /// no data, or when that data is marked hidden. Both lookups block on the hosting provider,
        /// so the method completes synchronously despite its async signature.
        /// </summary>
        public async Task<bool> IsExchangeDeletedAsync(string exchangeFileUrn, string folderId, string projectId)
        {
            if (Task.Run(async () => await hostingProvider.CheckDeletedFoldersAsync(projectId, new List<string>() { folderId })).Result.FirstOrDefault().Deleted)
            {
                return true;
            }

            var exchangeMetaData = Task.Run(async () => await hostingProvider.GetExchangeMetaDataAsync(projectId, exchangeFileUrn)).Result;
            if (exchangeMetaData.Data == null || exchangeMetaData.Data.Attributes.Hidden)
            {
                return true;
            }

            return false;
        }

        private void PopupExchangeDeleted()
        {
            DisplayMessage(Resources.Properties.Resources.ExchangeAlreadyDeletedRemoveFromList, NotificationType.Error);
        }

        /// <summary>
        /// Handler for a list item's update action. Before updating, it checks folder write
        /// permission and whether the exchange was deleted remotely, removing a deleted item from
        /// the list. Update failures are shown as popups and recorded on the session instead of
        /// being thrown; only errors from the checks propagate.
        /// </summary>
        public async Task UpdateExchange(IExchangeListItemViewModel item, bool isFromCreateExchange)
        {
            CancellationToken cancellationToken = (exchangeWriter as BaseExchangeModel).GetCancellationToken();

            String sessionId = null;
            try
            {
                sessionId = sessionManager.StartSession(OperationType.UpdateExchange, GetInfoFromExchangeItem(item));
                // Returning here still stops the session in the finally block, leaving it marked
                // neither failed nor aborted.
                if (!IsFolderHaveAccessPermission(item.FolderURN, item.ProjectURN))
                {
                    return;
                }

                if (IsExchangeDeletedAsync(item.FileURN, item.FolderURN, item.ProjectURN).Result)
                {
                    PopupExchangeDeleted();
                    this.ApplicationRegistry.Utilities.ParentWindowDispatcher.Invoke(() => { Items.Remove(item); });
                    return;
                }

                Dictionary<string, Object> param = new Dictionary<string, object>() { { Resources.Properties.Resources.ExchangeId, item.ExchangeID } };
                IEnumerable<String> validationFailedResult = await exchangeWriter.ValidateCanUpdateExchangeAsync(param);
                if (validationFailedResult != null && validationFailedResult.Any() && !isFromCreateExchange)
                {
                    sessionManager.SetCurrentSessionAsAbortedByConnector("Aborted");
                    StringBuilder message = new StringBuilder();
                    foreach (String msg in validationFailedResult)
                    {
                        message.AppendLine(msg);
                    }
                    DisplayMessage(message.ToString(), NotificationType.Error);
                    return;
                }

                try
                {
                    if (!isFromCreateExchange)
                    {
                        ProgressMessage = Resources.Properties.Resources.UpdatingExchange;
                        IsExchangeLoading = true;    //Turn on flag to disable "Create Exchange"
                    }
                    RefreshUI();

                    try
                    {
                        await exchangeWriter.UpdateExchangeAsync(item.ExchangeItem, cancellationToken);
                        if (!isFromCreateExchange)
                        {
                            DisplayMessage(Resources.Properties.Resources.ExchangeUpdated, NotificationType.Info);
                        }
                    }
                    catch (ViewableGenerationException ex)
                    {
                        // Viewable-generation failures get their own message, worded for create or
                        // update according to the flag.
                        sessionManager.SetCurrentSessionAsFailed(ex);
                        ViewableGenerationFailedPopup(isFromCreateExchange);
                    }
                    catch (AggregateException exception)
                    {
                        if (exception.InnerExceptions?.Any(n => n is ViewableGenerationException) == true)
                        {
                            ViewableGenerationFailedPopup(isFromCreateExchange);
                        }
                        else
                        {
                            PopupExchangeFailed(isFromCreateExchange);
                        }
                        sessionManager.SetCurrentSessionAsFailed(exception);
                    }
                    catch (Exception exp)
                    {
                        PopupExchangeFailed(isFromCreateExchange);
                        sessionManager.SetCurrentSessionAsFailed(exp);
                    }
                    finally
                    {
                        // Cleared whether the update succeeded or failed.
                        IsExchangeLoading = false;    //Turn off flag to enable "Create Exchange"
                    }
                }
                catch (Exception exception)
                {
                    PopupExchangeFailed(isFromCreateExchange);
                    sessionManager.SetCurrentSessionAsFailed(exception);
                    IsExchangeLoading = false;    //Turn off flag to enable "Create Exchange"
                }
            }
            catch (Exception ex)
            {
                sessionManager.SetCurrentSessionAsFailed(ex);
                throw;
            }
            finally
            {
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        /// <summary>
        /// Chooses the create or the update failure text depending on where the call came from.
        /// </summary>
        private void PopupExchangeFailed(bool isFromCreateExchange)
        {
            if (!isFromCreateExchange)
            {
                DisplayMessage(Resources.Properties.Resources.ExchangeUpdateFailed, NotificationType.Error);
            }
            else
            {
                DisplayMessage(Resources.Properties.Resources.ExchangeCreateFailed, NotificationType.Error);
            }
        }

        private void ViewableGenerationFailedPopup(bool isFromCreateExchange)
        {
            if (isFromCreateExchange)
            {
                DisplayMessage(Resources.Properties.Resources.ViewableGeneratingFailed, NotificationType.Error);
            }
            else
            {
                DisplayMessage(Resources.Properties.Resources.UpdatedViewableGeneratingFailed, NotificationType.Error);
            }
        }

        public void TriggerItemCheck()
        {
            // Recomputed from IsChecked whenever an item reports a check change.
            IsAnythingSelected = Items.Any(delegate (IExchangeListItemViewModel item) { return item.IsChecked == true; });
        }

        /// <summary>
        /// Hides every overlay panel; this is the handler for the create view model's close event.
        /// </summary>
        private void Close(object obj)
        {
            IsSelectFolderControlLoaded = false;
            IsCreatExchangeControlLoaded = false;
            IsLogViewControlLoaded = false;
        }

        private void HideAll()
        {
            IsSelectFolderControlLoaded = false;
            IsCreatExchangeControlLoaded = false;
            IsLogViewControlLoaded = false;
        }

        /// <summary>
        /// Opens the read-only browser only if the reader accepts the request; otherwise nothing
        /// happens.
        /// </summary>
        private async void ReadOnlyBrowserExchangeAction(object parameter)
        {
            if (!await ExchangeReader.ValidateGetLatestExchangeAsync())
            {
                return;
            }
            ReadOnlyBrowserExchangeViewTrigger(parameter);
        }

        /// <summary>
        /// Builds key/value pairs with "DXSDK." keys in a fixed order. The overloads below map a
        /// DataExchange or a list item onto it, passing the updated time as the UpdatedBy value.
        /// </summary>
        private List<KeyValuePair<string, string>> AddExchangeDetails(string exchangeId, string collectionId, string hubId, string hubRegion, string updatedBy)
        {
            var kvList = new List<KeyValuePair<string, string>>();
            kvList.Add(new KeyValuePair<string, string>("DXSDK.ExchangeId", exchangeId));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.CollectionID", collectionId));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.HubId", hubId));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.HubRegion", hubRegion));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.UpdatedBy", Convert.ToString(updatedBy)));
            return kvList;
        }

        private List<KeyValuePair<string, string>> AddExchangeDetails(Autodesk.DataExchange.Core.Models.DataExchange dataExchange)
        {
            return AddExchangeDetails(dataExchange.ExchangeID, dataExchange.CollectionID, dataExchange.HubId,
                dataExchange.HubRegion, Convert.ToString(dataExchange.Updated));
        }

        private List<KeyValuePair<string, string>> AddExchangeDetails(IExchangeListItemViewModel exchangeListItemViewModel)
        {
            return AddExchangeDetails(exchangeListItemViewModel.ExchangeID, exchangeListItemViewModel.ContainerID,
                exchangeListItemViewModel.HubId,
                exchangeListItemViewModel.HubRegion, Convert.ToString(exchangeListItemViewModel.LastModified));
        }

        /// <summary>
        /// Connector and runtime details in the same key/value form, including the static SDK and
        /// .NET versions.
        /// </summary>
        private List<KeyValuePair<string, string>> AddConnectorDetails()
        {
            var kvList = new List<KeyValuePair<string, string>>();
            kvList.Add(new KeyValuePair<string, string>("DXSDK.ConnectorName", ConnectorName));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.ConnectorVersion", ConnectorVersion));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.HostingProductID", HostingProductID));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.HostingProductVersion", HostingProductVersion));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.SDKVersion", SdkVersion));
            kvList.Add(new KeyValuePair<string, string>("DXSDK.DotNetVersion", DotNetVersion));
            return kvList;
        }

        /// <summary>
        /// async void adapter so loading can serve as the read-only browser's load event handler.
        /// The awaited method catches its own errors.
        /// </summary>
        public async void LoadExchange(DataExchangeIdentifier dataExchangeIdentifier)
        {
            await LoadExchangeAsync(dataExchangeIdentifier);
        }

        /// <summary>
        /// Loads one exchange chosen in the read-only browser: it builds and adds the exchange's
        /// list item, then fetches its latest data. A failure in that second step removes the item
        /// again through GetLatestExchangeDetailsAsync.
        /// </summary>
        public async Task LoadExchangeAsync(DataExchangeIdentifier dataExchangeIdentifier)
        {
            string sessionId = null;
            try
            {
                var cancellationToken = (ExchangeReader as BaseExchangeModel)?.GetCancellationToken() ?? CancellationToken.None;

                sessionId = sessionManager.StartSession(OperationType.LoadExchange, new[]
                        {
                        new ExchangeInfo(){ExchangeId = dataExchangeIdentifier.ExchangeId, CollectionId = dataExchangeIdentifier.CollectionId}
                    });
                IsExchangeLoading = true;
                ProgressMessage = Resources.Properties.Resources.LoadingDataExchange;

                var exchangeItem = await GetExchangeListItemViewModelAsync(dataExchangeIdentifier);
                await GetLatestExchangeDetailsAsync(exchangeItem, cancellationToken);
                // Raises a change for Items itself, so bindings re-read the collection.
                OnPropertyChanged(nameof(Items));
            }
            catch (ValidationFailedException ex)
            {
                logger.Error(ex);
                // A validation refusal ends the session as aborted, with the exception message as
                // the reason.
                sessionManager.SetCurrentSessionAsAbortedByConnector(ex.Message);
            }
            catch (ApiException exception)
            {
                logger.Error(exception);
                sessionManager.SetCurrentSessionAsFailed(exception);
                DisplayMessage(exception.Message, NotificationType.Error);
            }
            catch (AggregateException exception)
            {
                // Only an aggregate containing an ApiException marks the session failed and shows
                // that exception's message. Any other aggregate is only logged.
                logger.Error(exception);
                var exceptions = exception.InnerExceptions?.FirstOrDefault(n => n is ApiException) as ApiException;
                if (exceptions != null)
                {
                    sessionManager.SetCurrentSessionAsFailed(exception);
                    DisplayMessage(exceptions.Message, NotificationType.Error);
                }
            }
            catch (System.Exception exception)
            {
                logger.Error(exception);
                sessionManager.SetCurrentSessionAsFailed(exception);
                DisplayMessage(Resources.Properties.Resources.ExchangeLoadFailed, NotificationType.Error);
            }
            finally
            {
                IsExchangeLoading = false;
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        /// <summary>
        /// Fetches an exchange by identifier and builds its list item, marked as coming from read.
        /// Only valid exchanges are added to Items; an invalid one is still returned but not
        /// listed, and null comes back when the reader finds nothing. No update, delete or
        /// check-change handlers are wired for these items.
        /// </summary>
        private async Task<IExchangeListItemViewModel> GetExchangeListItemViewModelAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            var exchange = await ExchangeReader.GetExchangeAsync(exchangeIdentifier);
            if (exchange != null)
            {
                IExchangeListItemViewModel exVM = ApplicationRegistry.container.GetRequiredService<IExchangeListItemViewModel>();
                exVM.ContainerID = exchange.CollectionID;
                exVM.ExchangeID = exchange.ExchangeID;
                exVM.Description = exchange.ExchangeDescription;
                exVM.SchemaNamespace = exchange.SchemaNamespace;
                exVM.FileURN = exchange.FileURN;
                exVM.ProjectURN = exchange.ProjectURN;
                exVM.Name = exchange.ExchangeTitle;
                exVM.CreatedDateTime = exchange.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                exVM.FileVersion = exchange.FileVersionId;
                exVM.IsUpdateAvailable = exchange.IsUpdateAvailable;
                exVM.Attributes = exchange.Attributes;

                exVM.ViewExchangeActionTrigger += new ExchangeListItemEventHandler(ViewExchange);
                exVM.UnloadExchangeActionTrigger += new UnloadExchangeEventHandler(UnloadExchange);
                exVM.CopyExchangeActionTrigger += new ExchangeListItemEventHandler(CopyExchangeLink);
                exVM.GetLatestExchangeDetailsTrigger += new ExchangeListItemEventHandler(GetLatestExchangeDetailsEventHandler);
                exVM.GetSelectedItemCount += new ItemCountEventHandler(ItemsSelected);
                exVM.ClearSelection += new SyncEventHandler(ClearSelection);
                exVM.SelectElementsTrigger += new AsyncArgsEventHandler(SelectElements);

                if (exchange.IsValid)
                {
                    String timeString = GetTimeString(exchange.Updated);
                    exVM.Name = exchange.ExchangeTitle;
                    exVM.LastModifiedDate = "Last Updated : " + timeString;
                    exVM.LastModified = exchange.Updated;
                    exVM.FolderURN = exchange.FolderURN;
                    exVM.FolderTitle = GetFolderNameFromFolderPath(exchange.FolderPath);
                    exVM.ProjectName = exchange.ProjectName;

                    if (String.IsNullOrEmpty(exVM.ProjectName))
                        exVM.ProjectName = GetProjectName(exchange.ProjectURN);

                    exVM.ProjectType = exchange.ProjectType;
                    exVM.FolderPath = exchange.FolderPath;
                    exVM.IsUpdateEnabled = true;
                    exVM.CreatedDateTime = exchange.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                    exVM.FileVersion = exchange.FileVersionId;
                    exVM.CreatedBy = exchange.CreatedBy;
                    exVM.LastModifiedBy = exchange.UpdatedBy;
                    exVM.HubId = exchange.HubId;
                    exVM.HubRegion = exchange.HubRegion;
                    exVM.IsExchangeFromRead = true;
                    Items.Add(exVM);
                }

                return exVM;
            }

            return null;
        }

        /// <summary>
        /// Refreshes an item's file version and modified time from the reader. The item is left
        /// unchanged when the exchange is not found.
        /// </summary>
        private async Task UpdateExchangeVersionAsync(IExchangeListItemViewModel eXVM)
        {
            global::Autodesk.DataExchange.Core.Models.DataExchangeIdentifier dataExchangeIdentifier = new global::Autodesk.DataExchange.Core.Models.DataExchangeIdentifier()
            {
                CollectionId = eXVM.ContainerID,
                ExchangeId = eXVM.ExchangeID
            };

            var exchange = await ExchangeReader.GetExchangeAsync(dataExchangeIdentifier);
            if (exchange != null)
            {
                eXVM.FileVersion = exchange.FileVersionId;
                eXVM.LastModified = exchange.Updated;
            }
        }

        /// <summary>
        /// Entry point for creating an exchange by name and folder without the create panel. It
        /// fills the create view model's fields and runs the normal create flow. The session
        /// started here is stopped as soon as the inner call hands back its task, before creation
        /// finishes; the inner flow opens its own sessions.
        /// </summary>
        internal Task CreateExchangeAsync(string name, FolderInfo folderInfo)
        {
            String sessionId = null;

            try
            {
                sessionId = sessionManager.StartSession(OperationType.CreateExchange);
                CreateExchangeViewModel.ExchangeName = name;
                CreateExchangeViewModel.SelectedFolder = folderInfo;
                // The folder name doubles as the displayed path.
                CreateExchangeViewModel.SelectedFolderPath = folderInfo.FolderName;
                return CreateExchangeAsync(null);
            }
            catch (Exception exception)
            {
                sessionManager.SetCurrentSessionAsFailed(exception);
                throw;
            }
            finally
            {
                sessionManager.StopSession(sessionId);
                DisplaySkippedElementsNotification();
            }
        }

        private void CreateExchange(object parameter)
        {
            // Handler for the create panel's create event. It runs the create flow with the event
            // parameter, which that flow does not read.
            CreateExchangeAsync(parameter);
        }

        /// <summary>
        /// Validates that an exchange can be created, then runs CreateExchangesAsync with the
        /// create panel's name and folder and maps failures to messages. The first block opens a
        /// session only to record a validation refusal as aborted.
        /// </summary>
        private async Task CreateExchangeAsync(object parameter)
        {
            string sessionId = null;
            try
            {
                IEnumerable<string> validationFailures = await exchangeWriter.ValidateCanCreateExchangeAsync();

                if (validationFailures != null && validationFailures.Any())
                {
                    var exchangeInfo = new List<ExchangeInfo>()
                    {
                        new ExchangeInfo
                        {
                            ExchangeName = this.CreateExchangeViewModel.ExchangeName,
                            FolderName = this.CreateExchangeViewModel.SelectedFolder.FolderName,
                            FolderId = this.CreateExchangeViewModel.SelectedFolder.FolderId
                        }
                        
                    };
                    // The session starts only on refusal, so on the normal path sessionId stays
                    // null when the finally block stops it.
                    sessionId = sessionManager.StartSession(OperationType.CreateExchange, exchangeInfo);
                    StringBuilder message = new StringBuilder();
                    foreach (string msg in validationFailures)
                    {
                        message.AppendLine(msg);
                    }
                    sessionManager.SetCurrentSessionAsAbortedByConnector(message.ToString());
                    DisplayMessage(message.ToString(), NotificationType.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                sessionManager.SetCurrentSessionAsFailed(ex);
                this.DisplayMessage(ex.Message, NotificationType.Error);
                throw;
            }
            finally
            {
                sessionManager.StopSession(sessionId);
            }

            try
            {
                // The create panel is hidden before the work starts, so the list with its progress
                // message is shown.
                IsCreatExchangeControlLoaded = false;
                await CreateExchangesAsync(this.CreateExchangeViewModel.ExchangeName, CreateExchangeViewModel.SelectedFolder);
                DisplayMessage(Resources.Properties.Resources.ExchangeCreated, NotificationType.Info);
            }
            catch (ApiException ex)
            {
                logger.Error(ex);
                // 409 Conflict means an exchange of that name already exists and 403 Forbidden
                // means the create was denied. Any other status shows the API message.
                if (ex.StatusCode == (int)System.Net.HttpStatusCode.Conflict)
                {
                    DisplayMessage(Resources.Properties.Resources.DataExchangeCreationFailedExchangeExists, NotificationType.Error);
                }
                else if (ex.StatusCode == (int)System.Net.HttpStatusCode.Forbidden)
                {
                    DisplayMessage(Resources.Properties.Resources.DataExchangeCreationFailedDenied, NotificationType.Error);
                }
                else
                {
                    DisplayMessage(ex.Message, NotificationType.Error);
                }
            }
            catch (ViewableGenerationException ex)
            {
                logger.Error(ex);
                ViewableGenerationFailedPopup(true);
            }
            catch (AggregateException exception)
            {
                // An ApiException inside the aggregate wins over a viewable failure: its message
                // is shown and the viewable popup is skipped.
                logger.Error(exception);
                var exceptions = exception.InnerExceptions?.FirstOrDefault(n => n is ApiException) as ApiException;
                if (exceptions != null)
                {
                    DisplayMessage(exceptions.Message, NotificationType.Error);
                    return;
                }

                if (exception.InnerExceptions?.Any(n => n is ViewableGenerationException) == true)
                {
                    ViewableGenerationFailedPopup(true);
                }
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                // Reopens the create panel so the user can try again, then rethrows.
                IsCreatExchangeControlLoaded = true;
                DisplayMessage(Resources.Properties.Resources.ExchangeCreateFailed, NotificationType.Error);
                throw;
            }
            finally
            {
                // Runs after every outcome, resetting the name field to the host's ViewName and
                // refreshing IsExchangePresent.
                this.CreateExchangeViewModel.ExchangeName = this.ApplicationRegistry.Utilities.ViewName;
                OnPropertyChanged(nameof(IsExchangePresent));
            }
        }

        /// <summary>
        /// Returns from folder selection to the create panel, copies the chosen folder and path
        /// into the create view model, and saves preferences for the next session.
        /// </summary>
        private void FolderSelectionVM_Close(object obj)
        {
            IsSelectFolderControlLoaded = false;
            IsCreatExchangeControlLoaded = true;

            if (CreateExchangeViewModel.FolderSelectionViewModel.SelectedFolder != null)
            {
                CreateExchangeViewModel.SelectedFolder = CreateExchangeViewModel.FolderSelectionViewModel.SelectedFolder.AccFolderInfo;
            }
            CreateExchangeViewModel.SelectedFolderPath = CreateExchangeViewModel.FolderSelectionViewModel.GetSelectedFolderPath();
            if (String.IsNullOrEmpty(CreateExchangeViewModel.SelectedFolderPath))
            {
                CreateExchangeViewModel.SelectedFolderPath = Resources.Properties.Resources.CreateExchange_SaveToFolder;
            }
            // Three per-user preferences are written. DefaultProject holds the project ID, which
            // GetACCProjectAsync reads. A key equal to the project ID holds the folder ID, which
            // GetExchangeFolders reads. "FolderPath-" plus the project ID holds the display path.
            var selProj = CreateExchangeViewModel.FolderSelectionViewModel?.SelectedProject;
            //Store it in Userpref
            if (!String.IsNullOrEmpty(selProj?.ProjectId) && !String.IsNullOrEmpty(LoggedinUserID))
            {
                ApplicationRegistry.UserPrefCached.WriteSettinginUserPref("DefaultProject", selProj.ProjectId, LoggedinUserID);
            }
            //Save Default Folder
            if (!String.IsNullOrEmpty(selProj?.ProjectId))
            {
                if (!String.IsNullOrEmpty(CreateExchangeViewModel?.SelectedFolder?.FolderId) && !String.IsNullOrEmpty(LoggedinUserID))
                {
                    ApplicationRegistry.UserPrefCached.WriteSettinginUserPref(selProj.ProjectId, CreateExchangeViewModel.SelectedFolder.FolderId, LoggedinUserID);
                }
            }

            //Save Folder Path
            if (!String.IsNullOrEmpty(selProj?.ProjectId))
            {
                // When no folder path came back, SelectedFolderPath holds the placeholder text set
                // above, and that text is what gets saved.
                if (!String.IsNullOrEmpty(CreateExchangeViewModel?.SelectedFolderPath) && !String.IsNullOrEmpty(LoggedinUserID))
                {
                    ApplicationRegistry.UserPrefCached.WriteSettinginUserPref($"FolderPath-{selProj.ProjectId}", CreateExchangeViewModel.SelectedFolderPath, LoggedinUserID);
                }
            }
        }

        /// <summary>
        /// Sets IsRefresh so the next project load bypasses the cache, then reloads projects.
        /// ConfigureAwait(false) lets the rest continue off the captured context.
        /// </summary>
        private async void FolderSelectionVM_Refresh(object obj)
        {
            try
            {
                CreateExchangeViewModel.FolderSelectionViewModel.IsRefresh = true;
                await GetACCProjectAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                DisplayMessage(Resources.Properties.Resources.ErrorMessage, NotificationType.Error);
            }
        }

        /// <summary>
        /// Wraps the top-level folders in ExchangeFolder objects as the root of the folder tree and
        /// selects a default folder. When the only top-level folder is "Project Files", its
        /// subfolders come from cache, or are fetched on a miss, an empty cached list or a refresh.
        /// The return value tells the caller a fetch happened, so it can cache the result.
        /// </summary>
        private async Task<bool> GetExchangeFolders(List<FolderInfo> folders, List<FolderInfo> projectFilesSubFolders)
        {
            ProjectInfo selectedProject = CreateExchangeViewModel.FolderSelectionViewModel.SelectedProject;
            bool updateProjectFilesSubFolders = false;
            if (folders != null)
            {
                ObservableCollection<IExchangeFolder> exchangeFolders = new ObservableCollection<IExchangeFolder>();

                foreach (FolderInfo folder in folders)
                {
                    exchangeFolders.Add(new ExchangeFolder(folder, this as IExchangeFolder, exchange, ApplicationRegistry));
                }

                // Example: folders containing only "Project Files" with no cached subfolders leads
                // to a fetch and a return of true. Folders "Project Files" and "Plans" get no
                // subfolder handling and return false.
                if (exchangeFolders.LastOrDefault()?.FolderName == "Project Files" && folders.Count == 1)
                {
                    //Cache subfolders under project files folder
                    if (projectFilesSubFolders == null || (projectFilesSubFolders != null && projectFilesSubFolders.Count == 0 || CreateExchangeViewModel.FolderSelectionViewModel.IsRefresh))
                    {
                        updateProjectFilesSubFolders = true;
                        await exchangeFolders.Last().GetSubFoldersAsync();
                    }
                    else
                    {
                        if (projectFilesSubFolders != null && projectFilesSubFolders.Count > 0)
                        {
                            exchangeFolders.Last().SetSubFolders(projectFilesSubFolders);
                        }
                    }
                }
                CreateExchangeViewModel.FolderSelectionViewModel.RootExchangeFolder = exchangeFolders;

                if (folders.Count > 0)
                {
                    CreateExchangeViewModel.FolderSelectionViewModel.SelectedFolder = CreateExchangeViewModel.FolderSelectionViewModel.RootExchangeFolder[0];

                    //Get the Saved Mapped Default Folder
                    string mappedfolderid = ApplicationRegistry.UserPrefCached.GetUserPrefValue(selectedProject?.ProjectId, LoggedinUserID);
                    if (string.IsNullOrEmpty(mappedfolderid))
                    {
                        CreateExchangeViewModel.FolderSelectionViewModel.SelectedFolder = CreateExchangeViewModel.FolderSelectionViewModel.RootExchangeFolder[0];
                    }
                    else
                    {
                        //Get the Mapped Default Folder
                        var retrivedDeaultfolder = folders.Where(x => string.Equals(x.FolderId, mappedfolderid)).FirstOrDefault();
                        if (retrivedDeaultfolder != null)
                        {
                            // A matched saved folder is wrapped in a new ExchangeFolder rather
                            // than taken from RootExchangeFolder.
                            CreateExchangeViewModel.FolderSelectionViewModel.SelectedFolder = new ExchangeFolder(retrivedDeaultfolder, this as IExchangeFolder, exchange, ApplicationRegistry);
                        }
                        else
                        {
                            CreateExchangeViewModel.FolderSelectionViewModel.SelectedFolder = CreateExchangeViewModel.FolderSelectionViewModel.RootExchangeFolder[0];
                        }
                    }
                }
            }

            return updateProjectFilesSubFolders;
        }

        /// <summary>
        /// Turns the time elapsed since the update into a count of the largest whole unit. Example:
        /// 7,200 s is over 3,600 but not over 86,400, so floor(7200/3600) gives "2 hours ago".
        /// Exactly 60 s stays "60 seconds ago" because each test is strictly greater.
        /// </summary>
        private String GetTimeString(DateTime exchangeUpdatedTime)
        {
            // An update time later than now gives negative seconds, which fall through to the
            // seconds branch as a negative count.
            double seconds = (DateTime.Now - exchangeUpdatedTime).TotalSeconds;
            if (seconds > 60)
            {
                if (seconds > 3600)
                {
                    if (seconds > 86400)
                    {
                        // 2,592,000 is 30 × 86,400 and 31,104,000 is twelve of those. Example: 40
                        // days (3,456,000 s) gives "1 months ago".
                        if (seconds > 2592000)
                        {
                            if (seconds > 31104000)
                            {
                                return Convert.ToInt32(Math.Floor(seconds / 31104000)).ToString() + " years ago";
                            }
                            else
                                return Convert.ToInt32(Math.Floor(seconds / 2592000)).ToString() + " months ago";
                        }
                        else
                            return Convert.ToInt32(Math.Floor(seconds / 86400)).ToString() + " days ago";
                    }
                    else
                        return Convert.ToInt32(Math.Floor(seconds / 3600)).ToString() + " hours ago";
                }
                else
                    return Convert.ToInt32(Math.Floor(seconds / 60)).ToString() + " minutes ago";
            }
            else
                return Convert.ToInt32(Math.Floor(seconds)).ToString() + " seconds ago";
        }

        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Recomputes the selection flag whenever items are added to or removed from the list.
            IsAnythingSelected = Items.Any(delegate (IExchangeListItemViewModel item) { return item.IsChecked == true; });
        }

        /// <summary>
        /// Closes the help popup and runs the action for the selected help entry, matched by the
        /// identifiers set in PopulateHelpMenu. SelectedHelpItem is reset to null afterwards; an
        /// exception is logged and rethrown and leaves it set.
        /// </summary>
        private void OnHelpItemSelected(object parameter)
        {
            try
            {
                IsShowHelpPop = false;
                switch (selectedHelpItem?.Identifier)
                {
                    case "Notifications":
                        ShowLoggerViewTrigger(null);
                        break;

                    case "Logs":
                        // Opens the log path through the shell, so the system's default handler
                        // for that path opens it.
                        Process.Start(new ProcessStartInfo() { FileName = logger.LogPath, UseShellExecute = true });
                        break;

                    case "Contact Support":
                        // Opens a new message in the default mail client through the shell.
                        Process.Start(new ProcessStartInfo() { FileName = "mailto:support@exchange-help.example?subject=Data Exchange questions", UseShellExecute = true });
                        break;

                    case "Feedback":
                        String feedbackAddress = "https://feedback.example/jfe/form/FORM_ID_PLACEHOLDER";
                        // The query carries the user, host product, connector and client
                        // identifiers as currently set on this view model.
                        string feedbackURL = $"{feedbackAddress}?UserOxygenID={LoggedinUserID}&HostingProductID={HostingProductID}" +
                            $"&HostingProductVersion={HostingProductVersion}&ConnectorName={ConnectorName}" +
                            $"&ConnectorVersion={ConnectorVersion}&ClientID={ClientID}";
                        Process.Start(new ProcessStartInfo() { FileName = feedbackURL, UseShellExecute = true });
                        break;

                    case "Check For Updates":
                        OnCheckForUpdatesHelpAction();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
            SelectedHelpItem = null;
        }

        private void HelpButtonAction(object parameter)
        {
            IsShowHelpPop = true;
        }

        /// <summary>
        /// Runs when the view loads. It starts the list load and the update check and waits for
        /// neither.
        /// </summary>
        private void MainViewLoadedAction(object parameter)
        {

            GetExchangesAsync(null);

            CheckConnectorUpdatesAndShowAlert().ConfigureAwait(false);
        }

        /// <summary>
        /// Checks for connector updates and if installed version is outdated, displays a notification
        /// </summary>
        private async Task CheckConnectorUpdatesAndShowAlert()
        {
            var connectorVersionDetails = await GetLatestConnectorVersionInfo();

            if (connectorVersionDetails == null) return;

            // Pre-release suffixes are dropped before comparing, so "3.2.0-beta.1" becomes
            // "3.2.0".
            var latestConnectorSemanticVersion = connectorVersionDetails.Version.Split('-').First();
            if (CheckIfVersionIsOutdated(ConnectorVersion, latestConnectorSemanticVersion))
                DisplayUpdateAvailableNotification(connectorVersionDetails);
        }

        /// <summary>
        /// Checks for connector updates and if installed version is outdated, displays a notification
        /// </summary>
        private async Task OnCheckForUpdatesHelpAction()
        {
            var latestConnectorVersionInfo = await GetLatestConnectorVersionInfo();

            //Now check if the user has the latest version installed
            if (latestConnectorVersionInfo != null && CheckIfVersionIsOutdated(ConnectorVersion, latestConnectorVersionInfo.Version))
            {
                DisplayUpdateAvailableNotification(latestConnectorVersionInfo);
                return;
            }

            // LockDisplayPopup is cleared only around this message and left true afterwards, the
            // same bracket DisplayUpdateAvailableNotification uses.
            LockDisplayPopup = false;
            IsNotificationLoading = true;
            DisplayMessage(Resources.Properties.Resources.ConnectorUpToDateMessage ?? "", NotificationType.Info);
            LockDisplayPopup = true;
        }

        /// <summary>
        /// First looks up the registered connector versions, then falls back to the connector callback to get the latest connector version
        /// </summary>
        /// <returns></returns>
        private async Task<ConnectorVersionInfo> GetLatestConnectorVersionInfo()
        {
            // The hosted list is tried first, and the entry named exactly ConnectorName is
            // returned when present; otherwise the host callback is asked. Example: list entries A
            // and B with ConnectorName B return B's entry, while ConnectorName C goes to the
            // callback.
            var registeredSystemConnectorVersions = await FetchRegisteredLatestConnectorVersions().ConfigureAwait(false);

            //Check if the registered connector version information is present which is related to the installed connector
            if (!registeredSystemConnectorVersions.Exists(versionInfo => versionInfo.Name == ConnectorName))
            {
                return ConnectorLatestVersionCallback != null ? await ConnectorLatestVersionCallback.Invoke() : null;
            }

            return registeredSystemConnectorVersions.Find(connectorVersionInfo => connectorVersionInfo.Name == ConnectorName);
        }

        private async Task<List<ConnectorVersionInfo>> FetchRegisteredLatestConnectorVersions()
        {
            // The request uses the default GET method. The body is read and deserialized whatever
            // the response status.
            var httpClient = customHttpClient.GetInstance();
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(Constants.ConnectorVersionsUrl)
            };

            return JsonConvert.DeserializeObject<List<ConnectorVersionInfo>>(
                await (await httpClient.SendAsync(requestMessage).ConfigureAwait(false)).Content
                    .ReadAsStringAsync().ConfigureAwait(false));
        }

        /// <summary>
        /// Compare Current Semantic Version with Updated Semantic Version
        /// </summary>
        /// <param name="current"></param>
        /// <param name="latest"></param>
        /// <returns>true if current version is less than latest version, else returns false</returns>
        private bool CheckIfVersionIsOutdated(string current, string latest)
        {
            // Example: current "2.1.0-rc" against latest "2.3.0" compares Version 2.1.0 with
            // 2.3.0, giving true; equal versions give false. Version needs two to four numeric
            // parts, so a malformed string throws.
            var currentMajorMinorPatch = current.Split('-').First();
            var latestMajorMinorPatch = latest.Split('-').First();

            var currentVersionObj = new Version(currentMajorMinorPatch);
            var latestVersionObj = new Version(latestMajorMinorPatch);

            return (currentVersionObj.CompareTo(latestVersionObj) < 0);
        }

        private void DisplayUpdateAvailableNotification(ConnectorVersionInfo latestConnectorVersionInfo)
        {
            // Uses the host's custom message when one is supplied, otherwise the resource text
            // formatted with the version stripped of its suffix. The download link is attached to
            // the notification.
            var latestVersion = latestConnectorVersionInfo.Version.Split('-').First();
            var defaultMessage = string.Format(Resources.Properties.Resources.ConnectorUpdateAvailableMessage, latestVersion);
            var notificationMessage = latestConnectorVersionInfo.CustomNotificationMessage ?? defaultMessage;
            var downloadLink = latestConnectorVersionInfo?.DownloadUrl;

            LockDisplayPopup = false;
            IsNotificationLoading = true;
            DisplayMessage(notificationMessage, NotificationType.Info, downloadLink);
            LockDisplayPopup = true;
        }
        
        private void VersionUpdateDownloadLinkClickedAction(object parameter)
        {
            // Opens the stored download URL only if it parses as an absolute http or https URI.
            // Anything else, such as a relative path or another scheme, is ignored.
            if (string.IsNullOrEmpty(UpdateVersionDownloadUrl))
            {
                return;
            }

            if (Uri.TryCreate(UpdateVersionDownloadUrl, UriKind.Absolute, out var uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
            {
                ProcessStartInfo psi = new ProcessStartInfo(UpdateVersionDownloadUrl) {UseShellExecute = true};
                Process.Start(psi);
            }
        }

        private void ExchangeItemSelectionChangedEventAction(object parameter)
        {
            var selectedExchanges = Items.Where(n => n.IsSelected).Select(n => n.ExchangeItem.ExchangeID).ToList();

            // Clearing all selections raises nothing, because the event fires only for a non-empty
            // list.
            if (selectedExchanges.Count > 0)
            {
                ExchangeSelectionChangedEvent?.Invoke(selectedExchanges);
            }
        }

        private void PopulateHelpMenu()
        {
            // Define Help Item Menu list
            List<Lookup<String>> helpItems = new List<Lookup<String>>()
            {
                new Lookup<String>("Notifications","Notifications"),
                new Lookup<String>("Logs","Logs"),
                new Lookup<String>("Check For Updates","Check For Updates"),
                new Lookup<String>("Contact Support","Contact Support"),
                new Lookup<String>("Feedback","Feedback"),
            };
            // Each entry's identifier must match a case label in OnHelpItemSelected, or choosing
            // it does nothing.
            HelpItemList = helpItems;
        }

        private void RefreshUI()
        {
            // Invokes an empty action synchronously at Background priority on the calling thread's
            // dispatcher. This makes WPF process queued higher-priority work, such as rendering,
            // before returning.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {

            }));
        }

        public void ViewableGenerationStarted(ViewableDetails aCCViewableDetails)
        {
        }

        /// <summary>
        /// When Viewable is Generated , Will check the status of download the thumbnail
        /// Keeps on Tracking if the download thumbnail is successful for, 0s , 5s , 10s , 15s and 20s
        /// </summary>
        /// <param name="aCCViewableDetails"></param>
        public void ViewableGenerated(ViewableDetails aCCViewableDetails)
        {
            // Polls only for exchanges that are in the list, on a background task, trying up to
            // five times. The waits add up, so the tries happen about 0, 5, 15, 30 and 50 seconds
            // after the start, and the loop stops at the first success.
            if (Items.FirstOrDefault(b => b.ExchangeID == aCCViewableDetails.ExchangeId) != null)
            {
                _ = Task.Run(async () =>
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Thread.Sleep blocks the pool thread for the whole wait.
                        Thread.Sleep(i * 5000);
                        if (await DownloadExchangeThumbnail(aCCViewableDetails))
                        {
                            break;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// If the viewable generationis successful, It will download the exchange thumbnails
        /// </summary>
        /// <param name="aCCViewableDetails"></param>
        private async Task<bool> DownloadExchangeThumbnail(ViewableDetails aCCViewableDetails)
        {
            // Returns false when the item has left the list, the metadata is missing or no image
            // is present yet. On success it also clears the preview, so the saved thumbnail is
            // what the item shows.
            var exchangeDetails = Items.FirstOrDefault(b => b.ExchangeID == aCCViewableDetails.ExchangeId);

            if (exchangeDetails != null)
            {
                var dxMetaData = await hostingProvider.GetExchangeMetaDataAsync(exchangeDetails.ProjectURN, exchangeDetails.FileURN);

                if (dxMetaData != null)
                {
                    if (dxMetaData.ThumbnailsImage is Image exchangeThumbnail)
                    {
                        ILogger logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
                        exchangeDetails.ExchangeThumbnail = ApplicationRegistry.Utilities.SaveExchangeThumbnail(ApplicationBasePath, exchangeDetails.ExchangeID, exchangeThumbnail);
                        exchangeDetails.ExchangeThumbnailPreview = null;
                        return true;
                    }
                }
            }

            return false;
        }

        private IEnumerable<ExchangeInfo> GetInfoFromExchangeItem(IExchangeListItemViewModel exchangeItem)
        {
            // Session info for a list item. The UpdatedBy field carries the item's LastModified
            // time as text.
            return new[]
            {
                new ExchangeInfo
                {
                    ExchangeId = exchangeItem.ExchangeID,
                    CollectionId = exchangeItem.ContainerID,
                    UpdatedBy = Convert.ToString(exchangeItem.LastModified),
                    HubId = exchangeItem.HubId,
                    HubRegion = exchangeItem.HubRegion
                }
            };
        }

        private ExchangeInfo GetInfoFromExchangeItem(Autodesk.DataExchange.Core.Models.DataExchange dataExchange)
        {
            // Same mapping for a DataExchange, with UpdatedBy holding the Updated time as text.
            return new ExchangeInfo
            {
                ExchangeId = dataExchange.ExchangeID,
                CollectionId = dataExchange.CollectionID,
                UpdatedBy = Convert.ToString(dataExchange.Updated),
                HubId = dataExchange.HubId,
                HubRegion = dataExchange.HubRegion
            };
        }

        private void DisplaySkippedElementsNotification()
        {
            // Called after each session stops. When the session manager has a skipped-element
            // report path, a notice points the user to the logs.
            if (!String.IsNullOrEmpty(sessionManager.GetSkippedElementReportPath()))
            {
                DisplayMessage($"{Resources.Properties.Resources.SkippedElementMessage} {Resources.Properties.Resources.CheckLogs}", NotificationType.Info);
            }
        }
    }
}
