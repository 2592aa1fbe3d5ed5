using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions;

namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// Tree node for a hosting folder. A folder with children starts with one placeholder child
    /// named with the loading text, and expanding replaces it with the real children.
    /// </summary>
    internal class ExchangeFolder : BaseViewModel, IExchangeFolder
    {
        //To show progress on subfolder load
        private readonly string loadingStr = Autodesk.DataExchange.Resources.Properties.Resources.Loading;
        private bool hasSubfolders;
        private bool isExpanded;
        private bool isSelected;
        private readonly IExchange model;
        private List<IExchangeFolder> subFolders;
        private string imageSource;
        private bool isExpandInProgress; //When ever user click on expand folder
        private ILogger logger;
        private IHostingProvider hostingProvider;

        /// <summary>
        /// To get the application registry
        /// </summary>
        public ApplicationRegistry ApplicationRegistry { get; }

        /// <summary>
        /// To get and set the acc folder information
        /// </summary>
        public FolderInfo AccFolderInfo { get; set; }

        /// <summary>
        /// To get and set the folder name
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// To get and set if folder has sub-folders
        /// </summary>
        //To check if a folder has subfolders to show expander
        public bool HasSubfolders
        {
            get => hasSubfolders;
            set
            {
                hasSubfolders = value;
                OnPropertyChanged(nameof(HasSubfolders));
            }
        }

        /// <summary>
        /// To get the permission tool tip
        /// </summary>
        /// <remarks>If folder has read-only permission, it would show the tool tip</remarks>
        public string PermissionToolTip
        {
            get
            {
                var toolTipText = Autodesk.DataExchange.Resources.Properties.Resources.FolderPermissionToolTip;
                // Only read-only folders show a tool tip. IsSelected raises this property so it is
                // re-read.
                if (AccFolderInfo != null && AccFolderInfo.IsReadOnly)
                    return toolTipText;
                return null;
            }
        }

        /// <summary>
        /// To get and set if folder has Subffolders
        /// </summary>
        public bool HasSubFolders { get; set; }

        /// <summary>
        /// To get and set the source image to represent 
        /// folder state i.e. Expanded, Collapsed and loading
        /// </summary>
        public string ImageSource
        {
            get => imageSource;
            set
            {
                imageSource = value;
                OnPropertyChanged(nameof(ImageSource));
            }
        }

        /// <summary>
        /// To track and set folder expanded 
        /// collapsed state
        /// </summary>
        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
                UpdateImageSource();
                // Loads when expanded with no list, or when the only child is the placeholder,
                // matched by name. The second case does not check the new expanded state.
                if ((isExpanded && subFolders == null)
                    || (subFolders.Count == 1 && subFolders.First().FolderName == loadingStr))
                {
                    SubFolders.Clear();

                    // The task is not awaited, so every failure must be handled inside it.
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            IsExpandInProgress = true;
                            UpdateImageSource();
                            await GetSubFoldersAsync();
                        }
                        catch (System.Exception ex)
                        {
                            logger.Error(ex);
                            IsExpandInProgress = false;
                            // Putting the placeholder back lets a later expand retry the load.
                            SubFolders = new List<IExchangeFolder> { new ExchangeFolder(loadingStr, this, false) };
                            UpdateImageSource();
                        }
                    });
                }

            }
        }

        /// <summary>
        /// To track the getsubfolder in progress state
        /// </summary>
        public bool IsExpandInProgress
        {
            get => isExpandInProgress;
            set
            {
                isExpandInProgress = value;
                OnPropertyChanged(nameof(IsExpandInProgress));
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
                OnPropertyChanged(nameof(PermissionToolTip));
            }
        }

        public IExchangeFolder Parent { get; set; }

        public List<IExchangeFolder> SubFolders
        {
            get => subFolders;
            set
            {
                subFolders = value;
                OnPropertyChanged(nameof(SubFolders));
            }
        }

        /// <summary>
        /// folderInfo must not be null, and the registry must provide a logger and a hosting
        /// provider.
        /// </summary>
        public ExchangeFolder(FolderInfo folderInfo, IExchangeFolder parent, IExchange model,
            ApplicationRegistry applicationRegistry)
        {
            ApplicationRegistry = applicationRegistry;
            logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
            hostingProvider = ApplicationRegistry.container.GetRequiredService<IHostingProvider>();

            AccFolderInfo = folderInfo;
            FolderName = folderInfo.FolderName;
            this.model = model;
            Parent = parent;
            HasSubFolders = folderInfo.IsChildFolderPresent;

            IsExpandInProgress = false;

            SubFolders = new List<IExchangeFolder>();
            if (HasSubFolders)
            {
                //Added Dummy Subfolder Item which shows Loading Item in tree at begining
                //This dummy item gets cleared once actual SubFolders are added
                SubFolders.Add(new ExchangeFolder(loadingStr, this, false));
            }

            UpdateImageSource();
        }

        /// <summary>
        /// Used for placeholders. It has no logger, provider or model, so such a node cannot load
        /// children.
        /// </summary>
        public ExchangeFolder(string folderName, IExchangeFolder parent, bool hasSubFolders)
        {
            FolderName = folderName;
            Parent = parent;
            HasSubFolders = hasSubFolders;

            IsExpandInProgress = false;

            SubFolders = new List<IExchangeFolder>();
            if (hasSubFolders)
            {
                //Dummy Subfolder
                SubFolders.Add(new ExchangeFolder(loadingStr, this, false));
            }

            UpdateImageSource();
        }

        /// <summary>
        /// To get sub-folders in async mode of a parent folder
        /// </summary>
        /// <returns>collection of sub-folders</returns>
        public async Task GetSubFoldersAsync()
        {
            //This is a workAround to close the Subfolder variable
            isExpanded = true;
            // The field above is set directly to skip the IsExpanded setter and the load it would
            // start. Only the notification is raised here.
            OnPropertyChanged(nameof(IsExpanded));

            var folders = await hostingProvider.GetChildrenFoldersAsync(AccFolderInfo);

            await hostingProvider.GetProjectFoldersPermissionsAsync(folders);

            // GetSubFolders also ends the in-progress state. A failure in either provider call
            // propagates to the caller.
            SubFolders = GetSubFolders(folders);
        }

        /// <summary>
        /// Replaces the sub-folders with the given folders and marks the folder as expanded
        /// </summary>
        /// <param name="subFolders"> sub-folders to be loaded</param>
        public void SetSubFolders(List<FolderInfo> subFolders)
        {
            // This is a workAround to close the Subfolder variable
            isExpanded = true;
            // Same setter bypass as in GetSubFoldersAsync; the children are set synchronously with
            // no loading state.
            OnPropertyChanged(nameof(IsExpanded));

            SubFolders.Clear();
            foreach (var subfolder in subFolders)
            {
                SubFolders.Add(new ExchangeFolder(subfolder, this, model, ApplicationRegistry));
            }
        }

        /// <summary>
        /// To update image source on exchange folder
        /// </summary>
        public void UpdateImageSource()
        {
            // State of the folder is in progress
            if (IsExpandInProgress)
            {
                ImageSource = "/Autodesk.DataExchange.UI;component/Resources/Images/Loading16X16.png"; 
                return;
            }

            // State of folder is expanded
            if (IsExpanded)
            {
                ImageSource = "/Autodesk.DataExchange.UI;component/Resources/Images/TreeExpand24X24.png";
                return;
            }

            //State of the folder is collapsed in otherwise 
            ImageSource = "/Autodesk.DataExchange.UI;component/Resources/Images/TreeCollapse24X24.png";

        }

        #region Private Method(s)
        /// <summary>
        /// Builds the exchange sub-folders from the given folders
        /// and ends the loading state of this folder.
        /// </summary>
        /// <param name="folders">sub-folders to be wrapped</param>
        /// <returns>a collection of exchange sub-folders</returns>
        private List<IExchangeFolder> GetSubFolders(List<FolderInfo> folders)
        {
            List<IExchangeFolder> subFolders = new List<IExchangeFolder>();

            foreach (FolderInfo folder in folders)
            {
                subFolders.Add(new ExchangeFolder(folder, this, model, ApplicationRegistry));
            }

            // The loading state ends before the result is returned, so the icon changes before
            // SubFolders is assigned.
            IsExpandInProgress = false;
            UpdateImageSource();

            return subFolders;
        }
        #endregion
    }

}
