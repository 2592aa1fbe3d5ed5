using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.ProgressManager.Interfaces;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// Central client interface to help connect to a Data Exchange model to perform read or write operations.
    /// </summary>
    public interface IClient
    {
        /// <summary>
        /// Raised when viewable generation has completed.
        /// </summary>
        event System.EventHandler ViewableGenerationCompleted;

        /// <summary>
        /// Raised when viewable generation has started.
        /// </summary>
        event System.EventHandler ViewableGenerationStarted;

        /// <summary>
        /// Creates an exchange with the provided details
        /// </summary>
        /// <param name="exchangeCreateRequest"> Details of an exchange to create</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns><see cref="Task{ExchangeDetails}"/></returns>
        Task<IResponse<ExchangeDetails>> CreateExchangeAsync(ExchangeCreateRequestBase exchangeCreateRequest, CancellationToken cancellationToken = default);

        /// <summary>
        /// Get details of an exchange 
        /// </summary>
        /// <param name="exchangeIdentifier"><see cref="IDataExchangeIdentifier"/>exchangeIdentifier</param>
        /// <returns><see cref="ExchangeDetails"/></returns>
        Task<IResponse<ExchangeDetails>> GetExchangeDetailsAsync(IDataExchangeIdentifier exchangeIdentifier);

        /// <summary>
        /// Get latest exchange data version as string
        /// </summary>
        /// <param name="exchangeIdentifier"><see cref="IDataExchangeIdentifier"/>exchangeIdentifier</param>
        /// <returns><see cref="Task{String}"/></returns>
        Task<IResponse<string>> GetLatestExchangeVersionAsync(IDataExchangeIdentifier exchangeIdentifier);

        /// <summary>
        /// Get details of an exchange 
        /// </summary>
        /// <param name="exchangeUrn">Unique identifier of exchange</param>
        /// <returns><see cref="Task{ExchangeDetails}"/></returns>
        [System.Obsolete("GetExchangeDetailsAsync is deprecated, Use GetExchangeDetailsAsync(string collectionId, string exchangeUrn) instead.")]
        Task<ExchangeDetails> GetExchangeDetailsAsync(string exchangeUrn);

        /// <summary>
        /// Gets the analyzed <see cref="ElementDataModel"/> which contains the contents of the latest item version from the Desktop.
        /// If the exchange contains older element translators, this method will trigger migration of
        /// the exchange to the latest and will return an empty model, until the operation is complete.
        /// </summary>
        /// <param name="exchangeIdentifier">A uniquely identified DataExchange Identifier</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns>A <see cref="IResponse{T}"/> where T is <see cref="ElementDataModel"/></returns>
        /// <remarks>
        /// If GetElementDataModelAsync is invoked while a migration operation is in progress, returned <see cref="ElementDataModel"/> will be null value.
        /// The IResponse might be successful, which indicates that the migration process is in progress.
        /// In such cases, after a delay, SyncExchangeDataAsync can be invoked using previous revision to check if the migration is complete.
        /// </remarks>
        Task<IResponse<ElementDataModel>> GetElementDataModelAsync(DataExchangeIdentifier exchangeIdentifier, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the analyzed <see cref="ElementDataModel"/> which contains the contents of the selected item version based on the revisions.
        /// To retrieve the latest revision use empty string for both fromRevision and toRevision.
        /// </summary>
        /// <param name="exchangeIdentifier">A uniquely identified DataExchange Identifier</param>
        /// <param name="fromRevision">Base revision for computing deltas (e.g. 1)</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns>A <see cref="IResponse{T}"/> where T is <see cref="ElementDataModel"/></returns>
        Task<IResponse<ElementDataModel>> GetElementDataModelAsync(DataExchangeIdentifier exchangeIdentifier, string fromRevision, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the analyzed <see cref="ElementDataModel"/> which contains the contents of the selected item version based on the revisions.
        /// To retrieve the latest revision use empty string for both fromRevision and toRevision.
        /// </summary>
        /// <param name="exchangeIdentifier">A uniquely identified DataExchange Identifier</param>
        /// <param name="fromRevision">Base revision for computing deltas (e.g. 1)</param>
        /// <param name="toRevision">Target revision for computing deltas (empty string if just the latest revision is needed)</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns>A <see cref="IResponse{T}"/> where T is <see cref="ElementDataModel"/></returns>
        Task<IResponse<ElementDataModel>> GetElementDataModelAsync(DataExchangeIdentifier exchangeIdentifier, string fromRevision, string toRevision, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the exchange revisions
        /// </summary>
        /// <param name="exchangeIdentifier">A uniquely identified Data Exchange Identifier</param>
        /// <returns>A list of <see cref="IResponse{IEnumerable{ExchangeRevision}}"/></returns>
        Task<IResponse<IEnumerable<ExchangeRevision>>> GetExchangeRevisionsAsync(IDataExchangeIdentifier exchangeIdentifier);

        /// <summary>
        /// Retrieves the latest data available for the exchange model to analyze latest exchange content
        /// </summary>
        /// <param name="elementDataModel">The <see cref="ElementDataModel"/> of the exchange for which the latest data is to be retrieved</param>
        /// <param name="toRevision">Optional - The latest exchange revision</param>
        /// <param name="fromRevision">Optional - The exchange revision to compute delta from</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns><see cref="IResponse{string}"/>containing the version of the latest refreshed data</returns>
        /// <remarks>
        /// If the argument toRevision and fromRevision is null or empty, the latest available revisions will be used.
        /// However, if a migration operation is in progress, toRevision and fromRevision cannot be empty or null, as specific revisions are required for the operation.
        /// </remarks>
        Task<IResponse<string>> RetrieveLatestExchangeDataAsync(ElementDataModel elementDataModel, string toRevision = null, string fromRevision = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Syncs the edits made on the analysed Exchange model back to Exchange
        /// </summary>
        /// <param name="exchangeIdentifier">A uniquely identified DataExchange Identifier</param>
        /// <param name="elementDataModel">The <see cref="ElementDataModel"/> of the exchange for which the contents are to be synced</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns><see cref="IResponse{bool}"/> value of true if success or false if exchange contains older translator</returns>
        Task<IResponse<bool>> SyncExchangeDataAsync(DataExchangeIdentifier exchangeIdentifier, ElementDataModel elementDataModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Generates Viewable data using views data in the exchange file. Downloads the sqlite file and respective svf2 resources.
        /// </summary>
        /// <param name="exchangeID">Unique identifier of exchange</param>
        /// <param name="collectionId">Unique identifier of the collection</param>
        /// <param name="viewableWorldCoordinates">viewable world coordinates or world center from which viewable needs to be transformed</param>
        [System.Obsolete("GenerateViewableAsyncInternal(string exchangeID, string collectionId, ViewableWorldCoordinates viewableWorldCoordinates = null) is deprecated, Please use GenerateViewableAsyncInternal(string exchangeID, string collectionId)")]
        Task GenerateViewableAsync(string exchangeID, string collectionId, ViewableWorldCoordinates viewableWorldCoordinates = null);

        /// <summary>
        /// Generates Viewable data using a conditional flow.
        /// </summary>
        /// <param name="exchangeID">Unique identifier of exchange</param>
        /// <param name="collectionId">Unique identifier of the collection</param>
        /// <returns><see cref="Task{Boolean}"/> value of true if the generation process can be started</returns>
        [System.Obsolete("GenerateViewableAsyncInternal(string exchangeID, string collectionId) will be deprecated, since we will start conditional viewable generation on cloud for some clients")]
        Task<IResponse<bool>> GenerateViewableAsync(string exchangeID, string collectionId);

        /// <summary>
        /// API to set the Geometry configuration
        /// </summary>
        /// <param name="geometryConfiguration">Geometry Configuration to be set.</param>
        /// <remarks>
        /// The configuration only applies to geometry translated from this point forward.
        /// It does not affect previously translated geometry.
        /// To ensure a specific configuration is used, set it before calling GetElementGeometries.
        /// </remarks>
        [System.Obsolete("Please use Autodesk.DataExchange.SDKOptions.GeometryConfiguration to set default geometry configuration", true)]
        void SetGeometryConfiguration(GeometryConfiguration geometryConfiguration);

        /// <summary>
        /// Downloads the exchange content as a STEP File
        /// </summary>
        /// <remarks>
        /// Obsolete Definition: Downloads the exchange content as a STEP File.
        /// <br/>
        // Obsolete: Please use DownloadCompleteExchangeAsSTEPInternal(DataExchangeIdentifier dataExchangeIdentifier, string stepFilePath = null) instead.
        /// </remarks>
        /// <param name="exchangeID">ID of the exchange.</param>
        /// <param name="stepFilePath">Path where exchange is to be downloaded.</param>///
        /// <returns>Path of the downloaded file.</returns>
        [System.Obsolete("Please use DownloadCompleteExchangeAsSTEPInternal(DataExchangeIdentifier dataExchangeIdentifier, string stepFilePath = null) instead", true)]
        string DownloadCompleteExchangeAsSTEP(string exchangeID, string stepFilePath = null);

        /// <summary>
        /// Downloads the exchange content as a STEP File
        /// </summary>
        /// <param name="dataExchangeIdentifier"><see cref="DataExchangeIdentifier"/> dataExchange Identifier</param>
        /// <param name="stepFilePath">Path where exchange is to be downloaded</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns><see cref="IResponse{string}"/> Path of the downloaded file</returns>
        IResponse<string> DownloadCompleteExchangeAsSTEP(DataExchangeIdentifier dataExchangeIdentifier, string stepFilePath = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes the exchange with the given id.
        /// </summary>
        /// <param name="projectId">ID of project.</param>
        /// <param name="exchangeFileUrn">URN of the exchange file.</param>
        /// <returns> <see cref="IResponse"/> </returns>
        Task<IResponse<bool>> DeleteExchangeAsync(string projectId, string exchangeFileUrn);

        /// <summary>
        /// Downloads the exchange content as OBJ files for each element and returns the path of the directory.
        /// </summary>
        /// <param name="exchangeID">ID of the exchange.</param>
        /// <param name="collectionId">ID of the collection of exchange</param>
        /// <param name="objFolderPath">Path where exchange is to be downloaded.</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> instance that can be used to cancel the asynchronous operation</param>
        /// <returns><see cref="IResponse"/> Path for the directory of all OBJ files.</returns>
        IResponse<string> DownloadCompleteExchangeAsOBJ(string exchangeID, string collectionId, string objFolderPath = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Get the collection id for the given project
        /// </summary>
        /// <param name="hubId">The ID of the ACC/BIM360 hub.</param>
        /// <param name="projectId">The ID of the ACC/BIM360 project.</param>
        /// <returns></returns>
        [System.Obsolete("GetCollectionAsync is deprecated, Use GetCollectionIdAsyncInternal(string projectUrn, string hubId = null) instead.")]
        Task<string> GetCollectionAsync(string hubId, string projectId);

        /// <summary>
        /// Gets the collection id for the project with provided urn.
        /// </summary>
        /// <param name="projectUrn">Unique identifier of the ACC/BIM360 projects</param>
        /// <param name="hubId">The ID of the ACC/BIM360 hub</param>
        /// <returns>A <see cref="IResponse{T}"/> where T is collection id as <see cref="string"/></returns>
        Task<IResponse<string>> GetCollectionIdAsync(string projectUrn, string hubId = null);

        /// <summary>
        /// Creates a collection for the specified project.
        /// </summary>
        /// <param name="hubId">The ID of the ACC/BIM360 hub.</param>
        /// <param name="projectUrn">Urn for the project.</param>
        /// <param name="host">ACC/BIM360 host url or provider (e.g. ACC, ACC_STG, BIM360, BIM360_STG, etc)</param>
        /// <returns><see cref="IResponse{T}"/> where T is collection id as <see cref="string"/></returns>
        /// <exception cref="NotSupportedException">Thrown if the collection is not supported for unknown projects.</exception>
        Task<IResponse<string>> CreateCollectionAsync(string hubId, string projectUrn, string host);

        /// <summary>
        /// Get details of an exchange 
        /// </summary>
        /// <param name="collectionId">Unique identifier of the collection</param>
        /// <param name="exchangeUrn">Unique identifier of the exchange</param>
        /// <returns><see cref="IResponse{ExchangeDetails}"/></returns>
        Task<IResponse<ExchangeDetails>> GetExchangeDetailsAsync(string collectionId, string exchangeUrn);

        /// <summary>
        /// Gets the hub id for the project with provided urn.
        /// </summary>
        /// <param name="projectUrn">Unique identifier of the BIM360 projects</param>
        /// <returns>A <see cref="IResponse{T}"/> where T is hub id as <see cref="string"/></returns>
        Task<IResponse<string>> GetHubIdAsync(string projectUrn);

        /// The progress steps manager instance that provides progress update based on the operation in progress.
        IProgressStepsManager ProgressStepsManager { get; }
    }
}
