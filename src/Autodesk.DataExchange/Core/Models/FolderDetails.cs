#region Namespaces
using Autodesk.DataExchange.Core.Interface;
using System.Collections.Generic;
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class that represents the details of the folder.
    /// </summary>
    public class FolderDetails : IFolderDetails
    {
        /// <summary>
        /// Indicates if the next page of results is available
        /// </summary>
        public bool Next { get; set; }
        /// <summary>
        /// All folder object Information available in the folder 
        /// </summary>
        public List<FolderInfo> Folders { get; set; } = new List<FolderInfo>();
    }
}
