using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using GeometryAPIConversion = Autodesk.GeometryUtilities.ConversionAPI;
using GeometryAPIExchange = Autodesk.GeometryUtilities.ConversionAPI;
using GeometrySDK = Autodesk.GeometryUtilities.SDK;
using Context = Autodesk.GeometryUtilities.SDK.IContext;

namespace Autodesk.DataExchange.Geometry
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Wraps one geometry SDK client and one conversion client, both created per instance and kept
    /// for its lifetime.
    /// </summary>
    internal class GeometryUtilities : IGeometrySDK
    {
        private readonly GeometryAPIConversion.Client conversionClient;

        private GeometrySDK.Client geomSDK;

        /// <summary>
        /// Get method for geometry SDK
        /// </summary>
        public Context Context => geomSDK?.Context;

        /// <summary>
        /// Constructor to create GeometryUtilities 
        /// </summary>
        public GeometryUtilities()
        {
            geomSDK = new GeometrySDK.Client();
            conversionClient = new GeometryAPIConversion.Client();
        }

        /// <summary>
        /// Creating Geometry SDK instance
        /// </summary>
        public IGeometrySDK CreateGeometrySDK()
        {
            // Each call returns a fresh instance with its own clients. Nothing set on this
            // instance's contexts carries over.
            return new GeometryUtilities();
        }

        /// <summary>
        /// Convert given AssetInfo collection to geometry internal format 
        /// </summary>
        /// <param name="assetInfo">Collection of asset info</param>
        /// <returns>Collection of converted asset info</returns>
        public IEnumerable<GeometrySDK.AssetInfo> GeometriesToInternal(IEnumerable<GeometrySDK.AssetInfo> assetInfo)
            => geomSDK.GeometriesToInternal(assetInfo);

        /// <summary>
        /// Convert given AssetInfo collection to external geometry format 
        /// </summary>
        /// <param name="assetInfo">Collection of asset info</param>
        /// <returns>Collection of converted asset info</returns>
        public IEnumerable<GeometrySDK.AssetInfo> InternalToGeometries(IEnumerable<GeometrySDK.AssetInfo> assetInfo)
            => geomSDK.InternalToGeometries(assetInfo);

        /// <summary>
        /// Cancel translation of geometry
        /// </summary>
        public void CancelTranslation()
        {
            geomSDK.CancelTranslation();
        }

        /// <summary>
        /// Download Exchange as STEP
        /// </summary>
        /// <param name="collectionId">Collection Id of Exchange</param>
        /// <param name="exchangeId">Exchange Id of Exchange</param>
        /// <param name="accessToken">Access token for Auth</param>
        /// <param name="outputPath">Output path to download STEP file</param>
        /// <param name="logFilePath">Log file path for conversion log</param>
        /// <param name="geometryConfiguration">Geometry configuration</param>
        /// <returns>Returns the path of the downloaded Exchange</returns>
        public string DownloadCompleteExchangeAsSTEP(
            string collectionId,
            string exchangeId,
            string accessToken,
            string outputPath,
            string logFilePath,
            GeometryConfiguration geometryConfiguration)
        {
            // These settings stay on the shared conversion context after the call, so later
            // conversions through this instance inherit them.
            conversionClient.Context.OutputDirectory = outputPath;
            conversionClient.Context.Logger.LogFile = logFilePath;
            conversionClient.Context.Logger.LogTarget = GeometryAPIConversion.Logger.Target.FILE;
            conversionClient.Context.Logger.LogLevel = GeometryAPIConversion.Logger.Level.Error;
            conversionClient.Context.RunInParallel = false;
            // The extended timeout applies only to this conversion and is put back to the default
            // once ConvertSources returns.
            conversionClient.Context.TranslatorFileTimeoutPeriod = Constants.TranslatorFileExtendedTimeoutPeriod;
            conversionClient.Context.Options.STEP.FlattenAssembly = geometryConfiguration.IsFlatSTEPAssembly;
            conversionClient.Context.Options.STEP.Protocol = geometryConfiguration.STEPProtocol;
            conversionClient.Context.Options.Exchange.WantAssetIdAsLabel = geometryConfiguration.WantAssetIdAsLabel;
            // Disable saving material and other parameters information wit Exchange as it is currently ignored and slows down the Exchange conversion process
            //  By default this parameter is disabled in the underlying DataExchangeTranslatorService tool,  enable it explicitly when additional information is required
            conversionClient.Context.Options.Exchange.WantParameters = false;
            conversionClient.Context.Options.Exchange.ProxyUrl = geometryConfiguration?.ProxyUrl;

            var exchangeToStepConversionSpec = new GeometryAPIExchange.ExchangeConversionSpec()
            {
                Exchange = new GeometryAPIExchange.Exchange() { CollectionId = collectionId, ExchangeId = exchangeId, AccessToken = accessToken },
                TargetFormat = GeometryAPIConversion.DataFormat.STEP
            };

            // If the conversion does not return a List of TargetSpec, the cast yields null and the
            // method returns null.
            var conversionResult = conversionClient.ConvertSources(new List<GeometryAPIConversion.ConversionSpec> { exchangeToStepConversionSpec }) as List<GeometryAPIExchange.TargetSpec>;
            // Only the first successful target is used. Failed or partial targets are ignored.
            var result = conversionResult?.FirstOrDefault(x => x.Status is GeometryAPIConversion.ConversionStatus.Success);

            conversionClient.Context.TranslatorFileTimeoutPeriod = Constants.TranslatorFileDefaultTimeoutPeriod;

            // Only a file target carries a path. Returns null when no target succeeded or the
            // successful one is not a file target.
            if (result is GeometryAPIConversion.FileTargetSpec fileTargetSpec)
            {
                return fileTargetSpec.Path;
            }

            return null;
        }
    }
}
