/*
 * Wraps a hosting service's REST endpoints for hubs, projects, folders, exchanges, folder
 * permissions and regions behind IHostingProvider. Each call builds an APIRequest and sends it
 * through AccAPI.CallAPIAsync with a token from getAccessToken, then parses the JSON body with
 * Newtonsoft into response models and maps those into HubInfo, ProjectInfo or FolderInfo.
 * Navigation is chained: a hub's Link is the URL for its projects, a project's TopFolderLink is
 * the URL for its top folders, and a folder's ids feed the children, exchange and permission
 * requests. apiUrl and getAccessToken must be set by the two-argument constructor or Initialize
 * before any request is made. Most failures are logged and rethrown, but some non-200 responses
 * return null or an empty list instead.
 */
namespace Autodesk.DataExchange.Extensions.HostingProvider
{
    using Autodesk.DataExchange.Core.Enums;
    using Autodesk.DataExchange.Core.Interface;
    using Autodesk.DataExchange.Core.Models;
    using Autodesk.DataExchange.Exceptions;
    using Autodesk.DataExchange.Extensions.HostingProvider.Enums;
    using Autodesk.DataExchange.Extensions.HostingProvider.Interface;
    using Autodesk.DataExchange.Extensions.HostingProvider.Models;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements <see cref="IHostingProvider"/>.
    /// </summary>
    public class ACC : IHostingProvider
    {
        /// <summary>
        /// Base URL for the project API. Hub and project calls append paths to it directly, while
        /// the data, command and region calls first remove "/project/v1" from it, so a base ending
        /// in that segment serves both kinds of endpoint.
        /// </summary>
        private string apiUrl;
        /// <summary>
        /// Invoked once per request rather than cached, so a delegate that refreshes tokens gives
        /// every call a current token. It stays null after the default constructor until Initialize
        /// assigns it.
        /// </summary>
        private Func<string> getAccessToken;
        /// <summary>
        /// Backing field for AccAPI. It can be injected through the setter, or it is created on
        /// first use.
        /// </summary>
        private IHttpRequestWrapper accAPI;

        /// <summary>
        /// Initializes a new instance of the <see cref="ACC"/> class.
        /// Default constructor.
        /// </summary>
        public ACC()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ACC"/> class.
        /// Overloaded constructor.
        /// </summary>
        /// <param name="logger">The object to use for logging.</param>
        /// <param name="getAccessToken">The anonymous function to get access token.</param>
        public ACC(ILogger logger, Func<string> getAccessToken)
        {
            // The logger is set through the Logging type, not stored on this instance, and every
            // Logging.logger?.Error call in this class writes to it.
            Logging.SetLogger(logger);
            // Starts from the built-in base URL. Initialize can later replace it with another
            // base.
            this.apiUrl = Constants.ACCWebUrl;
            this.getAccessToken = getAccessToken;
        }

        /// <summary>
        /// The AccAPI.
        /// </summary>
        internal IHttpRequestWrapper AccAPI
        {
            get
            {
                // Lazy creation: the first read builds an ACCAPI, unless a wrapper was assigned
                // through the setter before that read, in which case the assigned one is kept.
                if (this.accAPI == null)
                {
                    this.accAPI = new ACCAPI();
                }

                return this.accAPI;
            }

            set
            {
                this.accAPI = value;
            }
        }

        /// <inheritdoc/>
        public void Initialize(Func<string> getAccessToken, string accAPIBaseURL)
        {
            // Both arguments are checked before either field is written, so a failed call leaves
            // the earlier token delegate and URL in place.
            if (getAccessToken == null)
            {
                throw new ArgumentNullException(nameof(getAccessToken));
            }

            // An empty URL is rejected as well as null, because every endpoint string below is
            // built by appending to this value.
            if (string.IsNullOrEmpty(accAPIBaseURL))
            {
                throw new ArgumentNullException(nameof(accAPIBaseURL));
            }

            this.getAccessToken = getAccessToken;
            this.apiUrl = accAPIBaseURL;
        }

