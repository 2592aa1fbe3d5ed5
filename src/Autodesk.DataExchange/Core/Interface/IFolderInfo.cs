/*
 * Describes one folder within a hub and project, with flags for child folders, read-only access,
 * and paging in both directions.
 */
using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface IFolderInfo
    {
        string FolderId { get; set; }
        string FolderName { get; set; }
        string HubId { get; set; }
        string HubRegion { get; set; }
        bool IsChildFolderPresent { get; set; }
        bool IsReadOnly { get; set; }
        bool Next { get; set; }
        bool Prev { get; set; }
        string ProjectId { get; set; }
        string ProjectName { get; set; }
        /// <summary>
        /// Nullable, so a folder may carry no project type.
        /// </summary>
        ProjectType? ProjectType { get; set; }
    }
}
