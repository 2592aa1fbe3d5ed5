/*
 * Represents one exchange row in a list. Most properties read and write through a private
 * ExchangeItem, some of them raising change notifications, and each UI command is turned into an
 * event that the owning list handles. The item calls back UpdateVersion and
 * UpdateLastModifiedDate, so version and date changes made on it reach bindings. Menu state
 * depends on the list's selection: MultipleItemsSelected queries counts through
 * GetSelectedItemCount, may clear the selection, and sets the unload and delete visibility fields
 * that MenuItemClickedAction then announces. Several events are invoked without null checks, so
 * the owner must subscribe before the related command or setter runs.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Commands;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Autodesk.DataExchange.UI.ViewModels
{
    internal class ExchangeListItemViewModel : BaseViewModel, IExchangeListItemViewModel, IBaseViewModel
    {
        private ILogger logger = null;
        public ApplicationRegistry ApplicationRegistry { get; }
        /// <summary>
        /// Created once in the constructor; ExchangeItem exposes this same instance, and changes
        /// made directly on it raise no notifications here.
        /// </summary>
        private readonly ExchangeItem exchangeItem;
        private bool isSelected;
        private bool isVisibleUnloadExchnage;
        /// <summary>
        /// Starts true and is recomputed each time MultipleItemsSelected is read.
        /// </summary>
        private bool deleteMenuVisibility;
        private bool isExchangeThumbnailAvailable;
        private bool isUpdateAvailable;
        private System.Windows.Media.ImageSource exchangeThumbnailPreview;

        public event Delegates.AsyncArgsEventHandler SelectElementsTrigger;
        public event Delegates.ExchangeListItemEventHandler ViewExchangeActionTrigger;
        public event Delegates.ExchangeListItemEventHandler CopyExchangeActionTrigger;
        public event Delegates.UnloadExchangeEventHandler UnloadExchangeActionTrigger;
        public event Delegates.ExchangeListItemEventHandler DeleteExchangeTrigger;
        public event Delegates.SyncEventHandler DeleteMultipleExchangesTrigger;
        public event Delegates.ItemCountEventHandler GetSelectedItemCount;
        public event Delegates.SyncEventHandler ClearSelection;
        public event Delegates.SyncEventHandler ItemCheckTrigger;
        public event Delegates.ExchangeListItemUpdateEventHandler UpdateExchangeTrigger;
        public event Delegates.ExchangeListItemEventHandler GetLatestExchangeDetailsTrigger;

        public ExchangeListItemViewModel(ApplicationRegistry applicationRegistry)
        {
            ApplicationRegistry = applicationRegistry;
            logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
            // Callbacks route item-side updates through the FileVersion and LastModified setters,
            // which raise notifications.
            exchangeItem = new ExchangeItem
            {
                UpdateExchangeVersion = UpdateVersion,
                UpdateLastModified = UpdateLastModifiedDate
            };
            // Starts empty; the owner fills it.
            Attributes = new Dictionary<string, string>();

            #region Public Commands
            MenuItemClickedCommand = new RelayCommand<object>(MenuItemClickedAction);
            ExchangeUpdateUploadCommand = new RelayCommand<object>(ExchangeUpdateUploadAction);
            UpdateExchangeCommnand = new RelayCommand<object>(UpdateExchangeAction);
            SelectElementsCommand = new RelayCommand<object>(SelectElementsAction);
            DeleteExchangeCommnand = new RelayCommand<object>(DeleteExchangeAction);
            ViewOnWebExchangeCommnand = new RelayCommand<object>(ViewOnWebExchangeAction);
            CopyExchangeLinkCommand = new RelayCommand<object>(CopyExchangeLinkAction);
            UnloadExchangeCommand = new RelayCommand<object>(UnloadExchangeAction);
            GetLatestExchangeDetailsCommand = new RelayCommand<object>(GetLatestExchangeDetailsAction);
            #endregion

            deleteMenuVisibility = true;
        }

        #region Get/Set methods
        public string ExchangeImageSource
        {
            get
            {
                // Read exchanges show the download icon and all others show the upload icon.
                string imageSource = "../Resources/Default/ic_upload.png";
                if (this.IsExchangeFromRead)
                {
                    imageSource = "../Resources/Default/download.png";
                }
                return imageSource;
            }
        }
        public bool IsExchangeFromRead
        {
            get { return exchangeItem.IsExchangeFromRead; }
            set
            {
                exchangeItem.IsExchangeFromRead = value;
                // Only ExchangeImageSource is announced, because the icon is what depends on this
                // flag.
                OnPropertyChanged(nameof(ExchangeImageSource));
            }
        }
        public Guid ExternalGuid
        {
            get { return exchangeItem.ExternalGuid; }
            set { exchangeItem.ExternalGuid = value; }
        }
        public string ContainerID
        {
            get { return exchangeItem.ContainerID; }
            set { exchangeItem.ContainerID = value; }
        }
        public string CreatedDateTime
        {
            get { return exchangeItem.CreatedDateTime; }
            set
            {
                if (exchangeItem.CreatedDateTime != value)
                {
                    exchangeItem.CreatedDateTime = value;
                    OnPropertyChanged(nameof(CreatedDateTime));
                }
            }
        }
        public ICommand DeleteExchangeCommnand { get; }

        public string Description
        {
            get { return exchangeItem.Description; }
            set
            {
                if (exchangeItem.Description != value)
                {
                    exchangeItem.Description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        public string ExchangeID
        {
            get { return exchangeItem.ExchangeID; }
            set { exchangeItem.ExchangeID = value; }
        }
        public ExchangeItem ExchangeItem { get { return exchangeItem; } }
        public string FileURN
        {
            get { return exchangeItem.FileURN; }
            set { exchangeItem.FileURN = value; }
        }

        public string FileVersion
        {
            get { return exchangeItem.FileVersion; }
            set
            {
                exchangeItem.FileVersion = value;
                OnPropertyChanged(nameof(FileVersion));
            }
        }

        public string FolderURN
        {
            get { return exchangeItem.FolderURN; }
            set { exchangeItem.FolderURN = value; }
        }
        public string FolderTitle
        {
            get { return exchangeItem.FolderTitle; }
            set { exchangeItem.FolderTitle = value; }
        }
        public bool IsChecked
        {
            get { return exchangeItem.IsChecked; }
            set
            {
                // Raises a notification and ItemCheckTrigger only on an actual change;
                // ItemCheckTrigger is invoked without a null check, so it must be subscribed
                // before IsChecked changes.
                if (exchangeItem.IsChecked != value)
                {
                    exchangeItem.IsChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                    ItemCheckTrigger.Invoke();
                }
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsUpdateEnabled
        {
            get { return exchangeItem.IsUpdateEnabled; }
            set { exchangeItem.IsUpdateEnabled = value; }
        }

        public DateTime LastModified
        {
            get { return exchangeItem.LastModified; }
            set
            {
                if (exchangeItem.LastModified != value)
                {
                    exchangeItem.LastModified = value;
                }
                // Notifies even when the value is unchanged.
                OnPropertyChanged(nameof(LastModified));
            }
        }

        public string CreatedBy
        {
            get { return exchangeItem.CreatedBy; }
            set
            {
                if (exchangeItem.CreatedBy != value)
                {
                    exchangeItem.CreatedBy = value;
                    OnPropertyChanged(nameof(CreatedBy));
                }
            }
        }

        public string LastModifiedBy
        {
            get { return exchangeItem.LastModifiedBy; }
            set
            {
                if (exchangeItem.LastModifiedBy != value)
                {
                    exchangeItem.LastModifiedBy = value;
                    OnPropertyChanged(nameof(LastModifiedBy));
                }
            }
        }

        public string LastModifiedDate
        {
            get { return exchangeItem.LastModifiedDate; }
            set
            {
                if (exchangeItem.LastModifiedDate != value)
                {
                    exchangeItem.LastModifiedDate = value;
                    OnPropertyChanged(nameof(LastModifiedDate));
                }
            }
        }

        public ICommand MenuItemClickedCommand { get; }

        public ICommand ExchangeUpdateUploadCommand { get; }

        public bool MultipleItemsSelected
        {
            get
            {
                // The owner reports the total selected count and splits it into read and write
                // counts through the out parameters.
                int selectedCount = GetSelectedItemCount(out int readItemsCount, out int writeItemCount);
                // An unselected row clears the list's selection and then describes itself alone,
                // overriding the counts from the owner.
                if (!this.IsSelected)
                {
                    ClearSelection();
                    if (this.IsExchangeFromRead) { writeItemCount = 1; readItemsCount = 0; }
                    else { readItemsCount = 1; writeItemCount = 0; }
                    selectedCount = 1;
                }
                // Example: an unselected read row sets the write count to 1 and the read count to
                // 0, giving unload visible, delete hidden and a result of false; an unselected row
                // that is not from a read sets the read count to 1 and the write count to 0,
                // giving unload hidden and delete visible.
                isVisibleUnloadExchnage = (readItemsCount == 0 && writeItemCount >= 0 && this.IsExchangeFromRead);
                deleteMenuVisibility = writeItemCount == 0;
                // True only for a selected row that is part of a selection of two or more.
                return IsSelected && selectedCount > 1;
            }
        }

        /// <summary>
        /// Reflects the value from the last read of MultipleItemsSelected.
        /// </summary>
        public bool IsVisibleUnloadExchnage { get { return this.isVisibleUnloadExchnage; } }

        /// <summary>
        /// Reflects the value from the last read of MultipleItemsSelected.
        /// </summary>
        public bool DeleteMenuVisibility { get { return this.deleteMenuVisibility; } }

        public string Name
        {
            get { return exchangeItem.Name; }
            set
            {
                if (exchangeItem.Name != value)
                {
                    exchangeItem.Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }
        public string ProjectURN
        {
            get { return exchangeItem.ProjectURN; }
            set { exchangeItem.ProjectURN = value; }
        }

        public string SchemaNamespace
        {
            get { return exchangeItem.SchemaNamespace; }
            set { exchangeItem.SchemaNamespace = value; }
        }
        public string HubId
        {
            get { return exchangeItem.HubId; }
            set { exchangeItem.HubId = value; }
        }
        public string ExchangeThumbnail
        {
            get { return exchangeItem.ExchangeThumnail; }
            set { exchangeItem.ExchangeThumnail = value; }
        }

        public bool IsExchangeThumbnailAvailable
        {
            get { return this.isExchangeThumbnailAvailable; }
            set
            {
                this.isExchangeThumbnailAvailable = value;
                OnPropertyChanged(nameof(IsExchangeThumbnailAvailable));
            }
        }

        public string HubRegion
        {
            get { return exchangeItem.HubRegion; }
            set { exchangeItem.HubRegion = value; }
        }

        public bool IsUpdateAvailable
        {
            get { return this.isUpdateAvailable; }
            set
            {
                this.isUpdateAvailable = value;
                OnPropertyChanged(nameof(IsUpdateAvailable));
            }
        }
        public string ProjectName
        {
            get { return exchangeItem.ProjectName; }
            set { exchangeItem.ProjectName = value; }
        }

        public ProjectType ProjectType
        {
            get { return exchangeItem.ProjectType; }
            set { exchangeItem.ProjectType = value; }
        }

        public ICommand SelectElementsCommand { get; set; }

        public ICommand UpdateExchangeCommnand { get; }

        public ICommand ViewOnWebExchangeCommnand { get; }

        public ICommand CopyExchangeLinkCommand { get; }
        public ICommand UnloadExchangeCommand { get; }
        /// <summary>
        /// Replaceable dictionary of string attributes, empty by default.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }
        public string FolderPath { get; set; }
        public ICommand GetLatestExchangeDetailsCommand { get; }
        /// <summary>
        /// Notifies on every assignment so that bindings showing the thumbnail refresh.
        /// </summary>
        public System.Windows.Media.ImageSource ExchangeThumbnailPreview {
            get { return exchangeThumbnailPreview; }
            set {
                exchangeThumbnailPreview = value;
                OnPropertyChanged(nameof(ExchangeThumbnailPreview));
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Logs the failure and rethrows it to the caller.
        /// </summary>
        public void DeleteExchange()
        {
            try
            {
                DeleteExchangeTrigger(this);
            }
            catch (Exception e)
            {
                logger.Error(e);
                throw;
            }
        }
        /// <summary>
        /// Unlike DeleteExchange, failures are logged and swallowed, and false is always passed as
        /// the second argument.
        /// </summary>
        public void UpdateExchange()
        {
            try
            {
                UpdateExchangeTrigger(this, false);
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        #region Private Command Actions
        private void DeleteExchangeAction(object parameter)
        {
            // Reading MultipleItemsSelected may clear the selection first; when several rows are
            // selected, the whole batch goes to DeleteMultipleExchangesTrigger instead of deleting
            // this row.
            if (MultipleItemsSelected)
            {
                DeleteMultipleExchangesTrigger();
                return;
            }
            DeleteExchangeTrigger(this);
        }

        private void GetLatestExchangeDetailsAction(object parameter)
        {
            GetLatestExchangeDetailsTrigger(this);
        }

        private void MenuItemClickedAction(object parameter)
        {
            // Raised first so that bindings re-read MultipleItemsSelected, which updates both
            // visibility fields before their notifications go out.
            OnPropertyChanged(nameof(MultipleItemsSelected));
            OnPropertyChanged(nameof(IsVisibleUnloadExchnage));
            OnPropertyChanged(nameof(DeleteMenuVisibility));
        }

        private void ExchangeUpdateUploadAction(object parameter)
        {
            // Read exchanges fetch their latest details, while all others run an update.
            if (IsExchangeFromRead)
            {
                GetLatestExchangeDetailsAction(null);
                return;
            }
            UpdateExchangeAction(null);
        }

        private void UpdateExchangeAction(object parameter)
        {
            UpdateExchange();
        }

        private void SelectElementsAction(object parameter)
        {
            // Passes only the exchange id and does nothing when no handler is subscribed.
            SelectElementsTrigger?.Invoke(ExchangeItem.ExchangeID);
        }

        private void UpdateVersion(string version)
        {
            this.FileVersion = version;
        }
        private void UpdateLastModifiedDate(DateTime dateTime)
        {
            this.LastModified = dateTime;
        }

        private void ViewOnWebExchangeAction(object parameter)
        {
            ViewExchangeActionTrigger(this);
        }

        private void CopyExchangeLinkAction(object parameter)
        {
            CopyExchangeActionTrigger(this);
        }

        private void UnloadExchangeAction(object parameter)
        {
            // Null-safe like SelectElementsAction, unlike the other triggers, which throw when no
            // handler is subscribed.
            UnloadExchangeActionTrigger?.Invoke(ExchangeID);
        }
        #endregion

        #endregion
    }
}