        /// <inheritdoc/>
        public async Task<List<HubInfo>> GetHubsAsync()
        {
            // Check response
            try
            {
                // The filter keeps only hubs of this account extension type. The status code is
                // not examined, so the body is parsed as it is, and a parse or mapping failure is
                // logged and rethrown.
                string url = this.apiUrl + "/hubs?filter[extension.type]=hubs:autodesk.bim360:Account";
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                List<HubInfo> hubInfos = new List<HubInfo>();
                HubAPIResponse obj = JsonConvert.DeserializeObject<HubAPIResponse>(httpResponse.Response);
                // Each hub's Link is the related-projects URL that GetProjectsAsync later requests
                // as it stands.
                foreach (var item in obj.Data)
                {
                    hubInfos.Add(new HubInfo
                    {
                        HubId = item.Id,
                        HubName = item.Attributes.Name,
                        HubRegion = item.Attributes.Region,
                        Link = item.Relationships.Projects.Links.Related.Href,
                    });
                }

                return hubInfos;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<HubInfo> GetHubAsync(string hubId)
        {
            if (string.IsNullOrEmpty(hubId))
            {
                throw new ArgumentNullException(nameof(hubId));
            }

            // Check response
            try
            {
                // The hub id is appended to the path without encoding. This response carries a
                // single Data object instead of a list.
                string url = this.apiUrl + "/hubs/" + hubId;
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                HubInfo hubInfo = new HubInfo();
                // The mapping matches GetHubsAsync, so a HubInfo built here can be passed straight
                // to GetProjectsAsync.
                HubData hub = JsonConvert.DeserializeObject<HubIDAPIResponse>(httpResponse.Response).Data;
                hubInfo.HubId = hub.Id;
                hubInfo.HubName = hub.Attributes.Name;
                hubInfo.HubRegion = hub.Attributes.Region;
                hubInfo.Link = hub.Relationships.Projects.Links.Related.Href;
                return hubInfo;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<string> GetRegionAsync(string hubId)
        {
            if (string.IsNullOrEmpty(hubId))
            {
                throw new ArgumentNullException(nameof(hubId));
            }

            // Check response
            try
            {
                if (!string.IsNullOrEmpty(hubId))
                {
                    // The region costs a full hub fetch through GetHubAsync, and only HubRegion is
                    // taken from the result.
                    HubInfo hubInfo = await this.GetHubAsync(hubId);

                    return hubInfo?.HubRegion;
                }
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }

            return null;
        }

        /// <inheritdoc/>
        public async Task<List<ProjectInfo>> GetHubsProjectsAsync()
        {
            // Check response
            try
            {
                // request for Hubs
                string url = this.apiUrl + "/hubs?filter[extension.type]=hubs:autodesk.bim360:Account";
                // The hub list is requested exactly as in GetHubsAsync, but each hub is then
                // expanded into its projects.
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                List<ProjectInfo> response = new List<ProjectInfo>();
                Logging.logger?.Debug(this, "Deserializing GetHubsProjectAsync response - " + httpResponse.Response);
                HubAPIResponse obj = JsonConvert.DeserializeObject<HubAPIResponse>(httpResponse.Response);
                Logging.logger?.Debug(this, "Success in deserializing GetHubsProjectAsync response");
                // One task per hub; all project requests run at the same time instead of one after
                // another.
                List<Task> lstProjectCallTasks = new List<Task>(); // List of tasks to be performed
                // The lock object guards the shared result list, because List<T> is not safe for
                // concurrent AddRange calls from the per-hub tasks.
                object syncObject = new object(); // we need a syncObject object to keep code marked lock thread safe
                foreach (var item in obj.Data)
                {
                    HubInfo hubInfo = new HubInfo
                    {
                        HubId = item.Id,
                        HubName = item.Attributes.Name,
                        HubRegion = item.Attributes.Region,
                        Link = item.Relationships.Projects.Links.Related.Href,
                    };

                    // The task is started here and not awaited, so the projects of all hubs are
                    // requested concurrently.
                    lstProjectCallTasks.Add(this.GetProjectsForHubAsync(hubInfo, response, syncObject));
                }

                // If any hub's request fails, WhenAll rethrows that failure and the projects
                // already collected from other hubs are discarded.
                await Task.WhenAll(lstProjectCallTasks);
                Logging.logger?.Debug(this, "GetHubsProjectsAsync success!");
                // Hubs finish in any order, so the merged list is sorted by ProjectName with the
                // default comparer to give a stable result.
                return response.OrderBy(x => x.ProjectName).ToList();
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Fetches one hub's projects without a lock, then appends them under syncObject. The lock
        /// is the only point where the shared list is touched.
        /// </summary>
        private async Task GetProjectsForHubAsync(HubInfo hubInfo, List<ProjectInfo> response, object syncObject)
        {
            List<ProjectInfo> accProjectInfoList = await this.GetProjectsAsync(hubInfo);
            lock (syncObject)
            {
                response.AddRange(accProjectInfoList);
            }
        }

        /// <inheritdoc/>
        public async Task<List<ProjectInfo>> GetProjectsAsync(HubInfo hubInfo)
        {
            // Check response
            try
            {
                // The checks sit inside the try, so invalid input is also logged before the
                // ArgumentNullException reaches the caller.
                if (hubInfo == null)
                {
                    throw new ArgumentNullException(nameof(hubInfo));
                }

                if (string.IsNullOrEmpty(hubInfo.Link))
                {
                    throw new ArgumentNullException(nameof(hubInfo.Link));
                }

                if (string.IsNullOrEmpty(hubInfo.HubName))
                {
                    throw new ArgumentNullException(nameof(hubInfo.HubName));
                }

                // The hub's Link is used as the full request URL; no base URL is added.
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = hubInfo.Link,
                    Type = HttpMethod.Get,
                };
                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                List<ProjectInfo> response = new List<ProjectInfo>();
                ProjectAPIResponse projectResponse = JsonConvert.DeserializeObject<ProjectAPIResponse>(httpResponse.Response);
                // A body that parses to null, or that has no Data, yields an empty list instead of
                // an error.
                if (projectResponse != null && projectResponse.Data != null)
                {
                    // Only projects whose extension data has a ProjectType of exactly "ACC" or
                    // "BIM360" are kept, compared case-sensitively. Entries missing any step of
                    // the Attributes → Extension → Data chain are skipped.
                    foreach (var item in projectResponse.Data.Where(proj => proj.Attributes != null && proj.Attributes.Extension != null && proj.Attributes.Extension.Data != null && (string.Equals(proj.Attributes.Extension.Data.ProjectType, "ACC") || string.Equals(proj.Attributes.Extension.Data.ProjectType, "BIM360"))))
                    {
                        // Projects without a TopFolders relationship are dropped, because
                        // GetProjectFoldersAsync needs TopFolderLink.
                        if (item.Relationships.TopFolders != null)
                        {
                            response.Add(new ProjectInfo
                            {
                                HubName = hubInfo.HubName,
                                HubRegion = hubInfo.HubRegion,
                                HubId = hubInfo.HubId,
                                TopFolderLink = item.Relationships.TopFolders.Links.Related.Href,
                                ProjectId = item.Id,
                                ProjectName = item.Attributes.Name,
                            });

                            // Project is of type ProjectType.ACC for 3leg + 2leg and ProjectType.BIM360 for 2leg for BIM360
                            if (item.Attributes.Extension.Data.ProjectType?.ToUpper() == "BIM360")
                            {
                                // ^1 is the entry added just above. After the exact-match filter,
                                // "BIM360" maps to ProjectType.BIM360 and "ACC" falls to the else
                                // branch as ProjectType.ACC.
                                response[^1].ProjectType = ProjectType.BIM360;
                            }
                            else
                            {
                                response[^1].ProjectType = ProjectType.ACC;
                            }
                        }
                    }
                }

                // Project names are sorted with the default culture-aware comparer, whereas folder
                // lists in this class use OrdinalIgnoreCase.
                response = response.OrderBy(n => n.ProjectName).ToList();

                return response;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<List<FolderInfo>> GetProjectFoldersAsync(ProjectInfo projectInfo)
        {
            // These checks run outside the try, so unlike most methods here, these argument errors
            // are not logged.
            if (projectInfo == null)
            {
                throw new ArgumentNullException(nameof(projectInfo));
            }

            if (string.IsNullOrEmpty(projectInfo.TopFolderLink))
            {
                throw new ArgumentNullException(nameof(projectInfo.TopFolderLink));
            }

            if (string.IsNullOrEmpty(projectInfo.ProjectId))
            {
                throw new ArgumentNullException(nameof(projectInfo.ProjectId));
            }

            try
            {
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = projectInfo.TopFolderLink,
                    Type = HttpMethod.Get,
                };

                // TopFolderLink is requested as the full URL, as GetProjectsAsync set it.
                HTTPResponse response = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                TopFolderAPIResponse t = JsonConvert.DeserializeObject<TopFolderAPIResponse>(response.Response);

                List<FolderInfo> folderlist = new List<FolderInfo>();
                if (t != null)
                {
                    // Only top folders whose FolderType is "normal" are returned. Each entry must
                    // carry the full Attributes → Extension → Data chain for this predicate to
                    // evaluate.
                    var topFolder = t.Data.FindAll(x => x.Attributes.Extension.Data.FolderType == "normal");
                    if (topFolder != null)
                    {
                        try
                        {
                            foreach (var item in topFolder)
                            {
                                FolderInfo f = new FolderInfo()
                                {
                                    FolderId = item.Id,
                                    FolderName = item.Attributes.Name,
                                    ProjectId = projectInfo.ProjectId,
                                    HubRegion = projectInfo.HubRegion,
                                    HubId = projectInfo.HubId,
                                    ProjectName = projectInfo.ProjectName,
                                    ProjectType = projectInfo.ProjectType,
                                };

                                folderlist.Add(f);
                                // Each probe is awaited in turn, so every returned folder already
                                // has IsChildFolderPresent set. This costs at least one extra
                                // request per top folder.
                                await this.HasChildFolders(f);
                            }
                        }
                        catch (OperationCanceledException ex)
                        {
                            Logging.logger?.Error(ex);
                        }
                        catch (Exception e)
                        {
                            Logging.logger?.Error(e);
                            throw;
                        }
                    }
                }

                // Sorting ignores case and uses ordinal comparison. For example, "b" and "B"
                // compare as equal, and "a" sorts before "B".
                folderlist = folderlist.OrderBy(n => n.FolderName, StringComparer.OrdinalIgnoreCase).ToList();
                return folderlist;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task DeleteExchangeAsync(string projectId, string fileUrn)
        {
            try
            {
                if (string.IsNullOrEmpty(projectId))
                {
                    throw new ArgumentNullException(nameof(projectId));
                }

                if (string.IsNullOrEmpty(fileUrn))
                {
                    throw new ArgumentNullException(nameof(fileUrn));
                }

                // The token is read once and reused for the request. An empty token stops the call
                // before anything is sent.
                string access_token = this.getAccessToken();
                if (string.IsNullOrEmpty(access_token))
                {
                    throw new NotFoundException("Access token not found.");
                }

                // Builds a JSON:API body that posts a new version of the item with the "Deleted"
                // extension type. The item is removed by creating a version, not by sending an
                // HTTP DELETE.
                dynamic root = new System.Dynamic.ExpandoObject();
                root.jsonapi = new System.Dynamic.ExpandoObject();
                root.jsonapi.version = "1.0";

                root.data = new System.Dynamic.ExpandoObject();
                root.data.type = "versions";
                root.data.attributes = new System.Dynamic.ExpandoObject();
                root.data.attributes.extension = new System.Dynamic.ExpandoObject();
                root.data.attributes.extension.type = "versions:autodesk.core:Deleted";
                root.data.attributes.extension.version = "1.0";
                root.data.relationships = new System.Dynamic.ExpandoObject();
                root.data.relationships.item = new System.Dynamic.ExpandoObject();
                root.data.relationships.item.data = new System.Dynamic.ExpandoObject();
                root.data.relationships.item.data.type = "items";
                root.data.relationships.item.data.id = fileUrn;
                var jsonToPost = JsonConvert.SerializeObject(root);
                var data = new StringContent(jsonToPost, Encoding.UTF8, "application/json");
                // For a base ending in "/project/v1", the URL becomes the base without it plus
                // "/data/v1/projects/{projectId}/versions".
                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(new APIRequest
                {
                    APIURL = this.apiUrl.Replace("/project/v1", string.Empty) + "/data" + "/v1/projects/" + projectId + "/versions",
                    Type = HttpMethod.Post,
                }, access_token, data, HTTPResponseType.ReadAsString);
                // Only 201 counts as success here. Any other status, including 200, becomes an
                // HTTPResponseException that carries the status and the body.
                if (httpResponse.StatusCode != 201)
                {
                    throw new HTTPResponseException(httpResponse.StatusCode, httpResponse.Response);
                }
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<List<DeletedFolders>> CheckDeletedFoldersAsync(string projectId, List<string> folderIds)
        {
            try
            {
                if (string.IsNullOrEmpty(projectId))
                {
                    throw new ArgumentNullException(nameof(projectId));
                }

                // An empty list is rejected the same way as null, so the command is never posted
                // without resources.
                if (folderIds == null || folderIds.Count == 0)
                {
                    throw new ArgumentNullException(nameof(folderIds));
                }

                string accessToken = this.getAccessToken();
                if (string.IsNullOrEmpty(accessToken))
                {
                    throw new NotFoundException("Access token not found.");
                }

                // Builds the CheckDeletedFolder command body. Its resources list is filled in
                // below, one entry per folder id.
                var checkFolderRequest = new CheckFolderRequest()
                {
                    Jsonapi = new Core.Models.Jsonapi()
                    {
                        Version = "1.0"
                    },
                    Data = new Data()
                    {
                        Type = "commands",
                        Attributes = new Attributes()
                        {
                            Extension = new Core.Models.Extension()
                            {
                                Type = "commands:autodesk.core:CheckDeletedFolder",
                                Version = "1.0.0"
                            }
                        },
                        Relationships = new Core.Models.Relationships()
                        {
                            Resources = new Resources()
                        }
                    }
                };

                var lstFoldersToCheck = new List<Datum>();

                // Ids are sent in the given order and are not deduplicated.
                foreach (var folderId in folderIds)
                {
                    var folderToCheck = new Datum()
                    {
                        Type = "folders",
                        Id = folderId
                    };
                    lstFoldersToCheck.Add(folderToCheck);
                }
                checkFolderRequest.Data.Relationships.Resources.Data = lstFoldersToCheck;

                var jsonToPost = new StringContent(JsonConvert.SerializeObject(checkFolderRequest), Encoding.UTF8, "application/json");

                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(new APIRequest
                {
                    APIURL = this.apiUrl.Replace("/project/v1", string.Empty) + "/data" + "/v1/projects/" + projectId + "/commands",
                    Type = HttpMethod.Post,
                }, accessToken, jsonToPost, HTTPResponseType.ReadAsString);
                var checkedFolders = new List<DeletedFolders>();
                // A non-200 response is logged and an empty list is returned instead of an
                // exception. An empty result can therefore come from a failed request as well as
                // from a response with no deletions.
                if (httpResponse.StatusCode != 200) //OK
                {
                    Logging.logger.Error("Error in CheckDeletedFoldersAsync:\n" +
                                         $"StatusCode: {httpResponse.StatusCode} - ResponseDetails: {httpResponse.Response.ToString()}",
                                         nameof(CheckDeletedFoldersAsync));

                    //Return an empty list if the response of the request wasn't succesfull
                    return checkedFolders;
                }

                 // The deletion entries sit deep in the response, under Data → Attributes →
                 // Extension → Data → Deletion. Each entry maps to one DeletedFolders with its id,
                 // flag and type.
                 var checkedFoldersInfo = JsonConvert.DeserializeObject<CheckDeletedFolderAPIResponse>(httpResponse.Response).Data.Attributes.Extension.Data.Deletion;

                foreach (var deletion in checkedFoldersInfo)
                {
                    var deletedFolder = new DeletedFolders()
                    {
                        FolderURN = deletion.Id,
                        Deleted = deletion.Deleted,
                        DeletionType = deletion.Type
                    };

                    checkedFolders.Add(deletedFolder);
                }

                return checkedFolders;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<List<FolderInfo>> GetChildrenFoldersAsync(FolderInfo folderInfo)
        {
            // Check response
            try
            {
                // Pages are zero-based. The loop asks for page 0, 1, 2… while each page reports a
                // next link, and -1 is the sentinel that ends it.
                int page = 0;
                List<FolderInfo> allFolderInfo = new List<FolderInfo>();
                // Collects the child-folder probes started for every folder on every page. They
                // run while later pages are still being fetched.
                List<Task> innerCalls = new List<Task>();
                do
                {
                    // Each page's folders come back already sorted, and the probes for those
                    // folders have been added to innerCalls by the time the page returns.
                    FolderDetails folderDetails = await this.GetChildrenFolder(folderInfo, page, innerCalls).ConfigureAwait(false);
                    // Store the folder info that was returned
                    if (folderDetails.Folders.Count > 0)
                    {
                        allFolderInfo.AddRange(folderDetails.Folders);
                    }

                    // See if more data is available
                    if (folderDetails.Next)
                    {
                        page += 1;
                    }
                    else
                    {
                        page = -1;
                    }
                }
                while (page != -1);

                // The probes change the FolderInfo objects already in allFolderInfo. Awaiting them
                // here makes sure IsChildFolderPresent is final before the list is returned, and a
                // failed probe fails the whole call.
                await Task.WhenAll(innerCalls).ConfigureAwait(false);
                // Pages are sorted on their own, so the merged list is sorted again to order
                // folders across page boundaries.
                allFolderInfo = allFolderInfo.OrderBy(n => n.FolderName, StringComparer.OrdinalIgnoreCase).ToList();
                return allFolderInfo;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Fetches one page of subfolders of folderInfo and registers, in innerCalls, a
        /// child-folder probe for each folder found. Next on the result tells the caller whether to
        /// ask for another page.
        /// </summary>
        private async Task<FolderDetails> GetChildrenFolder(FolderInfo folderInfo, int page, List<Task> innerCalls)
        {
            // Check response
            try
            {
                if (string.IsNullOrEmpty(folderInfo.FolderId))
                {
                    throw new ArgumentNullException(nameof(folderInfo.FolderId));
                }

                if (string.IsNullOrEmpty(folderInfo.ProjectId))
                {
                    throw new ArgumentNullException(nameof(folderInfo.ProjectId));
                }

                FolderDetails folderDetails = new FolderDetails();
                List<FolderInfo> folderlist = new List<FolderInfo>();

                // The extension filter limits the listing to folders, so items in the folder are
                // not returned as children.
                string url = $"{this.apiUrl.Replace("/project/v1", string.Empty)}/data/v1/projects/{folderInfo.ProjectId}/folders/{folderInfo.FolderId}/contents?" + "filter[extension.type]=folders:autodesk.bim360:Folder" + "&page[number]=" + page.ToString();
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString).ConfigureAwait(false);
                // A non-200 page yields an empty Folders list without an error and without
                // touching Next.
                if (httpResponse.StatusCode != 200)
                {
                    folderDetails.Folders = folderlist;
                    return folderDetails;
                }

                ProjectFolderAPIResponse children = JsonConvert.DeserializeObject<ProjectFolderAPIResponse>(httpResponse.Response);
                foreach (var item in children.Data)
                {
                    // Next and Prev are copied from the entry's own links, but HasChildFolder
                    // later overwrites them while paging through this folder's contents.
                    FolderInfo folderinfo = new FolderInfo()
                    {
                        FolderId = item.Id,
                        FolderName = item.Attributes.Name,
                        ProjectId = folderInfo.ProjectId,
                        HubRegion = folderInfo.HubRegion,
                        HubId = folderInfo.HubId,
                        ProjectName = folderInfo.ProjectName,
                        ProjectType = folderInfo.ProjectType,
                        Next = item.Links.Next != null,
                        Prev = item.Links.Prev != null,
                    };
                    folderlist.Add(folderinfo);

                    // Add the task for finding any child folders:
                    innerCalls.Add(this.HasChildFolders(folderinfo));
                }

                // The page-level next link, not the per-entry links, decides whether the caller
                // asks for the next page.
                folderDetails.Next = children.Links.Next != null;

                folderlist = folderlist.OrderBy(n => n.FolderName, StringComparer.OrdinalIgnoreCase).ToList();
                folderDetails.Folders = folderlist;
                return folderDetails;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Uses the folder's own Next field as paging state: each HasChildFolder call rewrites Next
        /// from the page it reads. Afterwards Next and Prev describe the last page probed, not the
        /// entry's original links.
        /// </summary>
        private async Task HasChildFolders(FolderInfo accFolderInfo)
        {
            // Check response
            try
            {
                // Trace: page 0 is empty and has a next link, so page 1 is read. If page 1 has two
                // folders, IsChildFolderPresent becomes true; the loop breaks if Next is still
                // true, or ends through page = -1 if it is false.
                int page = 0;
                do
                {
                    await this.HasChildFolder(accFolderInfo, page);

                    if (accFolderInfo.Next)
                    {
                        // Once a child is found, later pages are not requested, because one child
                        // is enough to set the flag.
                        if (!accFolderInfo.IsChildFolderPresent)
                        {
                            page += 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        page = -1;
                    }
                }
                while (page != -1);
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// To check if the folder has child folder
        /// </summary>
        private async Task HasChildFolder(FolderInfo folderinfo, int page)
        {
            // Check response
            try
            {
                if (folderinfo == null)
                {
                    throw new ArgumentNullException(nameof(folderinfo));
                }

                if (string.IsNullOrEmpty(folderinfo.ProjectId))
                {
                    throw new ArgumentNullException(nameof(folderinfo.ProjectId));
                }

                if (string.IsNullOrEmpty(folderinfo.FolderId))
                {
                    throw new ArgumentNullException(nameof(folderinfo.FolderId));
                }

                // The query matches the one in GetChildrenFolder, so "has children" means the same
                // thing as "the children listing is not empty".
                string querParams = "filter[extension.type]=folders:autodesk.bim360:Folder" + "&page[number]=" + page.ToString();
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = $"{this.apiUrl.Replace("/project/v1", string.Empty)}/data/v1/projects/{folderinfo.ProjectId}/folders/{folderinfo.FolderId}/contents?{querParams}",
                    Type = HttpMethod.Get,
                };

                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString).ConfigureAwait(false);
                // A failed page counts as "no children" and clears Next, which ends the paging
                // loop in HasChildFolders.
                if (httpResponse.StatusCode != 200)
                {
                    folderinfo.IsChildFolderPresent = false;
                    folderinfo.Next = false;
                    return;
                }

                var folders = JsonConvert.DeserializeObject<ProjectFolderAPIResponse>(httpResponse.Response);
                // Missing Links leaves both flags false through the null-conditional, which also
                // ends paging.
                folderinfo.Next = folders.Links?.Next != null;
                folderinfo.Prev = folders.Links?.Prev != null;

                // If the child folder is already true, no need to go through the response
                if (!folderinfo.IsChildFolderPresent)
                {
                    // The flag is only set here while it is false, so an empty later page cannot
                    // clear a true value found on an earlier page.
                    folderinfo.IsChildFolderPresent = folders.Data.Count > 0;
                }
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task GetProjectFoldersPermissionsAsync(List<FolderInfo> folders)
        {
            try
            {
                // Folders are sent in batches of up to 50 per permission command.
                List<FolderInfo> withPermissionsRequest = new();

                foreach (var folder in folders)
                {
                    if (withPermissionsRequest.Count < 50)
                    {
                        withPermissionsRequest.Add(folder);
                    }

                    // A batch is sent when it reaches 50 or when the last folder of the input has
                    // been added. For example, 120 folders go out as 50, 50 and 20, and an empty
                    // input sends nothing.
                    if (withPermissionsRequest.Count == 50 || folders.IndexOf(folder) == folders.Count - 1)
                    {
                        // The token is fetched again for each batch, so a long run of batches can
                        // pick up a refreshed token.
                        string accessToken = this.getAccessToken();
                        if (string.IsNullOrEmpty(accessToken))
                        {
                            throw new NotFoundException("Access token not found.");
                        }

                        // The whole batch is posted to the commands endpoint of the first folder's
                        // project, so each batch is assumed to hold folders of one project.
                        var projectId = withPermissionsRequest.First().ProjectId;

                        List<dynamic> dataObject = new();

                        foreach (var item in withPermissionsRequest)
                        {
                            dynamic folderData = new System.Dynamic.ExpandoObject();
                            folderData.type = "folders";
                            folderData.id = item.FolderId;
                            dataObject.Add(folderData);
                        }

                        dynamic root = new System.Dynamic.ExpandoObject();
                        root.jsonapi = new System.Dynamic.ExpandoObject();
                        root.jsonapi.version = "1.0";

                        root.data = new System.Dynamic.ExpandoObject();
                        root.data.type = "commands";
                        root.data.attributes = new System.Dynamic.ExpandoObject();
                        root.data.attributes.extension = new System.Dynamic.ExpandoObject();
                        root.data.attributes.extension.type = "commands:autodesk.core:CheckPermission";
                        root.data.attributes.extension.version = "1.0.0";
                        root.data.attributes.extension.data = new System.Dynamic.ExpandoObject();
                        // All of these actions are asked for, but only the Create and Upload
                        // details are read below.
                        List<string> requiredActions = new List<string> { "read", "download", "view", "collaborate", "create", "upload", "admin", "share" };
                        root.data.attributes.extension.data.requiredActions = requiredActions.ToArray();

                        root.data.relationships = new System.Dynamic.ExpandoObject();
                        root.data.relationships.resources = new System.Dynamic.ExpandoObject();
                        root.data.relationships.resources.data = dataObject.ToArray();

                        var jsonToPost = JsonConvert.SerializeObject(root);
                        var data = new StringContent(jsonToPost, Encoding.UTF8, "application/json");
                        HTTPResponse httpResponse =
                            await this.AccAPI.CallAPIAsync(
                                new APIRequest
                                {
                                    APIURL = this.apiUrl.Replace("/project/v1", string.Empty) + "/data" + "/v1/projects/" + projectId + "/commands",
                                    Type = HttpMethod.Post,
                                },
                                accessToken,
                                data,
                                HTTPResponseType.ReadAsString);

                        // A non-200 response throws, but read-only flags set by earlier batches
                        // stay on their folders.
                        if (httpResponse.StatusCode != 200)
                        {
                            throw new HTTPResponseException(httpResponse.StatusCode, httpResponse.Response);
                        }

                        var response = JsonConvert.DeserializeObject<ProjectFolderPermissionAPIResponse>(httpResponse.Response);

                        foreach (var permission in response.Data.Attributes.Extension.Data.Permissions)
                        {
                            // A folder counts as read-only only when both Create and Upload are
                            // false; either one alone keeps it writable.
                            if (permission.Details.Create is false
                                && permission.Details.Upload is false)
                            {
                                // The permission id is matched against FolderId inside the current
                                // batch only.
                                var readOnlyFolder = withPermissionsRequest.FirstOrDefault(n => n.FolderId == permission.Id);

                                if (readOnlyFolder is not null)
                                {
                                    // The flag is only ever set to true here, so a folder that now
                                    // has write access keeps any earlier true value.
                                    readOnlyFolder.IsReadOnly = true;
                                }
                            }
                        }

                        // The batch is emptied after each send so the next group starts at zero
                        // and the size check above works again.
                        withPermissionsRequest.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<ExchangeFilterResult> GetAllExchangesInfoAsync(string projectId, string folderId, int page, bool subFolder)
        {
            try
            {
                ExchangeFilterResult result = new ExchangeFilterResult();
                if (string.IsNullOrEmpty(projectId))
                {
                    throw new ArgumentNullException(nameof(projectId));
                }

                if (string.IsNullOrEmpty(folderId))
                {
                    throw new ArgumentNullException(nameof(folderId));
                }

                // With subFolder set, the folder's search endpoint is filtered by MIME type.
                // Otherwise the contents endpoint is used with the FDX item extension filter. Both
                // pass the caller's page number.
                string url = this.apiUrl.Replace("/project/v1", string.Empty) + $"/data/v1/projects/{projectId}/folders/{folderId}/search?filter[mimeType]=application/vnd.autodesk.fdx&page[number]={page}";
                if (!subFolder)
                {
                    url = this.apiUrl.Replace("/project/v1", string.Empty) + $"/data/v1/projects/{projectId}/folders/{folderId}/contents?filter[extension.type]=items:autodesk.bim360:FDX&page[number]={page}";
                }

                HTTPResponse httpResponse = await this.AccAPI.CallAPIAsync(
                    new APIRequest
                    {
                        APIURL = url,
                        Type = HttpMethod.Get,
                    },
                    this.getAccessToken(),
                    null,
                    HTTPResponseType.ReadAsString);

                if (httpResponse.StatusCode != 200)
                {
                    throw new HTTPResponseException(httpResponse.StatusCode, httpResponse.Response);
                }

                var exchanges = JsonConvert.DeserializeObject<ExchangeSearchAPIResponse>(httpResponse.Response);

                for (var i = 0; i < exchanges.Data.Count; i++)
                {
                    ExchangeSearchData exchange = exchanges.Data[i];
                    // Included entries are paired with Data entries by position. When Included is
                    // shorter, ElementAtOrDefault gives null and the pair gets an empty string.
                    ExchangeSearchIncluded folder = exchanges.Included.ElementAtOrDefault(i);

                    if (!subFolder)
                    {
                        var exchangeFile = folder?.Id ?? string.Empty;
                        var exchangeItem = exchange.Id;
                        // Contents mode stores (exchange id, included id).
                        result.ExchangeIds.Add(new Tuple<string, string>(exchangeItem, exchangeFile));
                    }
                    else
                    {
                        var exchangeFile = folder?.Id ?? string.Empty;
                        var exchangeItem = exchange.Id;
                        // Search mode stores the pair in the opposite order, (included id,
                        // exchange id), so callers must know which mode produced the result.
                        result.ExchangeIds.Add(new Tuple<string, string>(exchangeFile, exchangeItem));
                    }
                }

                // Paging flags come from the top-level links. A caller moves on by passing page +
                // 1.
                result.Next = exchanges.Links?.Next != null;
                result.Prev = exchanges.Links?.Prev != null;

                return result;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<ExchangeFilterResult> GetAllExchangesInfoAsync(ProjectInfo projectInfo, int page)
        {
            try
            {
                List<ExchangeFilterResult> allFoldersResult = new();

                // Request for top folders
                var topFolders = await this.GetProjectFoldersAsync(projectInfo);

                // Request for exchanges
                foreach (var topFolder in topFolders)
                {
                    // Top folders are searched one at a time, each in search mode and at the same
                    // page number.
                    var foldersResult = await this.GetAllExchangesInfoAsync(topFolder.ProjectId, topFolder.FolderId, page, true);
                    allFoldersResult.Add(foldersResult);
                }

                // The per-folder results are merged by the ExchangeFilterResult constructor in
                // top-folder order.
                return new ExchangeFilterResult(allFoldersResult);
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<ExchangeMetaData> GetExchangeMetaDataAsync(string projectId, string itemId)
        {
            // Check response
            try
            {
                if (string.IsNullOrEmpty(itemId))
                {
                    throw new ArgumentNullException(nameof(itemId));
                }

                if (string.IsNullOrEmpty(projectId))
                {
                    throw new ArgumentNullException(nameof(projectId));
                }

                // request for items
                string url = this.apiUrl.Replace("/project/v1", string.Empty) + "/data" + "/v1/projects/" + projectId + "/items/" + itemId + "?includePathInProject=true";
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse response = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                // A non-200 response is logged and returns null instead of throwing.
                if (response.StatusCode != 200)
                {
                    Logging.logger.Error("Error in GetExchangeMetaDataAsync for the following 'exchangeFileUrn' -> " + itemId + " :\n" +
                                         $"StatusCode: {response.StatusCode} - ResponseDetails: {response.Response.ToString()}",
                                         nameof(GetExchangeMetaDataAsync));

                    return null;
                }

                var exchangeMetaData = JsonConvert.DeserializeObject<ExchangeMetaData>(response.Response);
                ExchangeMetaData metaData = exchangeMetaData;
                // The thumbnail link is read from the first included entry. A missing step
                // anywhere in that chain passes null, and GetThumbnails then returns null without
                // making a request.
                var thumbnailsImage = await GetThumbnails(exchangeMetaData?.Included?.FirstOrDefault()?.Relationships?.Thumbnails?.Meta?.Link?.Href);
                // metaData and exchangeMetaData refer to the same object, so setting the image
                // here changes what is returned.
                metaData.ThumbnailsImage = thumbnailsImage;
                return exchangeMetaData;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Downloads and decodes a thumbnail, returning null for an empty link, an empty body, an
        /// image that fails to decode, or any request error. Thumbnail problems never fail the
        /// metadata call.
        /// </summary>
        private async Task<Image> GetThumbnails(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return await Task.FromResult<Image>(null);
            }

            try
            {
                // request for items
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = link,
                    Type = HttpMethod.Get,
                };
                // The body is requested as a stream, and the result is cast to HTTPResponseIO to
                // reach it.
                HTTPResponseIO response = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsStream) as HTTPResponseIO;

                if (response.Response != null && response.Response.Length > 0)
                {
                    try
                    {
                        // A body that is not a decodable image falls through to the null return at
                        // the end.
                        return Image.FromStream(response.Response);
                    }
                    catch (Exception)
                    {
                        // Ignore
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged but not rethrown, which keeps the metadata fetch alive.
                Logging.logger?.Error(e);
            }

            return await Task.FromResult<Image>(null);
        }

        /// <inheritdoc/>
        public async Task<ProjectInfo> GetProjectInformationAsync(string hubId, string projectURN)
        {
            try
            {
                // Check response
                if (string.IsNullOrEmpty(hubId))
                {
                    throw new ArgumentNullException(nameof(hubId));
                }

                if (string.IsNullOrEmpty(projectURN))
                {
                    throw new ArgumentNullException(nameof(projectURN));
                }

                // Unlike the data endpoints, this project lookup appends to apiUrl without
                // removing "/project/v1".
                string url = this.apiUrl + "/hubs/" + hubId + "/projects/" + projectURN;
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse response = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                // A non-200 response returns null without logging.
                if (response.StatusCode != 200)
                {
                    return null;
                }

                ProjectIDAPIResponse projectInfo = JsonConvert.DeserializeObject<ProjectIDAPIResponse>(response.Response);
                ProjectData projectData = projectInfo.Data;
                // The hub id comes from the project's own hub relationship, not from the hubId
                // argument. A second request, GetHubAsync, then supplies the hub name and region.
                var HubId = projectData.Relationships.Hub.Data.Id;
                HubInfo hubInfo = await this.GetHubAsync(HubId);
                // Any ProjectType other than exactly "ACC" becomes ProjectType.BIM360 here,
                // whereas GetProjectsAsync drops projects with other values.
                return new ProjectInfo
                {
                    HubId = HubId,
                    HubName = hubInfo.HubName,
                    HubRegion = hubInfo.HubRegion,
                    ProjectId = projectData.Id,
                    ProjectName = projectData.Attributes.Name,
                    ProjectType = projectData.Attributes.Extension.Data.ProjectType == "ACC" ? ProjectType.ACC : ProjectType.BIM360,
                    TopFolderLink = projectData.Relationships.TopFolders.Links.Related.Href,
                };
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<string> GetHubIdAsync(string projectUrn)
        {
            try
            {
                if (string.IsNullOrEmpty(projectUrn))
                {
                    throw new ArgumentNullException(nameof(projectUrn));
                }

                // Finding one project's hub loads every hub's project list: one hub request plus
                // one request per hub.
                var hubInfo = await this.GetHubsProjectsAsync().ConfigureAwait(false);
                // The match is an exact, case-sensitive comparison on ProjectId. When no project
                // matches, the method returns null.
                var projectInfo = hubInfo.Find(x => x.ProjectId == projectUrn);
                return projectInfo?.HubId;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<string> GetRegionUsingRegionAPIAsync(string projectUrn)
        {
            try
            {
                if (string.IsNullOrEmpty(projectUrn))
                {
                    throw new ArgumentNullException(nameof(projectUrn));
                }

                // Every "b." in the string is removed, not only a leading one. For example,
                // "b.abc" becomes "abc".
                projectUrn = projectUrn.Replace("b.", string.Empty);
                // The bare id is placed into the project container URN under the region endpoint.
                string url = this.apiUrl.Replace("/project/v1", string.Empty) + "/region/v1" + "/containers/urn:adsk.bim360dm:dm.project:" + projectUrn;
                APIRequest apiRequestRoot = new APIRequest
                {
                    APIURL = url,
                    Type = HttpMethod.Get,
                };
                HTTPResponse response = await this.AccAPI.CallAPIAsync(apiRequestRoot, this.getAccessToken(), null, HTTPResponseType.ReadAsString);
                // A non-200 response returns null without logging or throwing.
                if (response.StatusCode != 200)
                {
                    return null;
                }

                RegionAPIResponse region = JsonConvert.DeserializeObject<RegionAPIResponse>(response.Response);
                return region.Region;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the object with additional params.
        /// </summary>
        /// <param name="arguments">File name, folder id, project id and hub id.</param>
        /// <returns>Returns the object with additional params.</returns>
        public object GetObject(params object[] arguments)
        {
            // Builds a host object whose dictionary is keyed by the file schema id. Its
            // file.String member holds name, folderId, projectId and hubId, taken from arguments 0
            // to 3 in that order.
            dynamic host = new System.Dynamic.ExpandoObject();
            host.host = new Dictionary<string, dynamic>();
            dynamic file = new System.Dynamic.ExpandoObject();
            file.file = new System.Dynamic.ExpandoObject();
            file.file.String = new System.Dynamic.ExpandoObject();
            // Fewer than four arguments throws IndexOutOfRangeException, and a null argument
            // throws when ToString is called on it.
            file.file.String.name = arguments[0].ToString();
            file.file.String.folderId = arguments[1].ToString();
            file.file.String.projectId = arguments[2].ToString();
            file.file.String.hubId = arguments[3].ToString();
            host.host.Add("autodesk.data:exchange.file-1.0.0", file);
            return host;
        }

        /// <summary>
        /// Return static id based on the project type.
        /// </summary>
        /// <returns>Host id of the project.</returns>
        public string GetId(ProjectType projectType = ProjectType.ACC)
        {
            // With no argument the ACC host id is returned. Only ProjectType.ACC and
            // ProjectType.BIM360 have ids; any other value is logged and raises
            // NotSupportedException.
            if (projectType == ProjectType.ACC)
            {
                return "autodesk.data:exchange.host.acc-1.0.0";
            }
            else if (projectType == ProjectType.BIM360)
            {
                return "autodesk.data:exchange.host.bim360-1.0.0";
            }
            else
            {
                string error = "Host of project type is not supported " + projectType.ToString();
                Logging.logger?.Error(error, nameof(GetId));
                throw new System.NotSupportedException(error);
            }
        }
    }
}
