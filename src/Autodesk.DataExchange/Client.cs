/*
 * Sets up a data exchange client and gives access to exchange collections. The constructor
 * preloads assemblies, then applies and validates the SDKOptions. It then runs Initialize, which
 * hooks assembly resolution, sets up folders and logging, picks the API base URL and HTTP client,
 * creates the schema, geometry and design translator helpers, sets up the session manager and the
 * events and feature-flag controllers, and finally builds the dependency-injection container.
 * Public collection methods wrap private internal versions in Response.Try. The internal versions
 * find a region from the hub, call the region-specific API client from GetAPI, and convert
 * OpenAPI.ApiException through CustomAPIException.
 */
using Autodesk.DataExchange.ClientServices;
using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.Converters.AssetConverters;
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.Converters.DynamicConverter;
using Autodesk.DataExchange.Converters.RelationshipConverters;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Events;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.Enums;
using Autodesk.DataExchange.Extensions.Loader;
using Autodesk.DataExchange.FeatureFlags;
using Autodesk.DataExchange.Geometry;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.ProgressManager;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.Schemas;
using Autodesk.DataExchange.Services;
using Autodesk.DataExchange.SourceProvider;
using Autodesk.DataExchange.Resources;
using Autodesk.DataExchange.Schemas.Interface;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using static Autodesk.DataExchange.Converters.Utils.SchemaUtil;
using static Autodesk.DataExchange.Services.ExchangeContext;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// Class to represent BIMDesign client
    /// </summary>
    public partial class Client : Interface.IClient, Interface.IApiContext
    {
        /// <summary>
        /// This propert retrieves payload attributes required for exchange to maintain cache.
        /// </summary>
        public Func<Dictionary<string, string>> PlatformAttributes { get; set; }
        /// <summary>
        /// Stays null until PrepareServiceProvider builds it at the end of Initialize, so
        /// GetService and the IServiceProvider registration depend on construction having finished.
        /// </summary>
        internal IServiceProvider ServiceProvider;
        /// <summary>
        /// A static copy shared by every Client instance; each client that finishes
        /// PrepareServiceProvider overwrites it with its own provider, so it points at the most
        /// recently built one.
        /// </summary>
        internal static IServiceProvider ServiceProviderTemp;

        /// <summary>
        /// Registrations must be added before BuildServiceProvider runs in PrepareServiceProvider;
        /// anything added to this collection afterwards does not reach the provider that was
        /// already built.
        /// </summary>
        internal IServiceCollection InstanceCollection = new ServiceCollection();

        /// <summary>
        /// Matched with a case-sensitive List.Contains against the requested simple name plus
        /// ".dll" in CurrentDomain_AssemblyResolve, so entries must keep exact file-name casing.
        /// </summary>
        private List<string> geometrySDKDependencies = new()
        {
            "Autodesk.GeometryUtilities.dll",
            "Autodesk.GeometryPrimitives.dll",
            "System.ComponentModel.Annotations.dll",
            "Autodesk.DesignTranslator.NET.dll",
            "System.Numerics.Vectors.dll",
            "Polly.dll"
        };
        internal string ApplicationBasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Connector");
        internal string GeometryLogPath;
        internal string DesignTranslatorLogPath;
        internal string WorkSpacePath;
        internal string WorkSpaceUserPath;
        internal string WorkSpaceUserExchangeDataPath;
        internal string WorkSpaceUserGeometryPath;
        internal string WorkSpaceUserViewablesPath;
        internal string HttpLogPath;
        /// <summary>
        /// For Total Items to be process for Progress Bar
        /// </summary>
        internal int totalRelationships = 0;
        /// <summary>
        /// Turned on only by EnableHttpDebugLogging, which sets it and then builds a new HTTP
        /// client.
        /// </summary>
        private bool isEnableHttpDebugLogging = false;
        /// <summary>
        /// Starts with 20 free slots and allows at most 35; releasing past 35 makes SemaphoreSlim
        /// throw SemaphoreFullException.
        /// </summary>
        SemaphoreSlim throttler = new SemaphoreSlim(20, 35);
        /// <summary>
        /// Used as the API base URL unless SDKOptions.ExchangeAPIBaseURL is non-empty.
        /// </summary>
        private readonly string defaultExchangeBaseURL = Constants.ExchangeAPIBaseURL;
        private string regionString = "region";
        private readonly ConcurrentDictionary<string, string> regionCache = new ConcurrentDictionary<string, string>();
        internal static Task taskSaveToCache;
        /// <summary>
        /// Replaced whenever EnableHttpDebugLogging runs; API clients that GetAPI already built
        /// keep the HttpClient they were given.
        /// </summary>
        private HttpClient httpClient;
        private IAssemblyLoader assemblyLoader;
        /// <summary>
        /// Milliseconds that LoadAssemblies spent; stays 0 when loading throws before the stopwatch
        /// is read.
        /// </summary>
        private long assemblyLoadingTime;
        /// <summary>
        /// Initializing client
        /// </summary>
        /// <param name="sdkOptions">SDKOptions Object</param>
        public Client(SDKOptions sdkOptions)
        {
            // Runs before the options are applied and before Initialize calls Logging.SetLogger,
            // so failures here are only logged through a null-conditional logger and never stop
            // construction.
            LoadAssemblies();

            this.SDKOptions = sdkOptions;

            // Default-setup options fill in their own values before Validate, so validation sees
            // the finished values.
            if (this.SDKOptions is SDKOptionsDefaultSetup sdkOptionsDefaultSetup)
            {
                sdkOptionsDefaultSetup.InitializeSDKOptions();
            }

            // Must come before Initialize, which reads the paths, URL, storage and auth provider
            // from these options.
            this.SDKOptions.Validate();

            Initialize();
            // Created only after Initialize succeeds; if Initialize throws, construction fails and
            // no Client is returned.
            ProgressStepsManager = new ProgressStepsManager();
        }

        /// <summary>
        /// The default exchange URL base path used when SDKOptions is not passed DataExchangeURL
        /// </summary>
        private string ExchangeAPIBaseURL { get; set; }

        /// <summary>
        /// OpenAPI services
        /// </summary>
        internal IOpenAPIServices OpenAPIServices { get; set; }

        /// <summary>
        /// Schema SDK
        /// </summary>
        internal ISchemaSDK SchemaSDK { get; set; }

        /// <summary>
        /// Geometry configuration for SDK
        /// </summary>
        internal GeometryConfiguration GeometryConfiguration { get; private set; }

        /// <summary>
        /// SDK Options for Connector
        /// </summary>
        public SDKOptions SDKOptions { get; }

        /// <summary>
        /// Events Controller for SDK
        /// </summary>
        public IEventsController EventsController { get; set; }

        /// <summary>
        /// FeatureFlag Controller for SDK
        /// </summary>
        public IFeatureFlagController FeatureFlagController { get; set; }

        /// <summary>
        /// Progress steps manager for SDK
        /// </summary>
        public IProgressStepsManager ProgressStepsManager { get; }

        /// <summary>
        /// Geometry SDK
        /// </summary>
        internal Interface.IGeometrySDK GeometrySDK;

        /// <summary>
        /// Design Translator
        /// </summary>
        internal Interface.DesignTranslator.IDesignTranslator DesignTranslator;

        /// <summary>
        /// FDXSDK Storage
        /// </summary>
        internal IStorage Persistence;

        /// <summary>
        /// Viewable completion event handler for connector interface
        /// </summary>
        public event EventHandler ViewableGenerationCompleted;

        /// <summary>
        /// Viewable Generation start event handler for connector interface
        /// </summary>
        public event EventHandler ViewableGenerationStarted;

        private ViewableWorldCoordinates ViewableWorldCoordinates { get; set; }

        private OpenAPI.FulfillmentResponse fulfillmentStatus = null;

        /// <summary>
        /// Registers converters, helpers and SDK services in InstanceCollection, lets the caller's
        /// ConfigureServices hook add or replace entries, then builds ServiceProvider and copies it
        /// into the static ServiceProviderTemp.
        /// </summary>
        private void PrepareServiceProvider()
        {
            try
            {
                // The factory reads the ServiceProvider field when the service is resolved, not
                // when it is registered, so it returns the provider assigned a few steps later at
                // BuildServiceProvider.
                InstanceCollection.AddScoped<IServiceProvider>(prov =>
                {
                    return ServiceProvider;
                });
                // These services are scoped, but GetService resolves them from the root provider.
                // With the default Microsoft DI settings, that gives one shared instance per
                // provider for each type.
                InstanceCollection.AddScoped<BaseAssetConverter>();
                InstanceCollection.AddScoped<BinaryAssetConverter>();
                InstanceCollection.AddScoped<DesignAssetConverter>();
                InstanceCollection.AddScoped<GeometryAssetConverter>();
                InstanceCollection.AddScoped<GroupAssetConverter>();
                InstanceCollection.AddScoped<InstanceAssetConverter>();
                InstanceCollection.AddScoped<RenderStyleAssetConverter>();
                InstanceCollection.AddScoped<BinaryReferenceConverter>();
                InstanceCollection.AddScoped<ColorRGBAConverter>();
                InstanceCollection.AddScoped<ComponentConverter>();
                InstanceCollection.AddScoped<GeometryConverter>();
                InstanceCollection.AddScoped<ModelInsertionPointsConverter>();
                InstanceCollection.AddScoped<ParameterConverter>();
                InstanceCollection.AddScoped<ParameterSetConverter>();
                InstanceCollection.AddScoped<ReferenceNameOnlyParameterConverter>();
                InstanceCollection.AddScoped<ReferenceParameterConverter>();
                InstanceCollection.AddScoped<RenderStylePropertyConverter>();
                InstanceCollection.AddScoped<TransformationConverter>();
                InstanceCollection.AddScoped<UnitConverter>();
                InstanceCollection.AddScoped<ContainmentRelationshipConverter>();
                InstanceCollection.AddScoped<ReferenceRelationshipConverter>();
                InstanceCollection.AddScoped<AssetConverter>();
                InstanceCollection.AddScoped<DataTypeConverter>();
                InstanceCollection.AddScoped<RelationshipConverter>();
                InstanceCollection.AddScoped<SchemaConverter>();
                InstanceCollection.AddScoped<DynamicDataTypeConverter>();
                InstanceCollection.AddScoped<DynamicConverter>();
                InstanceCollection.AddScoped<ArrayObjectPropertyConverter>();
                InstanceCollection.AddScoped<ClassObjectPropertyConverter>();
                InstanceCollection.AddScoped<DictionaryObjectPropertyConverter>();
                InstanceCollection.AddScoped<PrimitivePropertyConverter>();
                InstanceCollection.AddScoped<CoordinateSystemVectorConverter>();
                // Reads the SchemaSDK property when resolved; Initialize assigns it before calling
                // this method, so resolution gets the Schemas.SDK instance.
                InstanceCollection.AddScoped<ISchemaSDK>(schemaSDK => SchemaSDK);
                InstanceCollection.AddScoped<CustomParameterSchemaGenerator>();
                InstanceCollection.AddScoped<Converters.Utils.SchemaUtil>();
                InstanceCollection.AddScoped<FulfillmentSyncRequestHandler>();
                // ComponentSchemaManager is registered only when ComponentSchemas are supplied;
                // without them, GetService for it returns null.
                if (this.SDKOptions.ComponentSchemas != null)
                {
                    // A singleton, so every resolution shares one manager built from the option's
                    // schema collection.
                    InstanceCollection.AddSingleton(customSchemaMap => new Converters.Utils.ComponentSchemaManager(
                        this.SDKOptions.ComponentSchemas));
                }
                // Add SDK to the service context for dependency injection
                InstanceCollection.AddScoped<Interface.IApiContext>(provider => this);

                // Registered after the converters; ExchangeContext and the geometry cache helper
                // can receive any of the services above through constructor injection.
                InstanceCollection.AddScoped<DownloadGeometryHelper>();
                InstanceCollection.AddScoped<ExchangeContext>();
                InstanceCollection.AddScoped<Interface.IGeometryCacheHelper, GeometryCacheHelperService>();


                // Allow Callers to Add Services to the collection
                this.SDKOptions.ConfigureServices?.Invoke(InstanceCollection);
                // The caller's registrations go in just before building. For a single-service
                // resolve, Microsoft DI uses the last registration, so a caller can replace any
                // default entry above.
                ServiceProvider = InstanceCollection.BuildServiceProvider();
                ServiceProviderTemp = ServiceProvider;

            }
            catch (Exception ex)
            {

                // The error is logged and rethrown, so a failed container build makes Initialize
                // and the constructor throw.
                Logging.logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns default(T), usually null, when T is not registered.
        /// </summary>
        internal T GetService<T>()
        {
            return ServiceProvider.GetService<T>();
        }

        /// <summary>
        /// Uses a loader from AssemblyLoaderFactory to preload assemblies and times the work with a
        /// Stopwatch.
        /// </summary>
        private void LoadAssemblies()
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                assemblyLoader = AssemblyLoaderFactory.CreateAssemblyLoader();
                assemblyLoader.LoadAssemblies();
                sw.Stop();
                assemblyLoadingTime = sw.ElapsedMilliseconds;
            }
            catch (Exception ex)
            {
                // Errors are swallowed after logging, so a failed preload still lets the client be
                // constructed.
                Logging.logger?.Error("PreLoading Assemblies failed: " + ex.Message, ex.ToString());
            }
        }

        /// <summary>
        /// The order matters: the logger must be set before later steps log, the base URL must
        /// exist before the HTTP client, and SchemaSDK and the controllers must exist before
        /// PrepareServiceProvider registers them.
        /// </summary>
        private void Initialize()
        {
            try
            {
                // Subscribes on the process-wide AppDomain; each constructed Client adds one more
                // handler.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                GeometryConfiguration = this.SDKOptions.GeometryConfiguration;

                // Folders are created under ConnectorRootPath from the options.
                CreateDefaultFolders(this.SDKOptions.ConnectorRootPath);

                // Earlier code logs through Logging.logger with null checks because the logger may
                // not be set until this call.
                Logging.SetLogger(this.SDKOptions.Logger);

                // For example, an empty or null ExchangeAPIBaseURL in the options keeps the
                // default constant, while any non-empty value replaces it.
                ExchangeAPIBaseURL = defaultExchangeBaseURL;
                if (!String.IsNullOrEmpty(this.SDKOptions.ExchangeAPIBaseURL))
                {
                    ExchangeAPIBaseURL = this.SDKOptions.ExchangeAPIBaseURL;
                }

                // Only checks the format: the Uri constructor throws UriFormatException for a
                // relative or malformed URL, which the general catch logs and rethrows before any
                // HTTP client is built.
                Uri checkExchangeBaseUriValid = new Uri(ExchangeAPIBaseURL);

                // Built and given its base address here, so every OpenAPI client GetAPI creates
                // uses this URL.
                httpClient = GetResiliencyHttpClient();
                httpClient.BaseAddress = new System.Uri(ExchangeAPIBaseURL);

                SchemaSDK = new Schemas.SDK(this.SDKOptions.AuthProvider, this.SDKOptions.Storage, this.SDKOptions.Logger, null);

                //Sets GeometryUtilities environment
                if (String.Compare(Constants.Env, "stg", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    // Set for the whole process before GeometryUtilities is constructed below.
                    // Matching ignores case, so "STG" gives "stg", "Dev" gives "dev", and any
                    // other value gives "prod".
                    Environment.SetEnvironmentVariable("GeometryUtilitiesEnvironment", "stg");
                }
                else if (String.Compare(Constants.Env, "dev", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    Environment.SetEnvironmentVariable("GeometryUtilitiesEnvironment", "dev");
                }
                else
                {
                    Environment.SetEnvironmentVariable("GeometryUtilitiesEnvironment", "prod");
                }

                // Created only after the environment variable above is set.
                GeometrySDK = new Geometry.GeometryUtilities();
                SetProxyForGeometryConfig();
                this.DesignTranslator = new Autodesk.DataExchange.DesignTranslator.DesignTranslator();
                // Persistence is the same Storage object that was passed to Schemas.SDK above.
                Persistence = this.SDKOptions.Storage;
                
                // Describes the connector and host application for the session manager singleton.
                var connectorInfo = new Insights.SessionManager.ConnectorInfo
                {
                    Name = this.SDKOptions.ConnectorName,
                    Version = this.SDKOptions.ConnectorVersion,
                    HostAppName = this.SDKOptions.HostApplicationName,
                    HostAppVersion = this.SDKOptions.HostApplicationVersion,
                    HostAppId = this.SDKOptions.HostApplicationName
                };

                // The analytics instance is passed on only when provided, and before the session
                // manager is enabled.
                if (this.SDKOptions.AdpAnalytics != null)
                {
                    Insights.SessionManager.SessionManager.GetInstance().SetAdpInstance(this.SDKOptions.AdpAnalytics);
                }
                // GetInstance returns one shared session manager, so these settings affect every
                // client in the process.
                Insights.SessionManager.SessionManager.GetInstance().SetConnectorInfo(connectorInfo);
                Insights.SessionManager.SessionManager.GetInstance().EnableSessionManager();
                Insights.SessionManager.SessionManager.GetInstance().SetOutputDirectory(this.SDKOptions.ConnectorRootPath);


                // Both controllers are created before PrepareServiceProvider, so they are
                // available once the container exists.
                EventsController = new EventsController(this.SDKOptions.AuthProvider, this.SDKOptions.Logger);
                FeatureFlagController = new FeatureFlagController(GetClientID(), this.SDKOptions.Logger);
                // Runs last because the container registrations capture this client, SchemaSDK and
                // the options.
                PrepareServiceProvider();


            }
            catch (OperationCanceledException ex)
            {
                // Each catch only logs and uses a bare throw, which keeps the original exception
                // and stack for the constructor's caller.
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
        /// The runtime calls this handler only after normal binding fails; returning null lets that
        /// failure continue. Exceptions are logged and also end in null.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // This handler is called only when the common language runtime tries to bind to the assembly and fails.
                string requestedAssemblyName = GetAssemblyName(args) + ".dll";

                // In cases between FDXSDK and FDXToCollab, resolve geometry SDK dependent assemblies
                // since FDXSDK.Body.dll doesn't have the access to Collab assembly alongside with it
                if (geometrySDKDependencies.Contains(requestedAssemblyName))
                {
                    // The executing assembly's file location is turned into a local directory
                    // path.
                    string currentAssemblyPath = new Uri(Assembly.GetExecutingAssembly().Location).LocalPath;
                    currentAssemblyPath = Path.GetDirectoryName(currentAssemblyPath);

                    // Geometry dependencies load only when the DLL exists in the FDXToCollab
                    // subfolder next to the executing assembly; otherwise the method returns null.
                    if (File.Exists(Path.Combine(currentAssemblyPath,"FDXToCollab", requestedAssemblyName)))
                    {
                        Logging.logger?.Information(requestedAssemblyName + " is loading.", "CurrentDomain_AssemblyResolve");
                        return Assembly.LoadFile(Path.Combine(currentAssemblyPath, "FDXToCollab",requestedAssemblyName));
                    }
                }
                else if (AssemblyResolve)
                {
                    // Other assemblies are looked for directly beside the executing assembly,
                    // using its CodeBase.
                    string currentAssemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
                    currentAssemblyPath = Path.GetDirectoryName(currentAssemblyPath);
                    if (File.Exists(Path.Combine(currentAssemblyPath, requestedAssemblyName)))
                    {
                        Logging.logger?.Information(requestedAssemblyName + " is loading for non FDXSDK folder.", "CurrentDomain_AssemblyResolve");
                        return Assembly.LoadFile(Path.Combine(currentAssemblyPath, requestedAssemblyName));
                    }
                }
            }
            catch (Exception ex)
            {
                // A load error is logged rather than thrown, and the method then returns null.
                Logging.logger?.Error(ex);
            }
            return null;
        }
        /// <summary>
        /// Takes the simple name before the first comma. For example, "Polly, Culture=neutral,
        /// PublicKeyToken=null" gives "Polly", which the caller turns into "Polly.dll". A name with
        /// no comma is returned unchanged.
        /// </summary>
        private string GetAssemblyName(ResolveEventArgs args)
        {
            string reqAssemblyName;
            if (args.Name.IndexOf(",") > -1)
            {
                reqAssemblyName = args.Name.Substring(0, args.Name.IndexOf(","));
            }
            else
            {
                reqAssemblyName = args.Name;
            }
            return reqAssemblyName;
        }

        /// <summary>
        /// Set Geometry configuration for SDK
        /// </summary>
        [Obsolete("Please use Autodesk.DataExchange.SDKOptions.GeometryConfiguration to set default geometry configuration", true)]
        public void SetGeometryConfiguration(GeometryConfiguration geometryConfiguration)
        {
            // A null configuration is ignored. The Obsolete attribute with error set to true makes
            // any call to this method a compile error.
            if (geometryConfiguration != null)
            {
                this.GeometryConfiguration = geometryConfiguration;
            }
        }

        /// <summary>
        /// A custom IOpenAPIServices set by an outside caller is returned for every region.
        /// Otherwise, a call with no region lazily creates and caches one default client, and a
        /// call with a region builds a new client each time that sends region headers.
        /// </summary>
        private OpenAPI.IOpenAPIServices GetAPI(string region = null)
        {

            if (OpenAPIServices != null && !(OpenAPIServices is OpenAPI.Client))
            {
                return OpenAPIServices;
            }

            if (string.IsNullOrEmpty(region))
            {
                if (OpenAPIServices == null)
                {
                    // The cached client holds the httpClient current when it is created, so a
                    // later EnableHttpDebugLogging does not change it.
                    OpenAPIServices = new OpenAPI.Client(httpClient, GetHttpRequestMessageHeaders) { BaseUrl = ExchangeAPIBaseURL };
                }
                return OpenAPIServices;
            }
            else
            {
                // Not cached, so every region-specific call builds a client whose header callback
                // captures this region.
                return new OpenAPI.Client(httpClient, () => GetHeadersWithRegion(region)) { BaseUrl = ExchangeAPIBaseURL };
            }
        }

        /// <summary>
        /// Enable HTTP Debug Logging
        /// </summary>
        public void EnableHttpDebugLogging()
        {
            // The flag is set before the client is rebuilt, so the new HTTP client can use it. The
            // base address must be set again on the new instance.
            isEnableHttpDebugLogging = true;
            httpClient = GetResiliencyHttpClient();
            httpClient.BaseAddress = new Uri(ExchangeAPIBaseURL);
        }

        /// <summary>
        /// Create Collection
        /// </summary>
        /// <param name="hubId">Hub ID</param>
        /// <param name="projectUrn">Project Urn</param>
        /// <param name="host"></param>
        /// <returns></returns>
        public async Task<IResponse<string>> CreateCollectionAsync(string hubId, string projectUrn, string host)
        {
            // Passes the work to CreateCollectionAsyncInternal through Response.Try.
            return await Response.Try(async () =>
            {
                return await CreateCollectionAsyncInternal(hubId, projectUrn, host).ConfigureAwait(false);
            });
        }

        private async Task<string> CreateCollectionAsyncInternal(string hubId, string projectId, string host)
        {
            try
            {
                // The hub's region decides which region headers the API client sends when it
                // creates the collection.
                var region = await GetRegionAsync(hubId).ConfigureAwait(false);
                var request = new CreateCollectionRequest { HubId = hubId, ProjectId = projectId, Host = host };
                var createdCollection = await GetAPI(region).CreateCollectionAsync(request).ConfigureAwait(false);
                return createdCollection.Id;
            }
            catch (OpenAPI.ApiException ex)
            {
                Logging.logger?.Error(ex);
                // OpenAPI errors are converted with CustomAPIException. Other errors are logged
                // with their message and rethrown unchanged.
                throw CustomAPIException(ex);
            }
            catch (Exception ex)
            {
                Logging.logger?.Error("CreateCollectionAsyncInternal API" + ex.Message, "CreateCollectionAsyncInternal");
                throw;
            }
        }

        /// <summary>
        /// Get hubId using project urn
        /// </summary>
        /// <param name="projectUrn">Project Urn</param>
        /// <returns>Response<string></returns>
        public async Task<IResponse<string>> GetHubIdAsync(string projectUrn)
        {
            return await Response.Try(async () =>
            {
                return await GetHubIdAsyncInternal(projectUrn).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        private async Task<string> GetHubIdAsyncInternal(string projectUrn)
        {
            try
            {
                // An empty string also causes ArgumentNullException here.
                if (string.IsNullOrEmpty(projectUrn))
                {
                    throw new ArgumentNullException("projectUrn");
                }

                // The hub lookup is handled entirely by the configured hosting provider.
                return await SDKOptions?.HostingProvider.GetHubIdAsync(projectUrn);

            }
            catch (Exception ex)
            {
                Logging.logger?.Error("GetHubIdAsyncInternal API" + ex.Message, "GetHubIdAsyncInternal");
                throw;
            }
        }

        /// <summary>
        /// Get the collection ID for a Project Urn
        /// </summary>
        /// <param name="projectUrn">Project Urn</param>
        /// <param name="hubId">Hub Id</param>
        /// <returns></returns>
        public async Task<IResponse<string>> GetCollectionIdAsync(string projectUrn, string hubId = null)
        {
            return await Response.Try(async () =>
            {
                return await GetCollectionIdAsyncInternal(projectUrn, hubId).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches collection detail for given hubId and projectId.
        /// </summary>
        /// <param name="hubId">Hub ID</param>
        /// <param name="projectId">Project ID</param>
        /// <returns>The ID of the collection if found.</returns>
        public async Task<string> GetCollectionAsync(string hubId, string projectId)
        {
            try
            {
                if (string.IsNullOrEmpty(hubId))
                {
                    // An empty hubId or projectId causes ArgumentNullException before any region
                    // lookup or API call.
                    throw new ArgumentNullException("hubId");
                }
                if (string.IsNullOrEmpty(projectId))
                {
                    throw new ArgumentNullException("projectId");
                }
                var region = await GetRegionAsync(hubId).ConfigureAwait(false);
                // Builds a filter on the project attribute; for example, projectId "b.123" gives
                // "attribute.projectId==b.123".
                string query = "attribute.projectId==" + projectId;
                var collection = await GetAPI(region).GetCollectionAsync(query).ConfigureAwait(false);

                return collection.Id;
            }
            catch (OpenAPI.ApiException ex)
            {
                Logging.logger?.Error(ex);
                throw CustomAPIException(ex);
            }
            catch (Exception ex)
            {
                Logging.logger?.Error("GetCollectionAsync API" + ex.Message, "GetCollectionAsync");
                throw;
            }
        }

        /// <summary>
        /// Uses the default, region-less API client to find or create the parameters collection for
        /// the given exchange collection.
        /// </summary>
        internal async Task<ParametersCollectionResponse> GetParameterCollectionDetailsAsync(string exchangeCollectionID)
        {
            if (string.IsNullOrEmpty(exchangeCollectionID))
            {
                throw new ArgumentNullException(nameof(exchangeCollectionID), "exchangeCollectionID cannot be null or empty.");
            }

            try
            {
                var resp = await GetAPI().FindOrCreateParametersCollectionAsync(exchangeCollectionID).ConfigureAwait(false);
                if (resp != null)
                {
                    // Hyphens are removed from the account id; for example, "ab-12-cd" becomes
                    // "ab12cd". A null response is returned as null.
                    resp.AccountId = resp.AccountId.Replace("-", string.Empty);
                }
                return resp;
            }
            catch (Exception ex)
            {
                // Any failure, including an OpenAPI error, is logged in full and rethrown
                // unchanged.
                Logging.logger.Error("Error while getting parameter collection details:" + ex?.ToString(), "GetParameterCollectionDetailsAsync");
                throw;
            }
        }

        /// <summary>
        /// When hubId is empty, the region comes from the hosting provider's project lookup, and an
        /// empty result throws NotFoundException. Otherwise, the region comes from GetRegionAsync
        /// for the hub.
        /// </summary>
        private async Task<string> GetCollectionIdAsyncInternal(string projectUrn, string hubId = null)
        {
            try
            {
                if (string.IsNullOrEmpty(projectUrn))
                {
                    throw new ArgumentNullException("projectUrn");
                }
                string region;
                if (string.IsNullOrEmpty(hubId))
                {
                    region = await SDKOptions?.HostingProvider.GetRegionUsingRegionAPIAsync(projectUrn);
                    if (string.IsNullOrEmpty(region))
                    {
                        throw new NotFoundException("Region not found for the projectUrn:" + projectUrn);
                    }
                }
                else
                {
                    region = await this.GetRegionAsync(hubId).ConfigureAwait(false);
                }
                // Same project-attribute filter as GetCollectionAsync, built from the project URN.
                var query = $"attribute.projectId=={projectUrn}";
                var collection = await GetAPI(region).GetCollectionAsync(query).ConfigureAwait(false);

                return collection.Id;
            }
            catch (OpenAPI.ApiException ex)
            {
                Logging.logger?.Error(ex);
                throw CustomAPIException(ex);
            }
            catch (Exception ex)
            {
                Logging.logger?.Error("GetCollectionIdAsyncInternal API" + ex.Message, "GetCollectionIdAsyncInternal");
                throw;
            }
        }

        /// <summary>
        /// Looks up the project's collection and creates one only when the lookup fails with
        /// ApiErrorCodes.CollectionNotFound. The project type's enum name is passed as the host.
        /// </summary>
        private async Task<string> GetOrCreateCollection(string hubId, string projectID, ProjectType projectType)
        {
            string collectionID = null;
            try
            {
                collectionID = await GetCollectionIdAsyncInternal(projectID, hubId).ConfigureAwait(false);
            }
            catch (Exceptions.ApiException ex)
            {
                // Any other API error code is logged and rethrown, so only a missing collection
                // leads to creation.
                if (ex.ApiErrorCode == ApiErrorCodes.CollectionNotFound)
                {
                    Logging.logger?.Warning("Collection not found, will create collection: " + ex.Message, "GetOrCreateCollection");
                    try
                    {
                        // An exception from this creation call is rethrown from inside a catch
                        // block, so the sibling catch (Exception) below does not handle it again.
                        collectionID = await CreateCollectionAsyncInternal(hubId, projectID, projectType.ToString()).ConfigureAwait(false);
                    }
                    catch (Exception createEx)
                    {
                        Logging.logger?.Error("Error creating collection - " + createEx.Message, "GetOrCreateCollection");
                        throw;
                    }
                }
                else
                {
                    Logging.logger?.Error("Error get collection - " + ex.Message, "GetOrCreateCollection");
                    throw;
                }
            }
            catch (Exception ex)
            {
                Logging.logger?.Error("Error get collection - " + ex.Message, "GetOrCreateCollection");
                throw;
            }
            // Holds the found or newly created collection id; the method either returns an id from
            // one of those paths or throws.
            return collectionID;
        }

    }
}
