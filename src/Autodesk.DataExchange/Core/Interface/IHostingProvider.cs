using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using System.Collections.Generic;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Hub, project, folder and exchange lookups against the hosting service.
    /// </summary>
    public interface IHostingProvider
    {
        Task<List<HubInfo>> GetHubsAsync();
        Task<HubInfo> GetHubAsync(string hubId);

        /// gets region of hub
        Task<string> GetRegionAsync(string hubId);
       
        Task<ProjectInfo> GetProjectInformationAsync(string hubId, string ProjectURN);
        Task<List<ProjectInfo>> GetHubsProjectsAsync();
        Task<List<ProjectInfo>> GetProjectsAsync(HubInfo hubInfo);

        /// <summary>
        /// To Get All the Top Folder URN.
        /// </summary>
        Task<List<FolderInfo>> GetProjectFoldersAsync(ProjectInfo projInfo);

        Task<List<FolderInfo>> GetChildrenFoldersAsync(FolderInfo folderInfo);

        /// <summary>
        /// To Delete the existing Exchange using ProjectId and File URN.
        /// </summary>
        Task DeleteExchangeAsync(string projectid, string fileUrn);

        /// <summary>
        /// To Get the folders permission
        /// </summary>
        Task GetProjectFoldersPermissionsAsync(List<FolderInfo> folders);

        /// <summary>
        /// To Get the Folders Exchanges of folder Id and corresponding project Id
        /// </summary>
        Task<ExchangeFilterResult> GetAllExchangesInfoAsync(string projectId, string folderId, int page, bool subFolder);

        /// <summary>
        /// To Get All Exchanges Using Project
        /// </summary>
        /// <param name="projectInfo"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        Task<ExchangeFilterResult> GetAllExchangesInfoAsync(ProjectInfo projectInfo, int page);
        /// <summary>
        /// Takes a token factory instead of a fixed token, so each call can obtain a current one.
        /// </summary>
        void Initialize(Func<string> getAccessToken, string accAPIBaseURL);

        Task<List<DeletedFolders>> CheckDeletedFoldersAsync(string projectId, List<string> folderIds);
        Task<ExchangeMetaData> GetExchangeMetaDataAsync(string projectId, string itemId);
        Task<string> GetHubIdAsync(string projectUrn);
        /// <summary>
        /// Arguments are untyped params, so their count and types are not checked at compile time.
        /// </summary>
        object GetObject(params object[] arguments);
        /// <summary>
        /// Falls back to ProjectType.ACC when no type is given.
        /// </summary>
        string GetId(ProjectType projectType = ProjectType.ACC);

        Task<string> GetRegionUsingRegionAPIAsync(string projectUrn);
    }
}
