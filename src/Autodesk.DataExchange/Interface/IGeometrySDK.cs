/*
 * Internal contract over the geometry utilities SDK context: converts asset info between forms,
 * cancels translation and exports exchanges to STEP.
 */
using System.Collections.Generic;
using Autodesk.GeometryUtilities.SDK;
using Autodesk.DataExchange.Models;

namespace Autodesk.DataExchange.Interface
{
    internal interface IGeometrySDK
    {
        IContext Context { get; }
        IGeometrySDK CreateGeometrySDK();
        /// <summary>
        /// This method and the next convert in opposite directions over the same AssetInfo sequence
        /// type.
        /// </summary>
        IEnumerable<AssetInfo> GeometriesToInternal(IEnumerable<AssetInfo> assetInfo);
        IEnumerable<AssetInfo> InternalToGeometries(IEnumerable<AssetInfo> assetInfo);
        void CancelTranslation();
        string DownloadCompleteExchangeAsSTEP(string collectionId, string exchangeId, string accessToken, string outputPath, string logFilePath, 
            GeometryConfiguration geometryConfiguration);
    }
}
