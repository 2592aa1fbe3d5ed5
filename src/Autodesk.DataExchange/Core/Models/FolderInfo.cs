#region Namespaces
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class that stores the folder information.
    /// </summary>
    public class FolderInfo : IFolderInfo
    {
        #region public properties
        /// <summary>
        /// The folder identifier.
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// The project identifier.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// The folder name.
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// Indicates if child folders are present.
        /// </summary>
        public bool IsChildFolderPresent { get; set; }

        /// <summary>
        /// Indicates if the folder is a special read only folder.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Indicates if there exists a folder beyond this page of results
        /// </summary>
        public bool Next { get; set; }

        /// <summary>
        /// Indicates if there was a page preceeding this one
        /// </summary>
        public bool Prev { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) logical group id
        /// </summary>
        public string HubId { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) region id
        /// </summary>
        public string HubRegion { get; set; }

        /// <summary>
        /// Project Name of the exchange / File
        /// </summary>
        public string ProjectName
        {
            // Plain storage with no validation; may be null when the source gives no project name.
            get;
            set;
        }

        /// <summary>
        /// Project Type (BIM360 or ACC) of the exchange
        /// </summary>
        public ProjectType? ProjectType
        {
            // Nullable, so null means the project type is unknown. Code reading it must handle the
            // missing case rather than assume a default.
            get;
            set;
        }

        #endregion
        /// <summary>
        /// Identifies the object type
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lists and bindings that display the object show the folder name. The result is null
            // when FolderName is unset.
            return FolderName;
        }

    }
}
