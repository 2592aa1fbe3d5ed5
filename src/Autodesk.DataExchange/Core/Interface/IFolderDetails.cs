/*
 * Holds a batch of folders and a Next flag that tells whether more follow.
 */
using System.Collections.Generic;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface IFolderDetails
    {
        List<FolderInfo> Folders { get; set; }

        bool Next { get; set; }
    }
}
