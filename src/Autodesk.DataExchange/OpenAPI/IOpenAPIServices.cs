namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>
    /// Internal, so only code in this assembly or its friend assemblies can see or implement it.
    /// </summary>
    internal interface IOpenAPIServices
    {
        /// <summary>
        /// Both properties have setters, so any holder of this interface can change them, and the
        /// change applies to every caller sharing the same instance.
        /// </summary>
        string BaseUrl { get; set; }
        bool ReadResponseAsString { get; set; }

        /// <summary>
        /// Each call comes in a pair, one with a cancellation token and one without. An
        /// implementation has to supply both.
        /// </summary>
        System.Threading.Tasks.Task<BinaryUploadResponse> CreateBinaryAssetsAsync(string collectionId, string exchangeId, string fulfillmentId, BinaryUploadRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<BinaryUploadResponse> CreateBinaryAssetsAsync(string collectionId, string exchangeId, string fulfillmentId, BinaryUploadRequest body, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<SpaceResponse> CreateExchangeAsync(string collectionId, CreateExchangeRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<SpaceResponse> CreateExchangeAsync(string collectionId, CreateExchangeRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Unlike CreateExchangeAsync, this takes no collection id.
        /// </summary>
        System.Threading.Tasks.Task<SpaceResponse> CreateExchangeOldAsync(CreateExchangeRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<SpaceResponse> CreateExchangeOldAsync(CreateExchangeRequest body, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Returns a plain Task, so callers get completion or an exception but no response object.
        /// PublishSyncDataAsync is the same.
        /// </summary>
        System.Threading.Tasks.Task DiscardFulfillmentAsync(string collectionId, string exchangeId, string fulfillmentId);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task DiscardFulfillmentAsync(string collectionId, string exchangeId, string fulfillmentId, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<BinaryUploadFinishResponse> FinishBinaryAssetUploadsAsync(string collectionId, string exchangeId, string fulfillmentId, BinaryUploadFinishRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<BinaryUploadFinishResponse> FinishBinaryAssetUploadsAsync(string collectionId, string exchangeId, string fulfillmentId, BinaryUploadFinishRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Fulfillment members take collectionId, exchangeId and fulfillmentId in that order. All
        /// three are strings, so the compiler cannot catch a swap.
        /// </summary>
        System.Threading.Tasks.Task<FulfillmentResponse> FinishFulfillmentAsync(string collectionId, string exchangeId, string fulfillmentId);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<FulfillmentResponse> FinishFulfillmentAsync(string collectionId, string exchangeId, string fulfillmentId, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// The include values are passed separately from the request body.
        /// </summary>
        System.Threading.Tasks.Task<GetAssetsClosureResponse> GetAssetClosureAsync(string collectionId, string exchangeId, System.Collections.Generic.IEnumerable<string> include, GetAssetsClosureRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<GetAssetsClosureResponse> GetAssetClosureAsync(string collectionId, string exchangeId, System.Collections.Generic.IEnumerable<string> include, GetAssetsClosureRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Paged lookups take a cursor and a nullable limit. Passing null for limit supplies no
        /// value instead of a number.
        /// </summary>
        System.Threading.Tasks.Task<PaginatedAssetResponse> GetAssetsAsync(string collectionId, string exchangeId, string filters, System.Collections.Generic.IEnumerable<string> include, string cursor, int? limit, string sort);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedAssetResponse> GetAssetsAsync(string collectionId, string exchangeId, string filters, System.Collections.Generic.IEnumerable<string> include, string cursor, int? limit, string sort, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<PaginatedSyncUrlResponse> GetAssetSyncUrlsAsync(string collectionId, string exchangeId, string filters, string cursor, int? limit);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedSyncUrlResponse> GetAssetSyncUrlsAsync(string collectionId, string exchangeId, string filters, string cursor, int? limit, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Takes no fulfillment id, unlike CreateBinaryAssetsAsync and
        /// FinishBinaryAssetUploadsAsync.
        /// </summary>
        System.Threading.Tasks.Task<BinaryDownloadBatchResponse> GetBinaryAssetDownloadInfoAsync(string collectionId, string exchangeId, BinaryDownloadBatchRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<BinaryDownloadBatchResponse> GetBinaryAssetDownloadInfoAsync(string collectionId, string exchangeId, BinaryDownloadBatchRequest body, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<SpaceResponse> GetExchangeByIdAsync(string collectionId, string exchangeId);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<SpaceResponse> GetExchangeByIdAsync(string collectionId, string exchangeId, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the exchange id, with no collection id.
        /// </summary>
        System.Threading.Tasks.Task<SpaceResponse> GetExchangeByIdOldAsync(string exchangeId);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<SpaceResponse> GetExchangeByIdOldAsync(string exchangeId, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Has no cancellation-token overload, and the parameter is spelled collectionID rather
        /// than collectionId.
        /// </summary>
        System.Threading.Tasks.Task<ParametersCollectionResponse> FindOrCreateParametersCollectionAsync(string collectionID);

        System.Threading.Tasks.Task<PaginatedParameterResponse> GetExchangeParametersAsync(string filters, string cursor, int? limit);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedParameterResponse> GetExchangeParametersAsync(string filters, string cursor, int? limit, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// The arguments here run limit, cursor, sort, filters. Other paged members use different
        /// orders, and all but limit are strings. Swapped arguments therefore still compile and end
        /// up sent as the wrong parameter.
        /// </summary>
        System.Threading.Tasks.Task<PaginatedSpaceResponse> GetExchangesAsync(string collectionId, int? limit, string cursor, string sort, string filters);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedSpaceResponse> GetExchangesAsync(string collectionId, int? limit, string cursor, string sort, string filters, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<SnapshotResponse> GetExchangeSnapshotAsync(string collectionId, string exchangeId);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<SnapshotResponse> GetExchangeSnapshotAsync(string collectionId, string exchangeId, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// The order here is cursor, filters, limit. That is not the order GetAssetsAsync or
        /// GetExchangesAsync use, so check positions when copying a call between them.
        /// </summary>
        System.Threading.Tasks.Task<PaginatedRevisionResponse> GetExchangeSnapshotRevisionsAsync(string collectionId, string exchangeId, string cursor, string filters, int? limit);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedRevisionResponse> GetExchangeSnapshotRevisionsAsync(string collectionId, string exchangeId, string cursor, string filters, int? limit, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Same order as GetExchangesAsync, without the collection id.
        /// </summary>
        System.Threading.Tasks.Task<PaginatedSpaceResponse> GetExchangesOldAsync(int? limit, string cursor, string sort, string filters);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedSpaceResponse> GetExchangesOldAsync(int? limit, string cursor, string sort, string filters, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<FulfillmentResponse> GetFulfillmentAsync(string collectionId, string exchangeId, string fulfillmentId);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<FulfillmentResponse> GetFulfillmentAsync(string collectionId, string exchangeId, string fulfillmentId, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<PaginatedRelationshipResponse> GetRelationshipsAsync(string collectionId, string exchangeId, string filters, string cursor, int? limit, string sort);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedRelationshipResponse> GetRelationshipsAsync(string collectionId, string exchangeId, string filters, string cursor, int? limit, string sort, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<PaginatedSyncUrlResponse> GetRelationshipSyncUrlsAsync(string collectionId, string exchangeId, string filters, string cursor, int? limit);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<PaginatedSyncUrlResponse> GetRelationshipSyncUrlsAsync(string collectionId, string exchangeId, string filters, string cursor, int? limit, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Takes a cursor and no request body, unlike GetAssetClosureAsync, which takes the body.
        /// </summary>
        System.Threading.Tasks.Task<GetAssetsClosureResponse> GetSubsequentAssetClosureAsync(string collectionId, string exchangeId, System.Collections.Generic.IEnumerable<string> include, string cursor);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<GetAssetsClosureResponse> GetSubsequentAssetClosureAsync(string collectionId, string exchangeId, System.Collections.Generic.IEnumerable<string> include, string cursor, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task PublishSyncDataAsync(string collectionId, string exchangeId, string fulfillmentId, FulfillmentSyncRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task PublishSyncDataAsync(string collectionId, string exchangeId, string fulfillmentId, FulfillmentSyncRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Takes no fulfillment id. The id for the later fulfillment calls has to come from the
        /// returned FulfillmentResponse or some other source.
        /// </summary>
        System.Threading.Tasks.Task<FulfillmentResponse> StartFulfillmentAsync(string collectionId, string exchangeId, FulfillmentRequest body);

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        System.Threading.Tasks.Task<FulfillmentResponse> StartFulfillmentAsync(string collectionId, string exchangeId, FulfillmentRequest body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// A call with a literal null as the second argument binds here, with url null, because
        /// null cannot convert to the CancellationToken struct. A call passing a CancellationToken
        /// binds to the two-argument overload below. With default as the second argument, the
        /// two-argument overload wins because it needs no optional parameter filled in.
        /// </summary>
        System.Threading.Tasks.Task<string> ExecuteAsync(System.Net.Http.HttpRequestMessage request, string url,System.Threading.CancellationToken token = default);
        /// <summary>
        /// Takes no cancellation token, so a caller cannot cancel a byte-returning request through
        /// this member.
        /// </summary>
        System.Threading.Tasks.Task<byte[]> ExecuteAsyncReturnsBytes(System.Net.Http.HttpRequestMessage request, string url);
        System.Threading.Tasks.Task<string> ExecuteAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Neither collection member has a cancellation-token overload.
        /// </summary>
        System.Threading.Tasks.Task<CollectionResponse> GetCollectionAsync(string filters);

        System.Threading.Tasks.Task<CollectionResponse> CreateCollectionAsync(CreateCollectionRequest body);
    }
}
