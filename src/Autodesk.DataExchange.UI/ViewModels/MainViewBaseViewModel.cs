using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using static Autodesk.DataExchange.UI.ViewModels.Delegates;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.UI.ViewModels
{
    using Core = global::Autodesk.DataExchange.Core;

    /// <summary>
    /// Shared state for the main views: the exchange list, the notification popup and its history,
    /// the logged-in user, the progress message and the legal links.
    /// </summary>
    internal abstract class MainViewBaseViewModel : BaseViewModel, Interface.IMainViewBaseViewModel
    {
        #region Private Fields
        private System.Timers.Timer notificationExpirationTimer;
        /// <summary>
        /// Static, so the history is shared by every instance and lives for the process. Each
        /// non-empty displayed message adds an entry, and nothing here removes them.
        /// </summary>
        internal static List<Tuple<DateTime, NotificationType, string, string>> notifications = new List<Tuple<DateTime, NotificationType, string, string>>();
        private bool isNotificationLoading;
        private ObservableCollection<Interface.IExchangeListItemViewModel> items;
        private Autodesk.DataExchange.Core.Enums.NotificationType messageImage;
        private string messageText;
        private bool isHyperlinkVisible;
        private string updateVersionDownloadUrl;
        private string loggedinUser = string.Empty;
        private string loggedinUserID = string.Empty;
        private string progressMessage;
        private ObservableCollection<ProjectInfo> projectList;
        protected ILogger logger;
        protected IHostingProvider hostingProvider;
        private IEventsController EventsController;
        #endregion

        #region Abstract Events
        public abstract event Delegates.SyncArgsEventHandler ReadOnlyBrowserExchangeViewTrigger;
        #endregion

        #region Abstract Props
        public abstract bool IsExchangeLoading { get; set; }
        public abstract bool IsSelectFolderControlLoaded { get; set; }
        public abstract bool IsZeroDocPresent { get; }
        public abstract bool IsCreateExchangeLinkVisible { get; }
        #endregion

        #region Abstract methods
        public abstract Task GetACCProjectAsync();
        public abstract void GetExchangesAsync(object obj);
        #endregion

        #region Properties
        /// <summary>
        /// Locks the loading status.
        /// </summary>
        ///<value>The lock loading status.</value>
        public bool LockLoadingStatus { get; private set; }

        /// <summary>
        /// Locks the display popup, which prevents duplicate notifcations from occuring.
        /// </summary>
        public bool LockDisplayPopup { get; set; }

        /// <summary>
        /// Gets or sets the read only browser view model.
        /// </summary>
        public Interface.IReadOnlyBrowserViewModel ReadOnlyBrowserViewModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is message loading].
        /// </summary>
        /// <remarks> This is used to show exchange ready message.
        /// Please do not use this field for generic purpose. </remarks>
        /// <value>
        ///   <c>true</c> if [is message loading]; otherwise, <c>false</c>.
        /// </value>
        /// 
        public bool IsNotificationLoading
        {
            get
            {
                return isNotificationLoading;
            }

            set
            {
                isNotificationLoading = value;
                OnPropertyChanged(nameof(IsNotificationLoading));
            }
        }
        /// <summary>
        /// Gets the exchange list items
        /// </summary>
        public ObservableCollection<Interface.IExchangeListItemViewModel> Items
        {
            get
            {
                // Created on first access. The handler is attached once, so every add, remove or
                // clear refreshes IsZeroDocPresent and IsCreateExchangeLinkVisible.
                if (items == null)
                {
                    items = new ObservableCollection<Interface.IExchangeListItemViewModel>();

                    items.CollectionChanged += ExchangeItemsCollectionChanged;
                }

                return items;
            }
        }

        /// <summary>
        /// To access the application registry
        /// </summary>
        public ApplicationRegistry ApplicationRegistry { get; }

        private void ExchangeItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsZeroDocPresent));
            OnPropertyChanged(nameof(IsCreateExchangeLinkVisible));
        }

        /// <summary>
        /// To fetch/set a Logged in User name
        /// </summary>
        public string LoggedinUser
        {
            get
            {
                return loggedinUser;
            }

            set
            {
                loggedinUser = value;
                OnPropertyChanged(nameof(LoggedinUser));
            }
        }

        /// <summary>
        /// To fetch/set a Logged in User ID
        /// </summary>
        public string LoggedinUserID
        {
            get
            {
                return loggedinUserID;
            }

            set
            {
                loggedinUserID = value;
                OnPropertyChanged(nameof(LoggedinUserID));
            }
        }

        /// <summary>
        /// To fetch/set a Logged in User initials to be displayed over profile icon
        /// </summary>
        public string LoggedinUserInitials
        {
            get
            {
                // LoggedinUser must not be null here. Examples: "first last" gives "FL",
                // "first.last" gives "FL", "a.b c" gives "AC" because spaces are tried first,
                // "solo" gives "S", and a blank name gives an empty string.
                string[] splitspace = this.LoggedinUser.Trim().ToUpper().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string[] splitdot = this.LoggedinUser.Trim().ToUpper().Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                if (splitspace.Length >= 2)
                {
                    return splitspace[0].Substring(0, 1) + splitspace[1].Substring(0, 1);
                }
                else if (splitdot.Length >= 2)
                {
                    return splitdot[0].Substring(0, 1) + splitdot[1].Substring(0, 1);
                }

                return splitspace.Length > 0 ? splitspace[0].Substring(0, 1) : string.Empty;
            }
        }

        /// <summary>
        /// To fetch/set a message image collection
        /// </summary>
        public Autodesk.DataExchange.Core.Enums.NotificationType MessageImage
        {
            get
            {
                return this.messageImage;
            }

            set
            {
                this.messageImage = value;
                OnPropertyChanged(nameof(MessageImage));
            }
        }

        /// <summary>
        /// To fetch/set the notification message text
        /// </summary>
        public string MessageText
        {
            get
            {
                return this.messageText;
            }

            set
            {
                this.messageText = value;
                OnPropertyChanged(nameof(MessageText));
            }
        }

        /// <summary>
        /// To fetch/set whether the notification hyperlink is visible
        /// </summary>
        public bool IsNotificationHyperlinkVisible
        {
            get
            {
                return this.isHyperlinkVisible;
            }

            set
            {
                this.isHyperlinkVisible = value;
                OnPropertyChanged(nameof(IsNotificationHyperlinkVisible));
            }
        }

        /// <summary>
        /// To fetch/set the download url
        /// </summary>
        public string UpdateVersionDownloadUrl
            {
                get
                {
                    return this.updateVersionDownloadUrl;
                }

                set
                {
                    this.updateVersionDownloadUrl = value;
                    OnPropertyChanged(nameof(UpdateVersionDownloadUrl));
                }
            }

        /// <summary>
        /// To fetch/set the progress message based on the activity in progress
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return this.progressMessage;
            }

            set
            {
                // While LockLoadingStatus is set, new text is dropped and the message shown at
                // lock time stays. The notification is still raised.
                if (!LockLoadingStatus)
                {
                    this.progressMessage = value;
                }
                OnPropertyChanged(nameof(ProgressMessage));
            }
        }

        /// <summary>
        /// To List down the project List
        /// </summary>
        public ObservableCollection<ProjectInfo> ProjectList
        {
            get
            {
                if (this.projectList == null)
                {
                    this.projectList = new ObservableCollection<ProjectInfo>();
                }

                return this.projectList;
            }
        }

        /// <summary>
        /// Gets or Sets the Help hyperlink action 
        /// </summary>
        public string HelpHyperlinkURL { get; set; }
        /// <summary>
        /// Gets or Sets the Terms of Use URL
        /// </summary>
        public string AutodeskTermsOfUseURL { get; set; }
        /// <summary>
        /// Gets or Sets the Privacy Policy URL
        /// </summary>
        public string AutodeskPrivacyPolicyURL { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// Clears the ItemList values
        /// </summary>
        public void ClearItems()
        {
            // Skipping an empty list avoids a needless Reset event.
            if (this.Items.Count > 0)
            {
                this.Items.Clear();
            }
        }

        /// <summary>
        /// Updates the state of Exchange Loading status, based on processing of big files.
        /// Allows to show the loading spinner in the ui as another action to get displayed
        /// since some action ends up with Message notification
        /// </summary>
        /// <param name="isExchangeLoading">true or false</param>
        /// <param name="message">message to be displayed</param>
        public void UpdateExchangeLoadingStatus(bool isExchangeLoading, string message)
        {
            // Order matters. On start the message is set before the lock is taken, so it is
            // accepted. On finish the lock is released before the final message is set, so that
            // message is not dropped.
            if (isExchangeLoading)
            {
                this.ProgressMessage = message;
                this.IsExchangeLoading = isExchangeLoading;
                this.LockLoadingStatus = isExchangeLoading;
            }
            else
            {            
                
                this.LockLoadingStatus = isExchangeLoading;
                this.IsExchangeLoading = isExchangeLoading;
                this.ProgressMessage = message;
            }
        }
        /// <summary>
        /// To clear exchange items of unloaded files
        /// </summary>
        /// <param name="exchangeId"></param>
        public async void UnloadExchange(string exchangeId)
        {
            // The caller cannot await this. UnloadExchangeAsync catches and logs its own
            // exceptions.
            await UnloadExchangeAsync(exchangeId);
        }
        /// <summary>
        /// To clear exchange items of unloaded files
        /// </summary>
        /// <param name="exchangeId"></param>
        public async Task UnloadExchangeAsync(string exchangeId)
        {
            try
            {
                // Unloads every selected read row together with the requested one. The requested
                // item is looked up and added when it is not already in the selection.
                var selectedGridItems = this.Items.Where(n => n.IsSelected && n.IsExchangeFromRead).ToList();
                if (!selectedGridItems.Any(n => n.ExchangeItem.ExchangeID == exchangeId))
                {
                    var exchangeItem = this.Items.FirstOrDefault(n => n.ExchangeItem.ExchangeID == exchangeId && n.IsExchangeFromRead);
                    selectedGridItems.Add(exchangeItem);
                }
                var selectedExchanges = (from n in selectedGridItems select n.ExchangeItem).ToList();
                // ExchangeReader is set only outside WriteOnly mode. Only the ids it reports as
                // unloaded are removed from Items and announced.
                var unloadedExchanges = await ExchangeReader.UnloadExchangesAsync(selectedExchanges);               
                foreach (var item in unloadedExchanges)
                {
                    var unloadedItem = this.Items.FirstOrDefault(n => n.ExchangeID == item);
                    if (unloadedItem != null)
                    {
                        this.Items.Remove(unloadedItem);
                    }
                }
                // One unloaded exchange is named alone. Several are joined with commas, as in "A,B
                // Exchanges unloaded".
                if (unloadedExchanges.Count() == 1)
                {
                    var exchangeItem = selectedExchanges.First(n => n.ExchangeID == unloadedExchanges.First());
                    DisplayMessage($"Exchange {exchangeItem.Name} unloaded", Core.Enums.NotificationType.SuccessNotification);
                }
                else if (unloadedExchanges.Count() > 1)
                {
                    var exchanges = string.Join(",", selectedExchanges.Where(n => unloadedExchanges.Contains(n.ExchangeID)).Select(n => n.Name));
                    DisplayMessage($"{exchanges} Exchanges unloaded", Core.Enums.NotificationType.SuccessNotification);
                }
                // Update events are unsubscribed only when Constants.EventingStatus equals "ON",
                // ignoring case.
                if (string.Equals(Constants.EventingStatus, "ON", StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (var item in unloadedExchanges)
                    {
                        await this.EventsController.UnsubscribeToExchangeUpdateEvent(item, true);
                    }
                }
            }
            catch (System.Exception e)
            {
                this.logger.Error(e);
            }
        }
        #endregion

        #region Command Actions

        /// <summary>
        /// Action on closing notification
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseNotification(object obj)
        {
            // Releasing LockDisplayPopup lets the next DisplayMessage show.
            this.LockDisplayPopup = false;
            this.IsNotificationLoading = false;
            this.IsNotificationHyperlinkVisible = false;
            this.UpdateVersionDownloadUrl = null;
        }

        /// <summary>
        /// To update the Message Image and Text
        /// </summary>
        /// <param name="message">Message to be displayed when loading exchanges</param>
        /// <param name="image"> Indicates as to which notification type should be shown based on the action </param>
        public void DisplayMessage(string message, Autodesk.DataExchange.Core.Enums.NotificationType image)
        {
            DisplayMessage(message, image, null);
        }

        /// <summary>
        /// To update the Message Image and Text
        /// </summary>
        /// <param name="message">Message to be displayed when loading exchanges</param>
        /// <param name="image"> Indicates as to which notification type should be shown based on the action </param>
        /// <param name="downloadUrl"> DownloadUrl for the latest package </param>
        public void DisplayMessage(string message, Autodesk.DataExchange.Core.Enums.NotificationType image, string downloadUrl)
        {
            // While locked, the message is dropped entirely. It goes neither to the popup nor to
            // the history nor to the debug log.
            if (this.LockDisplayPopup)
            {
                return;
            }

            this.IsNotificationLoading = true;
            this.MessageText = message;
            this.MessageImage = image;
            // The hyperlink shows only when a download URL is given. OnCloseNotification resets
            // both.
            this.IsNotificationHyperlinkVisible = downloadUrl != null;
            this.UpdateVersionDownloadUrl = downloadUrl;
            StartNotificationExpirationTimer();

            if (!string.IsNullOrEmpty(message))
            {
                // Environment.NewLine is removed so each history entry is one line. Embedded
                // newlines in any other form stay.
                string messageFormatted = message.Replace(Environment.NewLine, string.Empty);
                // Stamped with local time. The last item is the download URL just set above.
                notifications.Add(new Tuple<DateTime, Autodesk.DataExchange.Core.Enums.NotificationType, string, string>(DateTime.Now, image, messageFormatted, this.UpdateVersionDownloadUrl));
            }
            string fileLoadingMessage = "NotificationMessage: " + message;
            logger.Debug(fileLoadingMessage, "DisplayMessage");

        }

        /// <summary>
        /// To start the timer
        /// </summary>
        private void StartNotificationExpirationTimer()
        {
            // The timer and its Elapsed handler are created once and reused for every message. The
            // interval is 5000 ms.
            if (this.notificationExpirationTimer == null)
            {
                notificationExpirationTimer = new System.Timers.Timer();
                notificationExpirationTimer.Interval = 5000;//setting auto notification dismiss time to 5 seconds
                notificationExpirationTimer.Elapsed += OnNotificationExpired;
                notificationExpirationTimer.Enabled = true;
            }

            notificationExpirationTimer.Start();
        }

        /// <summary>
        /// Call back when the notification  timer elapsed (in 5 seconds)
        /// </summary>
        /// <param name="sender">source of the callback</param>
        /// <param name="e">timer elapsed event data</param>
        private void OnNotificationExpired(object sender, EventArgs e)
        {
            // AutoReset defaults to true, so the timer is stopped here to keep it from firing
            // every five seconds. Without a SynchronizingObject, this runs on a thread-pool
            // thread.
            this.OnCloseNotification(null);

            notificationExpirationTimer.Stop();
        }
        #endregion

        #region Protected Fields

        /// <summary>
        /// Gets or sets the exchange reader.
        /// </summary>
        public Core.Interface.IExchangeReader ExchangeReader { get; set; }

        #endregion

        #region Public Comands
        /// <summary>
        /// Gets or sets notification Close relay command
        /// </summary>
        public System.Windows.Input.ICommand CloseNotificationCommand { get; set; }

        /// <summary>
        /// Gets or sets Help hyperlink for the relay command
        /// </summary>
        public System.Windows.Input.ICommand HelpHyperlinkCommand { get; set; }

        /// <summary>
        /// Gets or sets AutodeskTermsOfUseURL command
        /// </summary>
        public System.Windows.Input.ICommand AutodeskTermsOfUseCommand { get; set; }

        /// <summary>
        /// Gets or sets AutodeskPrivacyPolicyURL command
        /// </summary>
        public System.Windows.Input.ICommand AutodeskPrivacyPolicyCommand { get; set; }
        /// <summary>
        /// Gets or sets applicationBasePath
        /// </summary>
        public string ApplicationBasePath { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewBaseViewModel"/> class.
        /// </summary>
        /// <param name="applicationRegistry">The application registry.</param>
        public MainViewBaseViewModel(ApplicationRegistry applicationRegistry)
        {
            this.ApplicationRegistry = applicationRegistry;
            this.logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
            this.hostingProvider = ApplicationRegistry.container.GetRequiredService<IHostingProvider>();

            // In WriteOnly mode ExchangeReader stays null, so members that use it need another
            // mode.
            if (this.ApplicationRegistry.Utilities.ApplicationMode != ApplicationMode.WriteOnly)
            {
                ExchangeReader = ApplicationRegistry.container.GetRequiredService<IExchangeReader>();
            }
            this.CloseNotificationCommand = new RelayCommand<object>(this.OnCloseNotification);
            this.HelpHyperlinkCommand = new RelayCommand<object>(this.HelpHyperlinkAction);
            this.AutodeskTermsOfUseCommand = new RelayCommand<object>(this.AutodeskTermsOfUseAction);
            this.AutodeskPrivacyPolicyCommand = new RelayCommand<object>(this.HelpHyperlinkCopyRight2Action);
            this.HelpHyperlinkURL = "https://help.vendor.example/view/DATAEXCHANGE/ENU/";
            this.AutodeskTermsOfUseURL = "https://www.vendor.example/company/terms-of-use/en/general-terms";
            this.AutodeskPrivacyPolicyURL = "https://www.vendor.example/company/legal-notices-trademarks/privacy-statement";
            this.EventsController = ApplicationRegistry.container.GetRequiredService<IEventsController>();
            // Through this handler the controller keeps a reference to this instance.
            this.EventsController.ExchangeModified += ExchangeModifieEventHandler;


        }
        #endregion

        #region Common methods
        private void ExchangeModifieEventHandler(object sender, ExchangeUpdatedEventArgs exchangeUpdatedEventArgs)
        {
            // Uses the field rather than Items, so no list is created when nothing has been
            // loaded.
            var loadedExchangeItem = items?.FirstOrDefault(item => item.ExchangeID == exchangeUpdatedEventArgs.ExchangeID);
            if (loadedExchangeItem != null)
            {
                // A modified exchange is marked as read and flagged as having an update.
                loadedExchangeItem.IsExchangeFromRead = true;
                loadedExchangeItem.IsUpdateAvailable = true;
            }
        }

        /// <summary>
        /// To Fetch notifications saved in the notification Popup
        /// </summary>
        public static List<Tuple<DateTime, Autodesk.DataExchange.Core.Enums.NotificationType, string, string>> GetSavedNotifications()
        {
            // Returns a copy, so callers can enumerate while new messages are added.
            return MainViewBaseViewModel.notifications.ToList();
        }

        private void HelpHyperlinkAction(object parameter)
        {
            // The URL property is handed to the shell as is. These properties can be reassigned
            // after construction.
            var uri = new ProcessStartInfo
            {
                FileName = this.HelpHyperlinkURL,
                UseShellExecute = true
            };
            Process.Start(uri);
        }

        /// <summary>
        /// Opens link Terms Of Use 
        /// </summary>
        /// <param name="parameter"></param>
        private void AutodeskTermsOfUseAction(object parameter)
        {
            var uri = new ProcessStartInfo
            {
                FileName = this.AutodeskTermsOfUseURL,
                UseShellExecute = true
            };
            Process.Start(uri);
        }

        /// <summary>
        /// Opens link Privacy Policy
        /// </summary>
        /// <param name="parameter"></param>
        private void HelpHyperlinkCopyRight2Action(object parameter)
        {
            var uri = new ProcessStartInfo
            {
                FileName = this.AutodeskPrivacyPolicyURL,
                UseShellExecute = true
            };
            Process.Start(uri);
        }

        /// <summary>
        /// Returns the last registered SuppressUIArgs whose runtime type is exactly T, so
        /// subclasses do not match. For a reference-type T, the result is null when none matches.
        /// </summary>
        protected T GetSuppressUIArgs<T>()
        {            
                var suppressionArgs = ApplicationRegistry.container.GetRequiredService<List<Core.SuppressUIArgs>>();
                T suppressUIArgs = (T)(object)suppressionArgs?.LastOrDefault(n => n.GetType() == typeof(T));

            return suppressUIArgs;           
        }

        #endregion
    }
}
