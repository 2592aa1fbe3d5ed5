using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Class for Project information
    /// </summary>
    public class ProjectInfo : IProjectInfo
    {
        /// <summary>
        /// Defaults the type to ACC, so a project built without setting it counts as ACC; BIM360
        /// must be set explicitly.
        /// </summary>
        public ProjectInfo()
        {
            ProjectType = ProjectType.ACC;
        }
        /// <summary>
        /// Human Readable HubName
        /// </summary>
        /// 
        public string HubName { get; set; }

        /// <summary>
        /// Human Readable Name of Project
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Https Top Folder Link of the project
        /// </summary>
        public string TopFolderLink { get; set; }

        /// <summary>
        /// Project Unique ID(URN)
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Hub Unique ID(URN)
        /// </summary>
        public string HubId { get; set; }

        public string HubRegion { get; set; }

        public ProjectType ProjectType { get; set; }

        /// <summary>
        /// Returns ProjectName, so anything that formats this object shows the project name.
        /// </summary>
        public override string ToString()
        {
            return ProjectName;
        }
    }
}
