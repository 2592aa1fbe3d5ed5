/*
 * Creates, looks up, deletes and converts data exchanges for the partial Client class, calling the
 * exchange service through GetAPI and the hosting provider held in SDKOptions. Creation and
 * lookups both pass a SpaceResponse to ExtractExchangeDetailsFromSpaceResponseComponentsAsync,
 * which builds ExchangeDetails from the host, source and contract components. Each caller then
 * fills in hub id, region and project data in its own way. Most public methods wrap a private
 * worker in Response.Try, and service failures of type OpenAPI.ApiException are logged and
 * remapped by CustomAPIException into the SDK's own ApiException. Sync requests can be split into
 * batches of at most 990 items, and geometry conversion configures the geometry context before
 * delegating to another overload.
 */
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.GeometryUtilities.SDK;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// DataExchangeSDK Client class
    /// </summary>
    public partial class Client: IClient, IApiContext
    {
        /// <summary>
        /// Builds an exchange container request from the contract, host and source provider
        /// components plus application attributes, creates it in the hub's collection and returns
        /// the resulting details. The call is timed under the CreateExchangeAsync metric, and
        /// progress is reported on the PrepareExchange step.
        /// </summary>
        private async Task<ExchangeDetails> CreateExchangeInternal(ExchangeCreateRequestBase exchangeCreateRequest, CancellationToken cancellationToken = default)
        {
            IProgressStep prepareExchangeStep = ProgressStepsManager.GetProgressStep(ProgressStepId.PrepareExchange);
            if (prepareExchangeStep != null)
            {
                // Four matches the UpdateProgress calls below: after the cancellation check, after
                // the collection lookup, after the create call and after the details are
                // extracted, followed by MarkAsComplete.
                prepareExchangeStep.SubSteps = 4;
            }
            var hostParameters = exchangeCreateRequest.GetHostParameters();
            // Resolved up front so it can serve as the last fallback region when neither the
            // request nor the created exchange supplies one.
            var region= await GetRegionAsync(exchangeCreateRequest.HubId).ConfigureAwait(false);
            Insights.Metrics.StartTracking("CreateExchangeAsync");
            if (exchangeCreateRequest == null)
            {
                throw new ArgumentNullException(nameof(exchangeCreateRequest));
            }

            // Checked before the collection and the exchange are created, so cancelling here
            // leaves nothing behind on the service.
            cancellationToken.ThrowIfCancellationRequested();
            prepareExchangeStep?.UpdateProgress();

            // Only the Insert map is filled; each entry is keyed by a component id and holds the
            // object that the request builds for that component.
            ComponentsChangeSet components = new()
            {
                Insert = new Dictionary<string, object>()
            };

            var contractAsset = exchangeCreateRequest.Contract?.GetObject();
            var contractId = exchangeCreateRequest.Contract?.GetId();

            // A component is added only when both its object and its id are present, so a missing
            // contract, host or source provider is left out instead of being added with a null or
            // empty key.
            if (contractAsset != null && !string.IsNullOrEmpty(contractId))
            {
                components.Insert.Add(contractId, contractAsset);
            }

            // The host object is built from the request's host parameters, and its id depends on
            // the project type.
            object hostObject = exchangeCreateRequest.Host?.GetObject(hostParameters);
            string hostId = exchangeCreateRequest.Host?.GetId(exchangeCreateRequest.ProjectType);

            if (hostObject != null && !string.IsNullOrEmpty(hostId))
            {
                components.Insert.Add(hostId, hostObject);
            }

            var sourceProviderAsset = exchangeCreateRequest.SourceProvider?.GetObject();
            var sourceProviderId = exchangeCreateRequest.SourceProvider?.GetId();

            if (sourceProviderAsset != null && !string.IsNullOrEmpty(sourceProviderId))
            {
                components.Insert.Add(sourceProviderId, sourceProviderAsset);
            }

            CreateExchangeRequest exchangeRequest = new()
            {
                Components = components,
                Type = CreateExchangeRequestType.Autodesk_fdxSpace_exchangecontainer1_0_0
            };

            // Attributes are merged in rising precedence: these SDK option values first, then
            // platform attributes, then the request's own attributes, with later sources
            // overwriting equal keys. For example, a request attribute ConnectorName=X replaces
            // the value from SDKOptions.ConnectorName. Values are null when SDKOptions is not set.
            IDictionary<string, string> attributes = new Dictionary<string, string>
            {
                {"ConnectorName", this.SDKOptions?.ConnectorName },
                {"ConnectorVersion", this.SDKOptions?.ConnectorVersion },
                {"SourceApplicationName", this.SDKOptions?.HostApplicationName},
                {"SourceApplicationVersion", this.SDKOptions?.HostApplicationVersion},
            };

            // PlatformAttributes is an optional callback; a null delegate or a null result adds
            // nothing.
            IDictionary<string, string> platformAttributes = PlatformAttributes?.Invoke();

            if (platformAttributes!=null)
            {
                foreach(var platformAttribute in platformAttributes)
                {
                    attributes[platformAttribute.Key] = platformAttribute.Value;
                }
            }

            if (exchangeCreateRequest.Attributes?.Count > 0)
            {
                foreach (var kvp in exchangeCreateRequest.Attributes)
                {
                    attributes[kvp.Key] = kvp.Value;
                }
            }

            // The four keys above are always present, so this block always runs; every merged
            // entry is sent as a String attribute in the application category.
            if (attributes.Count > 0)
            {
                exchangeRequest.Attributes = new List<AttributeRequest>();

                foreach (var kvp in attributes)
                {
                    AttributeRequest attribute = new AttributeRequest()
                    {
                        Name = kvp.Key,
                        Category = "application",
                        Value = kvp.Value,
                        Type = "String"
                    };
                    exchangeRequest.Attributes.Add(attribute);
                }
            }

            // The description is not a typed field of the request, so it is sent as an additional
            // property.
            exchangeRequest.AdditionalProperties.Add("Description", exchangeCreateRequest.Description);

            Logging.logger?.Debug(exchangeRequest, "CreateExchangeAsync Create API Request");
            // The collection id is obtained before the exchange is created, because the create
            // call needs it.
            var collectionId = await GetOrCreateCollection(exchangeCreateRequest.HubId, exchangeCreateRequest.ProjectId,
                exchangeCreateRequest.ProjectType).ConfigureAwait(false);
            prepareExchangeStep?.UpdateProgress();
            var exchangeResponse = await GetAPI().CreateExchangeAsync(collectionId, exchangeRequest).ConfigureAwait(false);
            prepareExchangeStep?.UpdateProgress();
            // Cancellation is checked again only after the create call, when the exchange already
            // exists on the service. The exchange file is therefore deleted through the hosting
            // provider, if a host component can be read from the response, before the cancellation
            // exception is thrown.
            if (cancellationToken.IsCancellationRequested)
            {
                Logging.logger?.Information("Operation cancellation requested while creating exchange, proceeding with deletion of exchange.", nameof(CreateExchangeInternal));
                Host host = HostConverter.Create(exchangeResponse);
                if (host != null)
                {
                    await this.SDKOptions.HostingProvider.DeleteExchangeAsync(host.ExchangeFileProjectUrn, host.ExchangeFileUrn).ConfigureAwait(false);
                }

                cancellationToken.ThrowIfCancellationRequested();
            }

            // Cache persistence runs on a background task whose result is discarded, so the method
            // returns without waiting for the save, and a failure there does not reach the caller.
            _ = Task.Run(() =>
            {
               
                Insights.Metrics.StartTracking("CreateExchangeAsync.SaveToCache");

                Persistence.Add(exchangeResponse.Id,new ExchangeData(ServiceProvider));
                Persistence.Save();

                Insights.Metrics.StopTracking("CreateExchangeAsync.SaveToCache");
            });

            // The extracted details are then given the request's hub id and project type in place
            // of what the response components supplied.
            ExchangeDetails exchangeDetails = await ExtractExchangeDetailsFromSpaceResponseComponentsAsync(exchangeResponse).ConfigureAwait(false);
            prepareExchangeStep?.UpdateProgress();
            exchangeDetails.HubId = exchangeCreateRequest.HubId;

            // Region precedence: an explicit request region wins, then the region derived from the
            // host's hub id during extraction, then the region resolved at the start. For example,
            // with no request region and no hub id in the host component, the region fetched at
            // the start is used.
            if (!string.IsNullOrEmpty(exchangeCreateRequest.Region))
            {
                exchangeDetails.HubRegion = exchangeCreateRequest.Region;
            }

            if(string.IsNullOrEmpty(exchangeDetails.HubRegion) && !string.IsNullOrEmpty(region))
            {
                exchangeDetails.HubRegion = region;
            }

            exchangeDetails.ProjectType = exchangeCreateRequest.ProjectType;

            Insights.Metrics.StopTracking("CreateExchangeAsync");
            prepareExchangeStep?.MarkAsComplete();
            return exchangeDetails;
        }

        /// <summary>
        /// Create an exchange on Hub
        /// </summary>
        /// <returns>
        /// A sample response showing that you have declared the following
        /// variables:
        /// exchangeID: your exchange id
        /// collectionId: the collection Id of the exchange
        /// fileurn: the file URN of the .dxf file in the exchange.
        /// filename: the name of the file you uploaded.
        /// folderURN: the data management URN that points to the project
        /// folder where you uploaded the .dxf file for the exchange.
        /// projecturn: the data management URN of the project folder
        /// where you uploaded the .dxf file for the exchange
        /// </returns>
        /// <param name="exchangeCreateRequest">Necessary details for creating an exchange</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        public async Task<IResponse<ExchangeDetails>> CreateExchangeAsync(ExchangeCreateRequestBase exchangeCreateRequest, CancellationToken cancellationToken = default)
        {
            // The worker runs inside Response.Try together with APIExceptionHandler, which turns
            // exceptions into IError values for the response.
            return await Response.Try<ExchangeDetails>(() =>
            {
                return this.CreateExchangeInternal(exchangeCreateRequest, cancellationToken);
            },this.APIExceptionHandler()).ConfigureAwait(false);
        }

        /// <summary>
        /// Delgate to handle code based exception
        /// </summary>
        /// <returns></returns>
        private Func<Exception, IError> APIExceptionHandler()
        {
            // Each exception is logged; exceptions of type OpenAPI.ApiException are first remapped
            // by status code through CustomAPIException, and any other exception is wrapped
            // unchanged.
            return (ex) =>
            {
                Logging.logger?.Error(ex);
                if (ex is OpenAPI.ApiException apiException)
                {
                    return new Models.Error(CustomAPIException(apiException));
                }
                else
                {
                    return new Models.Error(ex);
                }
            };
        }

        /// <summary>
        /// Get details of an exchange
        /// </summary>
        /// <returns>An object of type exchange Details.</returns>
        /// <param name="dataExchangeIdentifier">Exchange identifier consisting of hubId,CollectionId and ExchangeId.</param>
        public async Task<IResponse<ExchangeDetails>> GetExchangeDetailsAsync(IDataExchangeIdentifier dataExchangeIdentifier)
        {
            // Lookup failures, including a failed identifier validation, go through
            // APIExceptionHandler like the create path.
            return await Response.Try<ExchangeDetails>(() =>
            {
                return this.FetchExchangeDetailsAsync(dataExchangeIdentifier);
            }, this.APIExceptionHandler()).ConfigureAwait(false);
        }
        /// <summary>
        /// Get the latest version of an exchange
        /// </summary>
        /// <returns>The file version urn of the exchange.</returns>
        /// <param name="exchangeIdentifier">Exchange identifier consisting of hubId,CollectionId and ExchangeId.</param>
        public async Task<IResponse<string>> GetLatestExchangeVersionAsync(IDataExchangeIdentifier exchangeIdentifier)
        {
            return await Response.Try<string>(() =>
            {
                return this.FetchLatestExchangeVerisonAsync(exchangeIdentifier);
            }, this.APIExceptionHandler()).ConfigureAwait(false);
        }

        /// <summary>
        /// Validates the identifier, loads the exchange by collection and exchange id, and enriches
        /// the extracted details with the identifier's hub id, that hub's region and, when a hub id
        /// is known, the project type and name from the hosting provider. A null service response
        /// yields null details.
        /// </summary>
        private async Task<ExchangeDetails> FetchExchangeDetailsAsync(IDataExchangeIdentifier dataExchangeIdentifier)
        {
            dataExchangeIdentifier.Validate();
            var exchangeResponse = await GetAPI().GetExchangeByIdAsync(
                    dataExchangeIdentifier.CollectionId, dataExchangeIdentifier.ExchangeId);
            var exchangeDetails = await ExtractExchangeDetailsFromSpaceResponseComponentsAsync(exchangeResponse).ConfigureAwait(false);
            if (exchangeDetails != null)
            {
                // The identifier's hub id replaces whatever the host component supplied, and the
                // region is recomputed from it.
                exchangeDetails.HubId = dataExchangeIdentifier.HubId;
                exchangeDetails.HubRegion= await GetRegionAsync(dataExchangeIdentifier.HubId).ConfigureAwait(false); ;
                if (!string.IsNullOrEmpty(exchangeDetails.HubId))
                {
                    // Fetch Project Type
                    ProjectInfo projectInfo = await this.SDKOptions?.HostingProvider.GetProjectInformationAsync(exchangeDetails.HubId, exchangeDetails.ProjectUrn);
                    if (projectInfo != null)
                    {
                        exchangeDetails.ProjectType = projectInfo.ProjectType;
                        exchangeDetails.ProjectName = projectInfo.ProjectName;
                    }
                }
            }

            return exchangeDetails;
        }


        /// <summary>
        /// Passes true so that extraction skips the exchange metadata lookup, since only the file
        /// version urn from the host component is needed.
        /// </summary>
        private async Task<string> FetchLatestExchangeVerisonAsync(IDataExchangeIdentifier dataExchangeIdentifier)
        {
            dataExchangeIdentifier.Validate();
            var exchangeResponse = await GetAPI().GetExchangeByIdAsync(
                    dataExchangeIdentifier.CollectionId, dataExchangeIdentifier.ExchangeId);
            var exchangeDetails = await this.ExtractExchangeDetailsFromSpaceResponseComponentsAsync(exchangeResponse,true).ConfigureAwait(false);
            return exchangeDetails.FileVersionUrn;
        }


        /// <summary>
        /// Get details of an exchange
        /// </summary>
        /// <returns>
        /// A sample response showing that you have declared the following
        /// variables:
        /// exchangeID: your exchange id
        /// collectionId: the collection Id of the exchange
        /// fileurn: the file URN of the .dxf file in the exchange.
        /// filename: the name of the file you uploaded.
        /// folderURN: the data management URN that points to the project
        /// folder where you uploaded the .dxf file for the exchange.
        /// projecturn: the data management URN of the project folder
        /// where you uploaded the .dxf file for the exchange
        /// </returns>
        /// <param name="exchangeUrn">Exchange Urn</param>
        public async Task<ExchangeDetails> GetExchangeDetailsAsync(string exchangeUrn)
        {
            try
            {
                // Searches across exchanges with a filter on the exchange file urn rather than
                // within one collection; no match raises NotFoundException and otherwise only the
                // first result is used.
                var exchangesResponse = await GetAPI().GetExchangesOldAsync(
                    limit: null,
                    sort: null,
                    cursor: null,
                    filters: $"attribute.exchangeFileUrn=={exchangeUrn}"
                    ).ConfigureAwait(false);

                if (exchangesResponse.Results.Count == 0)
                {
                    throw new NotFoundException($"Unable to find a valid exchange for the input exchangeUrn: {exchangeUrn}");
                }

                SpaceResponse exchangeResponse = exchangesResponse.Results.First();
                return await ExtractExchangeDetailsFromSpaceResponseComponentsAsync(exchangeResponse).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Unlike the Response-based overloads, this one throws to the caller: service
                // errors are rethrown as the SDK ApiException and anything else is rethrown
                // unchanged.
                Logging.logger?.Error(ex);

                if (ex is OpenAPI.ApiException apiException)
                {
                    throw CustomAPIException(apiException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the exchange's detail with the help of exchange urn and based on the provided filters for its attributes.
        /// </summary>
        /// <returns>An object of type exchange Details.</returns>
        /// <param name="collectionId">Collection Identifier.</param>
        /// <param name="exchangeUrn">Exchange identifier.</param>
        public async Task<IResponse<ExchangeDetails>> GetExchangeDetailsAsync(string collectionId, string exchangeUrn)
        {
            // No exception handler is passed here; the worker remaps service exceptions itself
            // before they reach Response.Try.
            return await Response.Try<ExchangeDetails>(() =>
            {
                return this.GetExchangeDetailsAsyncInternal(collectionId, exchangeUrn);
            });
        }

        private async Task<ExchangeDetails> GetExchangeDetailsAsyncInternal(string collectionId, string exchangeUrn)
        {
            try
            {
                // Both arguments are required, and empty strings are rejected the same way as
                // null.
                if (string.IsNullOrEmpty(collectionId))
                {
                    throw new ArgumentNullException(nameof(collectionId));
                }

                if (string.IsNullOrEmpty(exchangeUrn))
                {
                    throw new ArgumentNullException(nameof(exchangeUrn));
                }

                // The search is scoped to the given collection and filtered on the exchange file
                // urn; only the first result is used.
                var exchangesResponse = await GetAPI().GetExchangesAsync(
                collectionId: collectionId,
                limit: null,
                sort: null,
                cursor: null,
                filters: $"attribute.exchangeFileUrn=={exchangeUrn}"
                ).ConfigureAwait(false);

                if (exchangesResponse.Results.Count == 0)
                {
                    throw new NotFoundException($"Unable to find a valid exchange for the input exchangeUrn: {exchangeUrn}");
                }

                SpaceResponse exchangeResponse = exchangesResponse.Results.First();

                ExchangeDetails exchangeDetails = await ExtractExchangeDetailsFromSpaceResponseComponentsAsync(exchangeResponse).ConfigureAwait(false);
                // When the host component lacks a hub id, it is looked up from the project urn,
                // and the region is resolved only once a hub id is known.
                if (string.IsNullOrEmpty(exchangeDetails.HubId))
                {
                    exchangeDetails.HubId = await GetHubIdAsyncInternal(exchangeDetails.ProjectUrn);
                }

                if (!string.IsNullOrEmpty(exchangeDetails.HubId))
                {
                    exchangeDetails.HubRegion = await this.GetRegionAsync(exchangeDetails.HubId).ConfigureAwait(false);
                }

                return exchangeDetails;
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);

                if (ex is OpenAPI.ApiException apiException)
                {
                    throw CustomAPIException(apiException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Turns one exchange SpaceResponse into ExchangeDetails by reading the host, source and
        /// contract components through their converters and collecting the application attributes.
        /// Unless checkForLatestExchangeVersionAvailable is true, it also fetches file metadata for
        /// the folder path and user names. Returns null for a null response, and remaps service
        /// exceptions like the other workers.
        /// </summary>
        private async Task<ExchangeDetails> ExtractExchangeDetailsFromSpaceResponseComponentsAsync(SpaceResponse exchangeResponse,
            bool checkForLatestExchangeVersionAvailable = false)
        {
            if (exchangeResponse == null)
            {
                return null;
            }

            try
            {
                Host host = HostConverter.Create(exchangeResponse);

                Source sourceAsset = SourceConverter.Create(exchangeResponse);

                Contract contract = ContractConverter.Create(exchangeResponse);

                // Schema Asset is broken down into schemaNamespace attribute in this SDK.
                string? schemaNamespace = sourceAsset?.SchemaNamespace;

                // Only attributes accepted by IsApplicationCategoryAttribute are kept for the
                // details' Attributes map.
                List<AttributeResponse> attributesCollection = exchangeResponse.Attributes.Data.Where(IsApplicationCategoryAttribute).ToList();

                // The source component's schema namespace takes priority; otherwise the first
                // attribute named schemaNamespace is used, and the value stays null when neither
                // exists.
                if (schemaNamespace == null)
                {
                    schemaNamespace = exchangeResponse.Attributes.Data.Where(attribute =>
                        attribute.Name == "schemaNamespace").Select(attribute =>
                        attribute.Value).FirstOrDefault();
                }

                var attributes = new Dictionary<string, string>();

                // Keys come from GetApplicationAttributeName, and the first attribute for a key
                // wins; later duplicates are skipped so that Add does not throw.
                foreach (AttributeResponse attribute in attributesCollection)
                {
                    string key = GetApplicationAttributeName(attribute);

                    if (attributes.ContainsKey(key) == false)
                    {
                        attributes.Add(key, attribute.Value);
                    }
                }

                Logging.logger?.Debug(exchangeResponse, "exchangeResponse");
                ExchangeMetaData exchangeMetaData = null;
                // Skipped for the latest-version check, so FolderPath, CreatedBy and
                // LastModifiedBy stay null in that case.
                if (!checkForLatestExchangeVersionAvailable)
                {
                    exchangeMetaData = await GetExchangeMetaData(host.ExchangeFileProjectUrn, host.ExchangeFileUrn);    
                }

                string region = null;
                // The region lookup needs a hub id, so the region stays null when the host
                // component has none.
                if (!string.IsNullOrEmpty(host.HubId))
                {
                    region=await this.GetRegionAsync(host.HubId).ConfigureAwait(false);
                }    

                return new ExchangeDetails()
                {
                    ExchangeID = exchangeResponse.Id,
                    CollectionID = exchangeResponse.Collection.Id,
                    FileUrn = host.ExchangeFileUrn,
                    FileVersionUrn = host.ExchangeFileVersionUrn,
                    DisplayName = host.ExchangeFileName,
                    FolderUrn = host.ExchangeFileFolderUrn,
                    ProjectUrn = host.ExchangeFileProjectUrn,
                    CreatedTime = exchangeResponse.CreatedBy.Date.DateTime.ToLocalTime(),
                    LastModifiedTime = exchangeResponse.LastModifiedBy.Date.DateTime.ToLocalTime(),
                    Attributes = attributes,
                    FolderPath = exchangeMetaData?.Data?.Attributes.PathInProject,
                    CreatedBy = exchangeMetaData?.Data?.Attributes.CreateUserName,
                    LastModifiedBy = exchangeMetaData?.Data?.Attributes.LastModifiedUserName,
                    HubId = host.HubId,
                    HubRegion = region,
                    SchemaNamespace = schemaNamespace,
                    ContractType = contract.ContractType
                };
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);

                if (ex is OpenAPI.ApiException apiException)
                {
                    throw CustomAPIException(apiException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps an OpenAPI client exception onto the SDK's ApiException with a message chosen by
        /// HTTP status, keeping the status, response body and headers. Only 400 and 401 pass along
        /// the inner exception, and only 404 carries the service error code, which is read when the
        /// exception is typed with an ErrorResponse result. Any other status, for example 418, gets
        /// the generic message ending in (418).
        /// </summary>
        internal Exceptions.ApiException CustomAPIException(OpenAPI.ApiException apiException)
        {
            int statusCode = apiException.StatusCode;
            IReadOnlyDictionary<string, IEnumerable<string>> headers = apiException.Headers;
            Exception exception = apiException.InnerException;
            string responseString = apiException.Response;

            string code = null;
            if (apiException is ApiException<ErrorResponse> apiExceptionWithErrorCode)
            {
                code = apiExceptionWithErrorCode?.Result?.Code;
            }

            return statusCode switch
            {
                400 => new Exceptions.ApiException("The request is invalid.", statusCode, responseString, headers, exception, null),
                401 => new Exceptions.ApiException("Invalid authorization header.", statusCode, responseString, headers, exception, null),
                403 => new Exceptions.ApiException("Access denied regardless of authorization status.", statusCode, responseString, headers),
                404 => new Exceptions.ApiException("The specified resource was not found.", statusCode, responseString, headers, null, code),
                408 => new Exceptions.ApiException("Request timeout.", statusCode, responseString, headers),
                409 => new Exceptions.ApiException("The request could not be completed due to a conflict with the current state of the resource.", statusCode, responseString, headers),
                500 => new Exceptions.ApiException("Unexpected service interruption.", statusCode, responseString, headers),
                501 => new Exceptions.ApiException("Server does not support the requested function.", statusCode, responseString, headers),
                502 => new Exceptions.ApiException("Server received a bad response from another proxy or the origin server.", statusCode, responseString, headers),
                503 => new Exceptions.ApiException("Server is temporarily unavailable, usually due to high load or maintenance.", statusCode, responseString, headers),
                504 => new Exceptions.ApiException("Gateway timeout. An intermediate proxy server timed out while waiting for a response from another proxy or the origin server.", statusCode, responseString, headers),
                _ => new Exceptions.ApiException("The HTTP status code of the response was not expected (" + statusCode + ").", statusCode, responseString, headers),
            };
        }

        /// <summary>
        /// Forwards to the hosting provider; when called during extraction, projectId and itemId
        /// are the exchange file's project urn and file urn.
        /// </summary>
        internal async Task<ExchangeMetaData> GetExchangeMetaData(string projectId, string itemId)
        {
            return await this.SDKOptions?.HostingProvider.GetExchangeMetaDataAsync(projectId, itemId);
        }

        /// <summary>
        /// Creates an empty request that shares the source request's Root, so every batch targets
        /// the same root while holding its own insert, modify and remove lists.
        /// </summary>
        private FulfillmentSyncRequest GetNewFulfillmentRequest(FulfillmentSyncRequest request)
        {
            return new FulfillmentSyncRequest
            {
                Root = request.Root,
                Assets = new SyncAssetRequest
                {
                    Insert = new List<SyncCreateAssetRequest>(),
                    Modify = new List<SyncUpdateAssetRequest>(),
                    Remove = new List<SyncRemoveAssetRequest>()
                },
                Relationships = new SyncRelationshipRequest
                {
                    Insert = new List<SyncCreateRelationshipRequest>(),
                    Modify = new List<SyncUpdateRelationshipRequest>(),
                    Remove = new List<SyncRemoveRelationshipRequest>()
                },
                Schemas = new SyncSchemaRequest
                {
                    Insert = new List<PropertySetSchema>()
                }
            };
        }

        /// <summary>
        /// Splits a sync request into requests of at most 990 items, counting assets, relationships
        /// and schemas together in this order: asset inserts, modifies and removes, then
        /// relationship inserts, modifies and removes, then schema inserts. One batch can therefore
        /// mix kinds. The asset and relationship lists are iterated without null checks and must
        /// exist, while schemas are optional.
        /// </summary>
        private List<FulfillmentSyncRequest> GetBatchedFulfillmentSyncRequests(FulfillmentSyncRequest request)
        {
            List<FulfillmentSyncRequest> response = new List<FulfillmentSyncRequest>();
            int itemsInCurrentRequest = 0;

            FulfillmentSyncRequest currentRequest = GetNewFulfillmentRequest(request);

            // Runs before each item is added: when the current batch already holds 990 items it is
            // closed and a fresh one is started. For 2000 items, the 991st and 1981st items start
            // new batches, giving batches of 990, 990 and 20.
            Action checkBatchSize = () =>
            {
                if (itemsInCurrentRequest == 990)
                {
                    response.Add(currentRequest);
                    currentRequest = GetNewFulfillmentRequest(request);
                    itemsInCurrentRequest = 0;
                }
                itemsInCurrentRequest++;
            };

            foreach (var item in request.Assets.Insert)
            {
                checkBatchSize.Invoke();
                currentRequest.Assets.Insert.Add(item);
            }

            foreach (var item in request.Assets.Modify)
            {
                checkBatchSize.Invoke();
                currentRequest.Assets.Modify.Add(item);
            }

            foreach (var item in request.Assets.Remove)
            {
                checkBatchSize.Invoke();
                currentRequest.Assets.Remove.Add(item);
            }

            foreach (var item in request.Relationships.Insert)
            {
                checkBatchSize.Invoke();
                currentRequest.Relationships.Insert.Add(item);
            }

            foreach (var item in request.Relationships.Modify)
            {
                checkBatchSize.Invoke();
                currentRequest.Relationships.Modify.Add(item);
            }

            foreach (var item in request.Relationships.Remove)
            {
                checkBatchSize.Invoke();
                currentRequest.Relationships.Remove.Add(item);
            }

            if (request.Schemas?.Insert != null)
            {
                foreach (var item in request.Schemas.Insert)
                {
                    checkBatchSize.Invoke();
                    currentRequest.Schemas.Insert = currentRequest.Schemas.Insert ?? new List<PropertySetSchema>();
                    currentRequest.Schemas.Insert.Add(item);
                }
            }
            // The last, partly filled batch is always added, so an empty request still yields one
            // empty batch.
            response.Add(currentRequest);
            return response;
        }

        /// <summary>
        /// Creates a delete job to delete an exchange
        /// </summary>
        /// <param name="projectId">The port identifier.</param>
        /// <param name="exchangeFileUrn">The identifier port FileUrn</param>
        internal async Task<bool> DeleteExchangeAsyncInternal(string projectId, string exchangeFileUrn)
        {
            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentNullException(nameof(projectId));
            }

            if (string.IsNullOrEmpty(exchangeFileUrn))
            {
                throw new ArgumentNullException(nameof(exchangeFileUrn));
            }

            try
            {
                var hostingProvider = this.SDKOptions?.HostingProvider;
                if (hostingProvider != null)
                {
                    await hostingProvider.DeleteExchangeAsync(projectId, exchangeFileUrn).ConfigureAwait(false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Service failures are logged and rethrown as the SDK ApiException; other
                // exceptions are rethrown with their original stack.
                Logging.logger?.Error(ex);

                if (ex is OpenAPI.ApiException apiException)
                {
                    throw CustomAPIException(apiException);
                }
                else
                {
                    throw;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a delete job to delete an exchange
        /// </summary>
        /// <param name="projectId">The port identifier.</param>
        /// <param name="exchangeFileUrn">The identifier port FileUrn</param>
        public async Task<IResponse<bool>> DeleteExchangeAsync(string projectId, string exchangeFileUrn)
        {
            // The argument checks run inside the wrapped worker, so their exceptions also go
            // through Response.Try.
            return await Response.Try<bool>(() =>
            {
                return this.DeleteExchangeAsyncInternal(projectId, exchangeFileUrn);
            }).ConfigureAwait(false);

        }

        /// <summary>
        /// Converts asset geometry into files under the user's geometry workspace. It creates the
        /// folder WorkSpaceUserGeometryPath/directoryName/Geometries, configures the geometry
        /// context for parallel runs with a file log target, and delegates to the overload that
        /// takes the geometry SDK. A null or empty list is returned unchanged.
        /// </summary>
        internal virtual async Task<IEnumerable<AssetInfo>> InternalToGeometries(List<AssetInfo> assetInfos,
            string directoryName, CancellationToken cancellationToken)
        {
            if (assetInfos == null || assetInfos.Count == 0)
            {
                return assetInfos;
            }

            Insights.Metrics.StartTracking("InternalToGeometries");

            var dxGeometrySDK = GeometrySDK;

            //set assetInfos output directory.
            var OutputGeometryPath = Path.Combine(WorkSpaceUserGeometryPath, directoryName, "Geometries");
            // CreateDirectory does nothing if the folder already exists, so repeated conversions
            // with the same directoryName reuse it.
            Directory.CreateDirectory(OutputGeometryPath);
            // These settings are written onto the context of the object returned by GeometrySDK
            // before it is used, so they apply to the conversion below and stay set on that
            // context afterwards.
            dxGeometrySDK.Context.OutputDirectory = OutputGeometryPath;

            //test log file assignation.
            dxGeometrySDK.Context.LogFile = Path.Combine(GeometryLogPath, $"{directoryName}.txt");
            // One log file per directoryName is kept under GeometryLogPath.
            dxGeometrySDK.Context.LogTarget = LogTarget.File;
            dxGeometrySDK.Context.RunInParallel = true;
            // Whether STEP assemblies are flattened comes from GeometryConfiguration.
            dxGeometrySDK.Context.STEPFlattenAssembly = GeometryConfiguration.IsFlatSTEPAssembly;
            dxGeometrySDK.Context.DisableATFMultithread = true;
            dxGeometrySDK.Context.LogLevel = LogLevel.None;
            // The overload's result is returned as is, and the metric span ends when that call
            // returns.
            var infos = InternalToGeometries(dxGeometrySDK, assetInfos, cancellationToken);
            Insights.Metrics.StopTracking("InternalToGeometries");
            return infos;
        }
    }
}
