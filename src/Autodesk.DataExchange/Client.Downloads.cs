/*
 * Uploads local binary files to an exchange, downloads whole exchanges as IFC, STEP or OBJ, and
 * prepares geometry assets for conversion. An upload runs in order: one request reserves upload
 * URLs for all files, each file's bytes are PUT, one finish request confirms them, and then a
 * viewable is registered. Each download makes a fresh GUID-named subfolder under the per-user
 * geometry workspace or a caller folder, passes the exchange identifiers and a bearer token to a
 * conversion component, and returns the produced path. CreateDefaultFolders sets the workspace and
 * log folder properties, and the download and SDK-setup methods read them afterwards. Separate
 * helpers turn a geometry asset and its binary into conversion inputs: unit and style info, plus
 * body bytes for B-rep or mesh geometry.
 */
namespace Autodesk.DataExchange
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Autodesk.DataExchange.DesignTranslator;
    using Autodesk.DataExchange.Exceptions;
    using Autodesk.DataExchange.Exceptions.CustomExceptions;
    using Autodesk.DataExchange.Extensions.HostingProvider;
    using Autodesk.DataExchange.Extensions.Logging.File;
    using Autodesk.DataExchange.Extensions.Storage.File;
    using Autodesk.DataExchange.Interface;
    using Autodesk.DataExchange.Interface.DesignTranslator;
    using Autodesk.DataExchange.OpenAPI;
    using Autodesk.DataExchange.Resiliency;
    using Autodesk.DataExchange.SchemaObjects.Assets;
    using Autodesk.DataExchange.Utilities;
    using Autodesk.GeometryUtilities.ConversionAPI;
    using Autodesk.GeometryUtilities.SDK;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using DataExchangeIdentifier = Autodesk.DataExchange.Core.Models.DataExchangeIdentifier;
    using SchemaObjects.Components;
    using Geometry.BinaryPackUtils;
    using Insights;

    public partial class Client : IClient, IApiContext
    {
        #region Private Methods

        /// <summary>
        /// Uploads each local file in binaryFilePaths, keyed by binary id, as a single-part binary
        /// of the exchange, then registers the viewable. It requests upload URLs for all ids at
        /// once and PUTs every file to its first URL. It then posts one finish request listing each
        /// uploaded id and revision, and calls CopyDerivative with the first finished id. A null
        /// dictionary makes this a no-op, and a null response from either POST ends it early
        /// without an error.
        /// </summary>
        private async Task GenerateOSSUrn(string exchangeID, string exchangeCollectionId, Dictionary<string, string> binaryFilePaths)
        {
            try
            {
                if (binaryFilePaths != null)
                {
                    var binaryUploadRequestItems = new List<BinaryUploadRequestItem>();
                    foreach (var itemWithFilePath in binaryFilePaths.Keys)
                    {
                        // Every binary is requested with Parts = 1, so only the first upload URL
                        // of each is used below. RevisionId comes from the current fulfillment
                        // status and is null when there is none.
                        binaryUploadRequestItems.Add(new BinaryUploadRequestItem()
                        {
                            Id = itemWithFilePath,
                            Parts = 1,
                            IncludeUploadUrl = true,
                            RevisionId = fulfillmentStatus?.RevisionId,
                        });
                    }

                    var binaryUploadRequest = new BinaryUploadRequest()
                    {
                        Binaries = binaryUploadRequestItems
                    };

                    Logging.logger?.Debug(binaryUploadRequest, "UpdateExchangeData CreateBinary API Request");

                    BinaryUploadResponse binaryUploadResponse = null;

                    // The headers for this call come from GetHttpRequestMessageHeaders, while the
                    // finish call below adds only a bearer token.
                    using (HttpClient client = GetResiliencyHttpClient())
                    {
                        foreach (KeyValuePair<string, string> entry in GetHttpRequestMessageHeaders())
                        {
                            client.DefaultRequestHeaders.Add(entry.Key, entry.Value);
                        }

                        var content = new StringContent(JsonConvert.SerializeObject(binaryUploadRequest), Encoding.UTF8, "application/json");
                        string uploadBinaries = $"{this.ExchangeAPIBaseURL}/v1/collections/{exchangeCollectionId}/exchanges/{exchangeID}/binaries:upload";
                        var response = await client.PostAsync(uploadBinaries, content);
                        // A non-success status throws HttpRequestException, which the catch at the
                        // end logs and rethrows unchanged.
                        response.EnsureSuccessStatusCode();
                        var responseContent = await response.Content.ReadAsStringAsync();
                        binaryUploadResponse = JsonConvert.DeserializeObject<BinaryUploadResponse>(responseContent);
                    }

                    if (binaryUploadResponse == null)
                    {
                        return;
                    }

                    if (binaryUploadResponse.Binaries == null)
                    {
                        Logging.logger?.Information("Binaries are null", nameof(GenerateOSSUrn));
                        return;
                    }

                    Logging.logger?.Debug(binaryUploadResponse, "UpdateExchangeData CreateBinary API Response");

                    List<BinaryUploadFinishRequestItem> binaryIds = new List<BinaryUploadFinishRequestItem>();
                    foreach (var binaryUploadInfo in binaryUploadResponse.Binaries)
                    {
                        // Each id in the response must be a key of binaryFilePaths; an id the
                        // request did not contain throws KeyNotFoundException.
                        var binaryFilePath = binaryFilePaths[binaryUploadInfo.Id];
                        HttpRequestMessage requestMsg = new HttpRequestMessage(HttpMethod.Put, binaryUploadInfo.UploadUrls.ElementAt(0));
                        // The whole file is read into memory before the PUT, so memory use grows
                        // with the largest file.
                        var fileStreamContent = new ByteArrayContent(File.ReadAllBytes(binaryFilePath));
                        fileStreamContent.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.autodesk.fdx");
                        requestMsg.Content = fileStreamContent;
                        // The PUT goes through the generated API client rather than the HttpClient
                        // above, so an ApiException from it reaches the mapping in the catch at
                        // the end.
                        await GetAPI().ExecuteAsync(requestMsg, binaryUploadInfo.UploadUrls.ElementAt(0));
                        var item = new BinaryUploadFinishRequestItem()
                        {
                            Id = binaryUploadInfo.Id,
                            RevisionId = binaryUploadInfo.RevisionId
                        };
                        binaryIds.Add(item);
                    }

                    var finishUploadRequest = new BinaryUploadFinishRequest()
                    {
                        Binaries = binaryIds
                    };

                    Logging.logger?.Debug(finishUploadRequest, "UpdateExchangeData FinishBinaryAssetUploads API Request");
                    BinaryUploadFinishResponse finishUploadResponse = null;
                    using (HttpClient client = GetResiliencyHttpClient())
                    {
                        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + GetToken());
                        var content = new StringContent(JsonConvert.SerializeObject(finishUploadRequest), Encoding.UTF8, "application/json");
                        string endPoint = "v1";
                        string finishBinaryUploads = $"{this.ExchangeAPIBaseURL}/{endPoint}/collections/{exchangeCollectionId}/exchanges/{exchangeID}/binaries:finish";
                        var response = await client.PostAsync(finishBinaryUploads, content);
                        var responseContent = await response.Content.ReadAsStringAsync();
                        finishUploadResponse = JsonConvert.DeserializeObject<BinaryUploadFinishResponse>(responseContent);
                    }

                    if (finishUploadResponse == null)
                    {
                        return;
                    }

                    Logging.logger?.Debug(finishUploadResponse, "UpdateExchangeData FinishBinaryAssetUpload API Response");
                    // Only the first binary id from the finish response is registered; with no
                    // binaries a null asset id is passed on. The revision comes from
                    // fulfillmentStatus, not from the finish response.
                    await CopyDerivative(exchangeID, exchangeCollectionId, finishUploadResponse.Binaries?.FirstOrDefault()?.Id, this.fulfillmentStatus?.RevisionId);
                }
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                // An ApiException is converted to the SDK's own exception through
                // CustomAPIException. Anything else is rethrown by the bare throw, which keeps its
                // stack trace.
                if (e is OpenAPI.ApiException apiException)
                {
                    throw this.CustomAPIException(apiException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Posts a viewable registration for the exchange that names the file
        /// "&lt;exchangeId&gt;.collaboration" and points at the given asset and revision. The JSON
        /// body is built by string concatenation, and a null id becomes an empty string value. The
        /// response is logged and not otherwise inspected.
        /// </summary>
        private async Task CopyDerivative(string exchangeId, string collectionId, string assetId, string revisionId)
        {
            using (HttpClient client = GetResiliencyHttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + GetToken());
                var content = new StringContent("{\"fileName\" : \"" + exchangeId + ".collaboration\"," +
                    "\"assetId\" : \"" + assetId + "\"," +
                    "\"revisionId\" : \"" + revisionId + "\"}", Encoding.UTF8, "application/json");

                string resgisterUrl = $"{this.ExchangeAPIBaseURL}/v1/collections/{collectionId}/exchanges/{exchangeId}/viewable:registration";
                var result = await client.PostAsync(resgisterUrl, content);
                Logging.logger?.Debug(result, "Copy Derivative API Response");
            }
        }

        /// <summary>
        /// Despite its name, this leaves an empty folder. It creates the folder when missing;
        /// otherwise it deletes every file and recursively deletes every subfolder inside it.
        /// Callers must pass a folder whose contents may be discarded.
        /// </summary>
        private void CheckIfFolderExists(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            else
            {
                DirectoryInfo dir = new DirectoryInfo(folderPath);

                foreach (FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }

                foreach (DirectoryInfo subDir in dir.GetDirectories())
                {
                    subDir.Delete(true);
                }
            }
        }

        /// <summary>
        /// Builds the on-disk layout under defaultPath and stores each path in a property. The
        /// layout is Logs/DesignTranslator, Logs/GeometryLogs, Logs/HttpLogs, and
        /// Workspace/&lt;hashed user id&gt; containing ExchangeData, Geometry and Viewables. For
        /// example, C:\Data gives a geometry workspace of C:\Data\Workspace\&lt;hash&gt;\Geometry.
        /// The download and SDK setup methods read these properties, so this must run before them.
        /// </summary>
        private void CreateDefaultFolders(string defaultPath)
        {
            try
            {
                if (!Directory.Exists(defaultPath))
                {
                    Directory.CreateDirectory(defaultPath);
                }

                this.DesignTranslatorLogPath = Path.Combine(defaultPath, "Logs", "DesignTranslator");
                if (!Directory.Exists(DesignTranslatorLogPath))
                {
                    Directory.CreateDirectory(DesignTranslatorLogPath);
                }

                this.GeometryLogPath = Path.Combine(defaultPath, "Logs", "GeometryLogs");
                if (!Directory.Exists(GeometryLogPath))
                {
                    Directory.CreateDirectory(GeometryLogPath);
                }
                // The user folder name is derived from the token, so a token whose JWT carries a
                // user claim is needed here. Without one, GetHashedUserId throws, and only the two
                // log paths set above have been assigned.
                string hashedUserId = this.GetHashedUserId();
                this.WorkSpacePath = Path.Combine(defaultPath, "Workspace");
                if (!Directory.Exists(WorkSpacePath))
                {
                    Directory.CreateDirectory(WorkSpacePath);
                }

                this.WorkSpaceUserPath = Path.Combine(WorkSpacePath, hashedUserId);
                if (!Directory.Exists(WorkSpaceUserPath))
                {
                    Directory.CreateDirectory(WorkSpaceUserPath);
                }

                this.WorkSpaceUserExchangeDataPath = Path.Combine(WorkSpaceUserPath, "ExchangeData");
                if (!Directory.Exists(WorkSpaceUserExchangeDataPath))
                {
                    Directory.CreateDirectory(WorkSpaceUserExchangeDataPath);
                }

                this.WorkSpaceUserGeometryPath = Path.Combine(WorkSpaceUserPath, "Geometry");
                if (!Directory.Exists(WorkSpaceUserGeometryPath))
                {
                    Directory.CreateDirectory(WorkSpaceUserGeometryPath);
                }

                this.WorkSpaceUserViewablesPath = Path.Combine(WorkSpaceUserPath, "Viewables");
                if (!Directory.Exists(WorkSpaceUserViewablesPath))
                {
                    Directory.CreateDirectory(WorkSpaceUserViewablesPath);
                }

                this.HttpLogPath = Path.Combine(defaultPath, "Logs", "HttpLogs");
                if (!Directory.Exists(this.HttpLogPath))
                {
                    Directory.CreateDirectory(this.HttpLogPath);
                }
            }
            catch (OperationCanceledException ex)
            {
                // Every catch clause here logs and rethrows in the same way, so the caller sees
                // the original exception whatever its type.
                Logging.logger?.Error(ex);
                throw;
            }
            catch (HttpListenerException ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
            catch (PortInUseException ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Computes a hash of the user ID from the OAuth token
        /// </summary>
        /// <returns>Hash of the user ID</returns>
        private string GetHashedUserId()
        {
            string hashedUserId;
            try
            {
                var jwtClaims = ParseJwtClaims(GetToken());
                // Claims are tried in the order sub, user_id, userid, and the first one present
                // wins. A token with none of them, or one for which ParseJwtClaims returns null,
                // leads to the exception below.
                string userId = jwtClaims?.GetValue("sub")?.ToString() ?? jwtClaims?.GetValue("user_id")?.ToString() ?? jwtClaims?.GetValue("userid")?.ToString();
                
                if (string.IsNullOrEmpty(userId))
                {
                    // The generic handler below catches this exception, logs it and rethrows it,
                    // so callers receive it unchanged.
                    throw new InvalidOperationException("UserId claim not found in JWT token");
                }

                var hashUtility = new HashUtilities();
                // Only the hash of the id is returned and used as a folder name, so the raw user
                // id does not appear in workspace paths.
                hashedUserId = hashUtility.GetHash(userId);
            }
            catch (OperationCanceledException ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
            catch (HttpListenerException ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
            catch (PortInUseException ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }

            return hashedUserId;
        }
        /// <summary>
        /// A thin pass-through to the generated API client that adds no caching, logging or error
        /// mapping.
        /// </summary>
        internal Task<BinaryDownloadBatchResponse> GetBinaryAssetDownloadInfoAsync(string collectionId, string exchangeId, BinaryDownloadBatchRequest body) => GetAPI().GetBinaryAssetDownloadInfoAsync(collectionId, exchangeId, body);
    
        /// <summary>
        /// Converts the whole exchange to IFC with the geometry conversion library and returns the
        /// path of the produced file. The body runs as a delegate passed to Models.Response.Try,
        /// which receives its return value or exception.
        /// </summary>
        internal Models.IResponse<string> DownloadCompleteExchangeAsIFC(DataExchangeIdentifier dataExchangeIdentifier, string ifcFilePath = null, CancellationToken cancellationToken = default)
        {
            return Models.Response.Try(() => {
                // Cancellation is checked only here, before any folder exists; the conversion
                // itself does not receive the token.
                cancellationToken.ThrowIfCancellationRequested();

                // NOTE - Extending download workspace to create unique path to allow concurrent downloads in memory
                var guid = Guid.NewGuid().ToString("N");
                // An "N"-format GUID (32 hex digits, no hyphens) names a fresh subfolder, so
                // concurrent downloads do not share an output folder. With ifcFilePath D:\Out the
                // result is D:\Out\<guid>; without it, the subfolder sits under the user geometry
                // workspace.
                var ifcFilePathToUse = Path.Combine(this.WorkSpaceUserGeometryPath, guid);
                if (!string.IsNullOrEmpty(ifcFilePath))
                {
                    ifcFilePathToUse = Path.Combine(ifcFilePath, guid);
                }
                Directory.CreateDirectory(ifcFilePathToUse);

                if (dataExchangeIdentifier.CollectionId == null)
                {
                    throw new Exception("Collection id is null");
                }
                // Conversion runs single-threaded with the extended translator timeout and logs at
                // info level to both targets, with a file named <guid>.txt in the geometry log
                // folder. IFC geometry is built as assemblies.
                var geometrySdkClient = new Autodesk.GeometryUtilities.ConversionAPI.Client
                {
                    Context = {
                        OutputDirectory = ifcFilePathToUse,
                        Logger =
                        {
                            LogFile = Path.Combine(GeometryLogPath, $"{guid}.txt"),
                            LogTarget = Logger.Target.LoggerTarget_Both,
                            LogLevel = Logger.Level.LoggerLevel_Info
                        },
                        RunInParallel = false,
                        TranslatorFileTimeoutPeriod = Core.Models.Constants.TranslatorFileExtendedTimeoutPeriod,
                        Options = {
                            IFC = {
                                GeometryConversion = IFCOptions.GeometryConversionEnum.BUILD_ASSEMBLY
                            }
                        }
                    }
                };
                // A null GeometryConfiguration leaves ProxyUrl null; SetProxyForGeometryConfig may
                // have filled it from the system proxy.
                geometrySdkClient.Context.Options.Exchange.ProxyUrl = this.GeometryConfiguration?.ProxyUrl;

                ExchangeConversionSpec conversionSpec = new ExchangeConversionSpec
                {
                    Exchange = new Exchange
                    {
                        CollectionId = dataExchangeIdentifier.CollectionId,
                        ExchangeId = dataExchangeIdentifier.ExchangeId,
                        AccessToken = GetToken()
                    },

                    TargetFormat = DataFormat.IFC
                };

                // Only one spec is submitted, so only the first result is read. A result that is
                // not a FileTargetSpec becomes null and is treated as a failure below.
                var fileTargetSpec = geometrySdkClient.ConvertSources(new List<ConversionSpec> { conversionSpec }).FirstOrDefault() as FileTargetSpec;

                if (fileTargetSpec == null || fileTargetSpec.Status != ConversionStatus.CONVERSION_STATUS_SUCCESS)
                {
                    throw new Exception("ExchangeData: An error occurred while trying to retrieve whole geometry for the exchange id : " +
                                                  dataExchangeIdentifier.ExchangeId);
                }

                return fileTargetSpec.Path;
            });
        }

        /// <summary>
        /// The public STEP entry point; like the IFC method, it hands the work to Response.Try and
        /// returns whatever the internal call produces.
        /// </summary>
        public Models.IResponse<string> DownloadCompleteExchangeAsSTEP(DataExchangeIdentifier dataExchangeIdentifier, string stepFilePath = null, CancellationToken cancellationToken = default)
        {
            return Models.Response.Try(() => {
                return this.DownloadCompleteExchangeAsSTEPInternal(dataExchangeIdentifier, cancellationToken, stepFilePath);
            });
        }

        /// <summary>
        /// The public OBJ entry point. The returned string is the output folder the translator
        /// wrote into, not a file path.
        /// </summary>
        public Models.IResponse<string> DownloadCompleteExchangeAsOBJ(string exchangeID, string collectionId, string objFolderPath = null, CancellationToken cancellationToken = default)
        {
            return Models.Response.Try(() => {
                return this.DownloadCompleteExchangeAsOBJInternal(exchangeID, collectionId, cancellationToken, objFolderPath);
            });
        }
        private string DownloadCompleteExchangeAsSTEPInternal(DataExchangeIdentifier exchangeIdentifier, CancellationToken cancellationToken, string stepFilePath = null)
        {
            return DownloadCompleteExchangeAsSTP(exchangeIdentifier, cancellationToken, stepFilePath);
        }

        /// <summary>
        /// Marked obsolete as an error, so code that calls it no longer compiles. It builds an
        /// identifier from the exchange id alone.
        /// </summary>
        [Obsolete("(Please use DownloadCompleteExchangeAsSTEPInternal(DataExchangeIdentifier exchangeIdentifier, string stepFilePath = null) instead", true)]
        public string DownloadCompleteExchangeAsSTEP(string exchangeID, string stepFilePath = null)
        {
            var dataExchangeIdentifier = new DataExchangeIdentifier();
            dataExchangeIdentifier.ExchangeId = exchangeID;
            if (dataExchangeIdentifier.CollectionId == null)
            {
                throw new Exception("Collection id is null");
            }
            return DownloadCompleteExchangeAsSTP(dataExchangeIdentifier, CancellationToken.None, stepFilePath);
        }

        /// <summary>
        /// Downloads the whole exchange as STEP through GeometrySDK into a GUID-named subfolder and
        /// returns the STEP file path. The SDK call is synchronous and takes no token, so
        /// cancellation is checked before the call and again after it finishes.
        /// </summary>
        private string DownloadCompleteExchangeAsSTP(DataExchangeIdentifier exchangeIdentifier, CancellationToken cancellationToken, string stepFilePath = null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // NOTE - Extending download workspace to create unique path to allow concurrent downloads in memory
            var guid = Guid.NewGuid().ToString("N");
            var stepFilePathToUse = Path.Combine(this.WorkSpaceUserGeometryPath, guid);
            if (!string.IsNullOrEmpty(stepFilePath))
            {
                stepFilePathToUse = Path.Combine(stepFilePath, guid);
            }
            Directory.CreateDirectory(stepFilePathToUse);

            if (exchangeIdentifier.CollectionId == null)
            {
                throw new Exception("Collection id is null");
            }
            // The token, the output folder, a per-call log file <guid>.txt and the shared
            // GeometryConfiguration all go to the SDK. A null or empty return is treated as a
            // failure.
            var stepFile = GeometrySDK.DownloadCompleteExchangeAsSTEP(
                exchangeIdentifier.CollectionId,
                exchangeIdentifier.ExchangeId,
                GetToken(),
                stepFilePathToUse,
                Path.Combine(GeometryLogPath, $"{guid}.txt"),
                GeometryConfiguration);

            // The conversion operation does not directly take a CancellationToken, hence we wait until download of all files is complete
            // then we use the token for detecting abort and perform deletion before exiting our function.
            if (string.IsNullOrEmpty(stepFile))
            {
                throw new Exception("ExchangeData: An error occurred while trying to retrieve whole geometry for the exchange id : " +
                                              exchangeIdentifier.ExchangeId);
            }

            // Logic to handle cancellation via CancellationToken
            cancellationToken.Register(() =>
            {
                // This callback runs only if the token is already cancelled when Register is
                // called, because Register then invokes it synchronously. The registration is
                // disposed right away, so a later cancel does nothing.
                if (System.IO.Directory.Exists(stepFilePathToUse))
                {
                    System.IO.Directory.Delete(stepFilePathToUse, true);
                }
            }).Dispose();

            // This throws after the cleanup above, so a cancelled caller gets
            // OperationCanceledException instead of a path into a deleted folder.
            cancellationToken.ThrowIfCancellationRequested();
            return stepFile;
        }

        /// <summary>
        /// Translates the whole exchange to OBJ with the design translator into a GUID-named
        /// subfolder and returns that folder's path. Cancellation works as in the STEP download: a
        /// check before the synchronous run, then deletion of the folder and a throw if
        /// cancellation was requested by the time the run ends.
        /// </summary>
        private string DownloadCompleteExchangeAsOBJInternal(string exchangeID, string collectionId, CancellationToken cancellationToken = default, string objFolderPath = null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // NOTE - Extending download workspace to create unique path to allow concurrent downloads in memory
            var guid = Guid.NewGuid().ToString("N");
            var objFilePathToUse = Path.Combine(this.WorkSpaceUserGeometryPath, guid);
            if (!string.IsNullOrEmpty(objFolderPath))
            {
                objFilePathToUse = Path.Combine(objFolderPath, guid);
            }
            Directory.CreateDirectory(objFilePathToUse);

            try
            {
                // The input carries the Exchange API base URL, the current token, and the proxy
                // from GeometryConfiguration, which is null when there is no configuration.
                var inputOptions = new DXInputOptions(ExchangeAPIBaseURL)
                {
                    ExchangeId = exchangeID,
                    CollectionId = collectionId,
                    AccessToken = this.SDKOptions.AuthProvider.GetAuthToken(false),
                    ProxyUrl = GeometryConfiguration?.ProxyUrl
                };

                var outputOptions = new ObjOutputOptions()
                {
                    OutputFolder = objFilePathToUse
                };

                // DesignTranslator is a single instance on the client, so this log path stays on
                // it after the call. Each run gets a new hyphenated GUID log name under the
                // translator log folder.
                this.DesignTranslator.TranslatorLog = Path.Combine(DesignTranslatorLogPath, Guid.NewGuid().ToString());
                this.DesignTranslator.Run(inputOptions, outputOptions);

                cancellationToken.Register(() =>
                {
                    if (Directory.Exists(objFilePathToUse))
                    {
                        Directory.Delete(objFilePathToUse, true);
                    }
                }).Dispose();
            }
            catch (Exceptions.CustomExceptions.ValidationException validationException)
            {
                // Each translator error is rethrown as a new exception built from only the caught
                // one's message and inner exception, so its stack trace is not kept. The
                // translator's GeneralException becomes the SDK's own GeneralException type, and
                // other exception types pass through untouched.
                throw new Exceptions.CustomExceptions.ValidationException(validationException.Message, validationException.InnerException);
            }
            catch(Exceptions.CustomExceptions.TranslationException translationException)
            {
                throw new Exceptions.CustomExceptions.TranslationException(translationException.Message, translationException.InnerException);
            }
            catch (Autodesk.DesignTranslator.GeneralException generalException)
            {
                throw new Exceptions.CustomExceptions.GeneralException(generalException.Message, generalException.InnerException);
            }

            cancellationToken.ThrowIfCancellationRequested();
            return objFilePathToUse;
        }
        /// <summary>
        /// Builds the conversion library's AssetInfo for a geometry asset. It copies the id and the
        /// TypeId of the angle, display length and length units, each null where the unit is
        /// absent, then adds one StyleInfo per render style that has a diffuse color. Insights
        /// metric tracking, named after the method, brackets the work.
        /// </summary>
        internal Autodesk.GeometryUtilities.SDK.AssetInfo CreateAssetInfoForGeometryAsset(GeometryAsset geometryAsset)
        {
            Insights.Metrics.StartTracking("CreateAssetInfoForGeometryAsset", null);
            Autodesk.GeometryUtilities.SDK.AssetInfo assetInfo = new Autodesk.GeometryUtilities.SDK.AssetInfo
            {
                Id = geometryAsset.Id,
                DisplayAngleUnits = geometryAsset.DisplayAngleUnit?.TypeId,
                DisplayLengthUnits = geometryAsset.DisplayLengthUnit?.TypeId,
                LengthUnits = geometryAsset.LengthUnit?.TypeId
            };
            // Ensures a list exists before SetStyleInfosForGeometryAsset appends to it, because
            // that method adds without checking for null.
            if (assetInfo.Styles == null)
            {
                assetInfo.Styles = new List<StyleInfo>();
            }
            this.SetStyleInfosForGeometryAsset(assetInfo.Styles, geometryAsset);
            Insights.Metrics.StopTracking("CreateAssetInfoForGeometryAsset", null);
            return assetInfo;
        }

        /// <summary>
        /// Only render styles with a diffuse color produce a StyleInfo; the others are skipped
        /// silently, so the list can be shorter than the number of render styles. Each added style
        /// keeps its render style id and is tagged as an object-level color source.
        /// </summary>
        private void SetStyleInfosForGeometryAsset(List<StyleInfo> styleInfos, GeometryAsset geometryAsset)
        {
            var renderStyles = geometryAsset.GetChildrenByType<RenderStyleAsset>();
            if (renderStyles == null || !renderStyles.Any())
            {
                return;
            }

            foreach (var renderStyle in renderStyles)
            {
                if (renderStyle.DiffuseColor != null)
                {
                    var diffuseColor = new Autodesk.GeometryUtilities.SDK.Color
                    {
                        Alpha = renderStyle.DiffuseColor.Alpha,
                        Red = renderStyle.DiffuseColor.Red,
                        Blue = renderStyle.DiffuseColor.Blue,
                        Green = renderStyle.DiffuseColor.Green,
                    };

                    var styleInfo = new StyleInfo
                    {
                        DiffuseColor = diffuseColor
                    };

                    if (renderStyle.Transparency != null)
                    {
                        // Transparency is copied only when set, narrowed to float; otherwise the
                        // StyleInfo keeps its default value.
                        styleInfo.Transparency = (float)renderStyle.Transparency.Value;
                    }

                    styleInfo.RenderStyleId = renderStyle.Id;

                    styleInfo.UsedFor = ColorSourceType.COLOR_SOURCE_OBJECT;

                    styleInfos.Add(styleInfo);
                }
            }
        }

        /// <summary>
        /// Decodes a geometry asset's binary pack into the body bytes the conversion library
        /// expects and moves any style data onto assetInfo. B-rep data gives the serialized body
        /// plus sub-entity styles, and polygon meshes give the mesh bytes plus a per-polygon style
        /// index. Any other geometry type returns null without an error.
        /// </summary>
        internal byte[] ParseGeometryAssetBinaryToIntermediateGeometry(Autodesk.GeometryUtilities.SDK.AssetInfo assetInfo, GeometryAsset geometryAsset, byte[] binaryForGeometryAsset)
        {
            Insights.Metrics.StartTracking("ParseGeometryAssetBinaryToIntermediateGeometry", null);
            var geometryType = geometryAsset.Geometry.Geometry.Type;

            byte[] geometryBody = null;
            try
            {
                if (geometryType == Core.Enums.GeometryType.Brep)
                {
                    var brepTopologicalData = BinaryPacks.ConvertBinaryDataToBrepTopologicalData(binaryForGeometryAsset);
                    // A missing Body gives null rather than an exception, and the sub-entity
                    // styles are still copied.
                    geometryBody = brepTopologicalData.Body?.ToByteArray();
                    SetSubEntStylesToAssetInfo(brepTopologicalData, assetInfo);
                }
                else if (geometryType == Core.Enums.GeometryType.PolygonMesh)
                {
                    var polyMesh = BinaryPacks.ConvertBinaryDataToPolygonMesh(binaryForGeometryAsset);
                    geometryBody = polyMesh.Tritonmesh?.ToByteArray();
                    // The style index is copied only when it is non-empty, so an empty one does
                    // not replace an index already on assetInfo.
                    if (polyMesh.PolygonStyleIndex != null && polyMesh.PolygonStyleIndex.Count > 0)
                    {
                        assetInfo.PolygonStyleIndex = polyMesh.PolygonStyleIndex;
                    }
                }
                return geometryBody;
            }
            catch (Exception ex)
            {
                // Any failure in the try block, including one in the style copying, is logged and
                // rethrown as IntermediateGeometryConversionException, with a message naming the
                // geometry format and the asset id.
                var exceptionMessage = $"Conversion of binary to {geometryAsset.Geometry?.Geometry?.GeometryFormat.ToString()} format failed for geometry" +
                    $"asset with id {geometryAsset.Id}";
                Logging.logger?.Error(exceptionMessage, nameof(ParseGeometryAssetBinaryToIntermediateGeometry));
                throw new IntermediateGeometryConversionException(exceptionMessage, ex.InnerException);
            }
            finally
            {
                // StopTracking runs in finally, so the metric is closed on success, on failure and
                // on the null-return path alike.
                Insights.Metrics.StopTracking("ParseGeometryAssetBinaryToIntermediateGeometry", null);
            }
        }

        /// <summary>
        /// Copies the B-rep's sub-entity style map into assetInfo, keeping its keys and converting
        /// each style id set from the geometry protobuf type to the FDX protobuf type. Nothing
        /// happens when the data, its styles or the map is null. assetInfo.SubEntStyles is created
        /// only when there is at least one entry.
        /// </summary>
        private void SetSubEntStylesToAssetInfo(Geometry.Proto.BrepTopologicalData brepTopologicalData, Autodesk.GeometryUtilities.SDK.AssetInfo assetInfo)
        {
            if (brepTopologicalData?.SubEntityStyles?.SubEntityStylesMap == null)
            {
                return;
            }

            foreach (KeyValuePair<string, Geometry.Proto.StyleIdSet> entry in brepTopologicalData.SubEntityStyles.SubEntityStylesMap)
            {
                string key = entry.Key;
                Geometry.Proto.StyleIdSet styleIdSetFromSubEntity = entry.Value;

                FDX.Proto.StyleIdSet styleIdSetForAsset = new FDX.Proto.StyleIdSet();
                foreach (string styleId in styleIdSetFromSubEntity.StyleIds)
                {
                    styleIdSetForAsset.StyleIds.Add(styleId);
                }

                if (assetInfo.SubEntStyles == null)
                {
                    assetInfo.SubEntStyles = new FDX.Proto.SubEntitySyles();
                }
                // Map Add rejects a key that is already present, so calling this twice for the
                // same assetInfo with shared keys throws.
                assetInfo.SubEntStyles.SubEntityStylesMap.Add(key, styleIdSetForAsset);
            }
        }

        /// <summary>
        /// Prepares a geometry SDK instance for one operation. Output goes to
        /// WorkSpaceUserGeometryPath/&lt;uniqueId&gt; and logs go to &lt;uniqueId&gt;.txt in the
        /// geometry log folder; a new hyphenated GUID is used when no id is given. Passing the same
        /// uniqueId twice reuses the same folder and log file.
        /// </summary>
        private IGeometrySDK GetGeometrySDKClient(string uniqueId = null)
        {
            if(string.IsNullOrEmpty(uniqueId))
            {
                uniqueId = Guid.NewGuid().ToString();
            }
            string outputDirectory = Path.Combine(this.WorkSpaceUserGeometryPath, uniqueId);
            string logFile = Path.Combine(this.GeometryLogPath, $"{uniqueId}.txt");
            if (!Directory.Exists(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }

            // When CreateGeometrySDK returns null, the client's own GeometrySDK is used instead,
            // and its Context is changed in place, so this call's settings remain on that shared
            // instance.
            var geometrySDKClient = this.GeometrySDK.CreateGeometrySDK();
            if (geometrySDKClient == null)
            {
                geometrySDKClient = this.GeometrySDK;
            }

            geometrySDKClient.Context.OutputDirectory = outputDirectory;
            geometrySDKClient.Context.LogFile = logFile;
            geometrySDKClient.Context.LogTarget = LogTarget.LoggerTarget_Both;
            // The token is read once here and stays on the instance for as long as the instance is
            // used.
            geometrySDKClient.Context.AuthToken = GetToken();
            var sdkConfig = this.GeometryConfiguration;
            // STEPTolerance is set only when a configuration exists and validates it; otherwise
            // the context keeps its current value.
            if (sdkConfig?.ValidateSTEPTolerance() ?? false)
            {
                geometrySDKClient.Context.STEPTolerance = sdkConfig.STEPTolerance;
            }

            return geometrySDKClient;
        }

        /// <summary>
        /// Resolve the system proxy for the Exchange API host and set it on the geometry configuration,
        /// unless the host is bypassed by the proxy.
        /// No-op when the caller already configured a proxy; errors are logged and swallowed.
        /// </summary>
        private void SetProxyForGeometryConfig()
        {
            // Nothing is done without a configuration, and a proxy the caller already set is left
            // as it is.
            if (this.GeometryConfiguration == null || !string.IsNullOrEmpty(this.GeometryConfiguration.ProxyUrl))
            {
                return;
            }

            try
            {
                var proxy = SystemProxyResolver.GetProxy();
                // No system proxy, an Exchange API base URL that is not an absolute URI, or a host
                // the proxy bypasses each leave ProxyUrl unset.
                if (proxy == null ||
                    !Uri.TryCreate(this.ExchangeAPIBaseURL, UriKind.Absolute, out var apiUri) ||
                    proxy.IsBypassed(apiUri))
                {
                    return;
                }

                // GetProxy gives the proxy address for that API host, and its string form, or
                // null, becomes the ProxyUrl that the geometry downloads pass on.
                this.GeometryConfiguration.ProxyUrl = proxy.GetProxy(apiUri)?.ToString();
            }
            catch (Exception ex)
            {
                Logging.logger?.Warning("Failed to auto-detect proxy for GUSDK: " + ex.Message, nameof(SetProxyForGeometryConfig));
            }
        }

        /// <summary>
        /// Every call asks the auth provider for the token again, so each request uses whatever the
        /// provider returns at that moment.
        /// </summary>
        private string GetToken()
        {
            return this.SDKOptions.AuthProvider.GetAuthToken(false);
        }

        /// <summary>
        /// Get the region for a hub from the hosting provider, using a cache
        /// </summary>
        /// <param name="hubId"></param>
        /// <returns></returns>
        private async Task<string> GetRegionAsync(string hubId)
        {
            // A null or empty hub id returns null without touching the cache or the provider.
            if (string.IsNullOrEmpty(hubId))
                return null;

            try
            {
                if (this.regionCache.TryGetValue(hubId, out var cachedRegion))
                {
                    return cachedRegion;
                }

                // ConfigureAwait(false) lets the continuation run without the caller's
                // synchronization context.
                var region = await this.SDKOptions.HostingProvider.GetRegionAsync(hubId).ConfigureAwait(false);
                if (!string.IsNullOrEmpty(region))
                {
                    // Only non-empty regions are cached, so a hub with no region is queried again
                    // on every call. If two calls miss at the same time, both query the provider
                    // and TryAdd keeps whichever value was stored first.
                    this.regionCache.TryAdd(hubId, region);
                    Logging.logger?.Information($"HubID - {hubId} and Region - {region}", nameof(GetRegionAsync));
                }
                else
                {
                    Logging.logger?.Warning($"Region not found for HubID - {hubId}", nameof(GetRegionAsync));
                }

                return region;
            }
            catch (Exception ex)
            {
                // Errors from the provider are logged and turned into null, the same result as a
                // missing region, so callers cannot tell the two apart.
                Logging.logger?.Error(ex);
                return null;
            }
        }
        #endregion
    }
}
