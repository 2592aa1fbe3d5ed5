using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.Extensions.HostingProvider;
using Microsoft.Extensions.DependencyInjection;
using System;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Extensions.Logging.File;
using System.IO;
using Autodesk.DataExchange.Extensions.Storage.File;
using System.Collections.Generic;
using Autodesk.DataExchange.ADPAnalytics;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// Options for the SDK to work
    /// </summary>
    public class SDKOptions
    {
        private string connectorName;

        /// <summary>
        /// Pointer to the authentication implementation
        /// </summary>
        public IAuth AuthProvider { get; set; }
        /// <summary>
        /// Pointer to Storage Implementation
        /// </summary>
        public IStorage Storage { get; set; }
        /// <summary>
        /// Pointer to ACC Hosting Implementation
        /// </summary>
        public IHostingProvider HostingProvider { get; set; }
        /// <summary>
        /// Pointer to Logging Implementation
        /// </summary>
        public ILogger Logger { get; set; }
        /// <summary>
        /// Pointer to Contract Provider Implementation
        /// </summary>
        public IContractProvider ContractProvider { get; set; }
        /// <summary>
        /// Pointer to Source Provider Implementation
        /// </summary>
        public ISourceProvider SourceProvider { get; set; }
        /// <summary>
        /// The root path for the connector
        /// </summary>
        public string ConnectorRootPath { get; internal set; }
        /// <summary>
        /// The name of the connector
        /// </summary>
        public string ConnectorName
        {
            get => this.connectorName;

            set
            {
                this.connectorName = value;

                // Every assignment recomputes the root path under the per-user application data
                // folder, so "MyConnector" maps to "<AppData>\MyConnector". A null name makes
                // Path.Combine throw, and a rooted name replaces the application data part
                // entirely.
                ConnectorRootPath = Path.Combine(
                                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    connectorName);
            }
        }
        /// <summary>
        /// The version of the connector
        /// </summary>
        public string ConnectorVersion { get; set; }
        /// <summary>
        /// The name of the host application 
        /// </summary>
        public string HostApplicationName { get; set; }
        /// <summary>
        /// The version of the host application
        /// </summary>
        public string HostApplicationVersion { get; set; }
        /// <summary>
        /// The base URL for the Exchange API
        /// </summary>
        internal string ExchangeAPIBaseURL { get; set; }
        /// <summary>
        /// The ADP Analytics instance
        /// </summary>
        internal IAdpAnalytics AdpAnalytics { get; set; }
        /// <summary>
        /// Update check frequency in seconds
        /// </summary>
        public double UpdateCheckFrequency { get; set; }
        /// <summary>
        /// The geometry configuration for the SDK
        /// </summary>
        public GeometryConfiguration GeometryConfiguration { get; set; }
        /// <summary>
        /// SDK options constructor
        /// </summary>
        public SDKOptions()
        {
            // Contract and source providers get defaults here, so Validate only reports them if a
            // caller explicitly sets them to null.
            GeometryConfiguration = new GeometryConfiguration();
            this.ContractProvider = new Autodesk.DataExchange.ContractProvider.ContractProvider();
            this.SourceProvider = new Autodesk.DataExchange.SourceProvider.SourceProvider();
        }
        /// <summary>
        /// A map of component and schemas
        /// </summary>
        internal Dictionary<string, string> ComponentSchemas { get; set; }

        /// <summary>
        /// Callers can only assign this hook. The SDK reads it internally to add registrations to
        /// its service collection.
        /// </summary>
        public Action<IServiceCollection> ConfigureServices { internal get; set; }
        /// <summary>
        /// Validate if necessary parameters are set on the SDK Options
        /// </summary>
        /// <returns>true if all required parameters are set</returns>
        /// <exception cref="ArgumentNullException">Throws when a required parameter is not set</exception>
        public bool Validate()
        {
            // All missing values are gathered first so that a single exception names every one of
            // them. For example, missing Storage and ConnectorName gives "Storage, ConnectorName
            // is mandatory".
            List<string> invalidParams = new List<string>();
            if (this.Storage == null)
            {
                invalidParams.Add("Storage");
            }
            if (this.HostingProvider == null)
            {
                invalidParams.Add("HostingProvider");
            }
            if (this.SourceProvider == null)
            {
                invalidParams.Add("SourceProvider");
            }
            if (this.ContractProvider == null)
            {
                invalidParams.Add("ContractProvider");
            }
            if (this.AuthProvider == null)
            {
                invalidParams.Add("AuthProvider");
            }

            // Empty strings count as missing, the same as null, for the four string values.
            if(string.IsNullOrEmpty(ConnectorName))
            {
                invalidParams.Add("ConnectorName");
            }
            if (string.IsNullOrEmpty(ConnectorVersion))
            {
                invalidParams.Add("ConnectorVersion");
            }
            if (string.IsNullOrEmpty(HostApplicationName))
            {
                invalidParams.Add("HostApplicationName");
            }
            if (string.IsNullOrEmpty(HostApplicationVersion))
            {
                invalidParams.Add("HostApplicationVersion");
            }

            if (invalidParams.Count > 0)
            {
                // This method never returns false. Any failure is reported only through this
                // exception.
                throw new ArgumentNullException(string.Join(", ", invalidParams) + " is mandatory");
            }
            return true;
        }
    }


    /// <summary>
    /// SDKOptions with default setup which allows data exchange sdk to work with minimum developer configuration
    /// </summary>
    public class SDKOptionsDefaultSetup : SDKOptions
    {
        /// <summary>
        /// SDK options default setup constructor
        /// </summary>
        public SDKOptionsDefaultSetup()
        {
            // Update checks run every 300 seconds, which is five minutes, unless a caller
            // overrides it.
            this.UpdateCheckFrequency = 300;
        }

        /// <summary>
        /// Your Client identifier issued by the platform
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// Your Client secret issued by the platform
        /// </summary>
        public string ClientSecret { get; set; }
        /// <summary>
        /// Your Authentication callback url
        /// </summary>
        public string CallBack { get; set; }

        private void CreateApplicationRootPathDirectoryIfNotExist()
        {
            if (ConnectorName == null || ConnectorRootPath == null)
            {
                throw new ArgumentNullException("ConnectorName or ConnectorRootPath cannot be null");
            }

            if (!Directory.Exists(ConnectorRootPath))
            {
                Directory.CreateDirectory(ConnectorRootPath);
            }
        }
        private void InitializeSessionManager()
        {
            SessionManager.GetInstance().SetAdpInstance(AdpAnalytics);
        }
        private void InitializeLogger()
        {
            if (this.Logger == null)
            {
                // Log files go into a "logs" folder under the connector root, so the root must
                // already be set.
                ILogger log = new Log(Path.Combine(ConnectorRootPath, "logs"));
                this.Logger = log;
            }
        }

        private void InitializeStorage()
        {
            if (this.Storage == null)
            {
                IStorage storage = new Storage(ConnectorRootPath);
                this.Storage = storage;
            }
        }
        private void InitializeAuthProvider()
        {
            if (this.AuthProvider == null)
            {
                // The default auth provider receives this.Logger, so the logger has to be
                // initialized before this runs.
                IAuth authProvider = new Autodesk.DataExchange.Authentication.Auth(new AuthOptions()
                {
                    ClientId = ClientId,
                    ClientSecret = ClientSecret,
                    CallBack = CallBack,
                    Logger = this.Logger
                });
                this.AuthProvider = authProvider;
            }
        }

        private void InitializeHostingProvider()
        {
            if (this.HostingProvider == null)
            {
                // The token delegate reads AuthProvider on each call rather than capturing it now,
                // so it always uses whichever provider is assigned at that moment.
                IHostingProvider hostingProvider = new ACC(this.Logger, () => AuthProvider.GetAuthToken(false));
                this.HostingProvider = hostingProvider;
            }
        }

        internal void InitializeSDKOptions()
        {
            // The root directory is created first because the default logger and storage both live
            // under it. The init steps below only fill in members that are still null, so
            // instances supplied by the caller are kept.
            CreateApplicationRootPathDirectoryIfNotExist();
            InitializeSessionManager();
            // The logger comes before auth and hosting because both default implementations are
            // built with this.Logger.
            InitializeLogger();
            InitializeStorage();
            // Auth is set up before hosting so that the hosting provider's token delegate has a
            // provider to call.
            InitializeAuthProvider();
            InitializeHostingProvider();
        }
    }
}
