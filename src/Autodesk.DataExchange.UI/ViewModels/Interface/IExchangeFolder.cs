/*
 * Describes one node in a folder tree. It wraps a FolderInfo, links to its Parent and SubFolders,
 * and carries the expand, in-progress, selection and icon state that a tree view binds to.
 * Children are either fetched with GetSubFoldersAsync or built from an existing FolderInfo list
 * with SetSubFolders. UpdateImageSource refreshes the icon path after the state changes.
 */
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IExchangeFolder
    {
        ApplicationRegistry ApplicationRegistry { get; }
        FolderInfo AccFolderInfo { get; set; }
        string FolderName { get; set; }
        bool HasSubfolders { get; set; }
        string PermissionToolTip { get; }
        string ImageSource { get; set; }
        bool IsExpanded { get; set; }
        bool IsExpandInProgress { get; set; }
        bool IsSelected { get; set; }
        IExchangeFolder Parent { get; set; }
        List<IExchangeFolder> SubFolders { get; set; }
        Task GetSubFoldersAsync();
        void SetSubFolders(List<FolderInfo> subFolders);
        void UpdateImageSource();
    }
}
