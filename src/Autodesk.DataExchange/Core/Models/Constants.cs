#region Namespaces

using Autodesk.DataExchange.Core.Enums;
using System;
using System.Collections.Generic;

#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Defines the Constants class
    /// </summary>
    internal class Constants
    {
        public static string ParametersAPIBaseURL { get; }

        /// <summary>
        /// Set in the static constructor. ValidEnvironments is declared further down, but its field
        /// initializer runs before the constructor body, so GetValidatedEnvironment can already use
        /// it.
        /// </summary>
        internal static readonly string Env;

        // URL mapping for each environment
        private static readonly Dictionary<(ProjectType, string), string> WebHostUrls;

        /// <summary>
        /// Qualtrics feedback survey base url
        /// </summary>
        internal const string QualtricsFeedbackBaseURL = "https://autodeskfeedback.az1.qualtrics.com/jfe/form/SV_6msBHF9a6ST21cG";
        internal static readonly string WebUIAddress;
        internal static readonly string ExchangeAPIBaseURL;
        internal static readonly string EventsAPIBaseURL;
        internal static readonly string ACCWebUrl;
        internal static readonly string DefaultSchemaBaseURL;
        internal static readonly string AuthTokenURL;
        internal static readonly string L3SubscriptionsURL;
        internal static readonly string L3CredentialsURL;
        internal static readonly string L3UpdateEvent;
        internal static readonly string PubnubUserID = "<PUBNUB_USER_ID>";
        internal static readonly string ConnectorVersionsUrl;
        internal static readonly string EventingStatus;

        /// <summary>
        /// Exchange name invalid pattern
        /// </summary>
        internal static string ExchangeNameInvalidExpression = @"[<>:""/\\\|?.*`]+";

        /// <summary>
        /// Byte size threshold above which a primitive is considered large
        /// </summary>
        internal static readonly int LargePrimitiveSizeThresholdBytes = 202752;

        /// <summary>
        /// Translator file timeout for large files
        /// </summary>
        internal static readonly int TranslatorFileExtendedTimeoutPeriod = 7200;

        /// <summary>
        /// Translator file timeout for default operation
        /// </summary>
        internal static readonly int TranslatorFileDefaultTimeoutPeriod = 600;

        // Valid environments that can be configured
        private static readonly HashSet<string> ValidEnvironments = new HashSet<string>(StringComparer.Ordinal)
        {
            "prod", "stg", "dev"
        };

        /// <summary>
        /// Static constructor to initialize all constants relying based on the environment
        /// </summary>
        static Constants()
        {
            // Validate and set default environment
            Env = GetValidatedEnvironment();

            // Set Eventing status based on environment - turned off by default
            EventingStatus = GetEventingStatusEnvironmentVariable("DXSDKEventingStatus", "OFF");

            // Determine if we're in staging environment (needed for URL construction)
            bool isNonProdEnvironment = IsStagingOrDevEnvironment(Env);

            // Set Web UI Address (without protocol)
            WebUIAddress = isNonProdEnvironment
                ? "dx-staging.autodesk.com/dx/connector?enableBIM360=true"
                : "dx.autodesk.com/dx/connector?enableBIM360=true";

            // Initialize base URLs
            string developerAPIBaseURL = isNonProdEnvironment
                ? "https://developer-stg.api.autodesk.com"
                : "https://developer.api.autodesk.com";
            // This override replaces only the developer API host and ConnectorVersionsUrl.
            // WebUIAddress, the web host map and L3UpdateEvent still follow Env. Only null falls
            // back here, so an empty value leaves every API URL as a bare path such as
            // "/exchange".
            string apiBaseUrlSetting = Environment.GetEnvironmentVariable("DXSDKAPIBaseURL");
            developerAPIBaseURL = apiBaseUrlSetting ?? developerAPIBaseURL;

            // Initialize web host URLs
            WebHostUrls = InitializeWebHostUrls(isNonProdEnvironment);

            // Compute all API URLs
            ExchangeAPIBaseURL = developerAPIBaseURL + "/exchange";

            ParametersAPIBaseURL = developerAPIBaseURL + "/parameters";

            // Non-prod uses the fevnt path and prod uses fevent. For example, Env "stg" gives the
            // staging developer host plus "/fevnt".
            EventsAPIBaseURL = isNonProdEnvironment ? (developerAPIBaseURL + "/fevnt") : (developerAPIBaseURL + "/fevent");

            ACCWebUrl = developerAPIBaseURL + "/project/v1";
            DefaultSchemaBaseURL = developerAPIBaseURL + "/schema/v3/";
            AuthTokenURL = developerAPIBaseURL + "/authentication/v2/token";
            // The subscription and credential URLs use fevnt in every environment, unlike
            // EventsAPIBaseURL.
            L3SubscriptionsURL = developerAPIBaseURL + "/fevnt/v1/subscriptions";
            L3CredentialsURL = developerAPIBaseURL + "/fevnt/v1/credentials";

            // Final URLs
            ConnectorVersionsUrl = isNonProdEnvironment
                ? "https://dx-staging.autodesk.com/connector_versions.json"
                : "https://dx.autodesk.com/connector_versions.json";
            // When DXSDKAPIBaseURL is set, it overrides the environment choice above. A base B
            // gives B + "/connector_versions.json".
            ConnectorVersionsUrl = apiBaseUrlSetting == null ? ConnectorVersionsUrl : apiBaseUrlSetting + "/connector_versions.json";
            // For example, "stg" or "dev" gives
            // "autodesk.data.stg:events.exchange.modified-1.0.0", while prod drops ".stg".
            L3UpdateEvent = (isNonProdEnvironment ? "autodesk.data.stg" : "autodesk.data") + ":"
                + "events.exchange.modified-1.0.0";
        }

        /// <summary>
        /// Resolves the web host URL based on the given project type and hub region.
        /// </summary>
        /// <param name="projectType">The type of the project (ACC or BIM360).</param>
        /// <param name="hubRegion">The hub region (e.g., US, CAN, EMEA, etc.).</param>
        /// <returns>The appropriate web host URL for the specified project type and region.</returns>
        internal static string ResolveWebHost(ProjectType projectType, string hubRegion)
        {
            // Keys use default tuple and string equality, so a region lookup is exact and
            // case-sensitive. "us", an unknown region or null all fall back to the US entry.
            var key = (projectType, hubRegion);
            if (WebHostUrls.TryGetValue(key, out string hostUrl))
            {
                return hostUrl;
            }

            // Default Region Fallback
            var fallbackKey = (projectType, "US");
            // The throw is reached only for a ProjectType that has no US entry in the map.
            if (WebHostUrls.TryGetValue(fallbackKey, out string fallbackUrl))
            {
                return fallbackUrl;
            }

            throw new InvalidOperationException($"No web host mapping found for ProjectType: {projectType}, Region: {hubRegion}");
        }

        /// <summary>
        /// Initializes the dictionary containing the web host URL mappings for ACC and BIM360 project types.
        /// </summary>
        /// <param name="isNonProdEnvironment">Determines if the environment is staging or dev access dashboard environment.</param>
        /// <returns>A dictionary with URL mappings for different project types and regions.</returns>
        private static Dictionary<(ProjectType, string), string> InitializeWebHostUrls(bool isNonProdEnvironment)
        {
            // Non-prod only swaps the subdomain prefix. For example, ACC in CAN gets
            // "acc-staging.can" instead of "acc.can".
            string dashboardBasePath = isNonProdEnvironment ? "acc-staging" : "acc";
            string bim360BasePath = isNonProdEnvironment ? "docs.b360-staging" : "docs.b360";

            // APAC shares the AUS host. BIM360 has only US and EMEA, so any other BIM360 region
            // resolves to the BIM360 US host.
            return new Dictionary<(ProjectType, string), string>
            {
                {(ProjectType.BIM360, "US"), $"https://{bim360BasePath}.autodesk.com"},
                {(ProjectType.BIM360, "EMEA"), $"https://{bim360BasePath}.eu.autodesk.com"},

                {(ProjectType.ACC, "US"), $"https://{dashboardBasePath}.autodesk.com"},
                {(ProjectType.ACC, "CAN"), $"https://{dashboardBasePath}.can.autodesk.com"},
                {(ProjectType.ACC, "EMEA"), $"https://{dashboardBasePath}.autodesk.eu"},
                {(ProjectType.ACC, "GBR"), $"https://{dashboardBasePath}.gbr.autodesk.com"},
                {(ProjectType.ACC, "DEU"), $"https://{dashboardBasePath}.deu.autodesk.com"},
                {(ProjectType.ACC, "IND"), $"https://{dashboardBasePath}.ind.autodesk.com"},
                {(ProjectType.ACC, "JPN"), $"https://{dashboardBasePath}.jpn.autodesk.com"},
                {(ProjectType.ACC, "AUS"), $"https://{dashboardBasePath}.aus.autodesk.com"},
                {(ProjectType.ACC, "APAC"), $"https://{dashboardBasePath}.aus.autodesk.com"}
            };
        }

        /// <summary>
        /// Validates and returns the environment variable value for DXSDKEnvironment.
        /// </summary>
        /// <returns>The validated environment name, or "prod" if invalid or not set.</returns>
        private static string GetValidatedEnvironment()
        {
            // Validation is ordinal and case-sensitive, so "STG" or "Dev" falls back to prod.
            // IsStagingOrDevEnvironment therefore only ever receives lower-case values.
            string environment = Environment.GetEnvironmentVariable("DXSDKEnvironment");

            if (!IsValidEnvironment(environment))
            {
                return "prod"; // Default to production
            }

            return environment;
        }

        /// <summary>
        /// Gets the environment variable value or returns a default value if not set.
        /// </summary>
        /// <param name="variableName">The name of the environment variable.</param>
        /// <param name="defaultValue">The default value to return if the environment variable is not set.</param>
        /// <returns>The environment variable value or the default value.</returns>
        private static string GetEventingStatusEnvironmentVariable(string variableName, string defaultValue)
        {
            string environmentValue = Environment.GetEnvironmentVariable(variableName);
            // An empty variable counts as unset here, so "OFF" is used. DXSDKAPIBaseURL does not
            // treat empty this way.
            return string.IsNullOrEmpty(environmentValue) ? defaultValue : environmentValue;
        }

        /// <summary>
        /// Checks if the provided environment value is valid.
        /// </summary>
        /// <param name="environment">The environment value to validate.</param>
        /// <returns>True if the environment is valid, otherwise false.</returns>
        private static bool IsValidEnvironment(string environment)
        {
            return !string.IsNullOrEmpty(environment) && ValidEnvironments.Contains(environment);
        }

        /// <summary>
        /// Checks if the given environment is either staging or dev.
        /// </summary>
        /// <param name="environment">The environment to check.</param>
        /// <returns>True if the environment is staging or dev, otherwise false.</returns>
        private static bool IsStagingOrDevEnvironment(string environment)
        {
            return string.Equals(environment, "stg", StringComparison.OrdinalIgnoreCase)
                || string.Equals(environment, "dev", StringComparison.OrdinalIgnoreCase);
        }
    }
}
