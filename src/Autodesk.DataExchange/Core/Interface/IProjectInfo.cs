/*
 * Describes a project and its hub by IDs, names, region, type and top folder link; ProjectInfo
 * sets the type to ACC by default.
 */
using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface IProjectInfo
    {
        string HubId { get; set; }
        string HubName { get; set; }
        string HubRegion { get; set; }
        string ProjectId { get; set; }
        string ProjectName { get; set; }
        ProjectType ProjectType { get; set; }
        string TopFolderLink { get; set; }
    }
}
