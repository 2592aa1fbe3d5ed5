/*
 * Builds a BinaryAsset from an asset response: Create checks that the response is non-null and
 * returns a new BinaryAsset without reading any of the response's data.
 */
using System;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Schemas;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.AssetConverters
{
    internal class BinaryAssetConverter : Converter
    {
        public BinaryAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }

        public BinaryAsset Create(AssetResponse assetResponse)
        {
            if (assetResponse == null)
            {
                throw new ArgumentNullException(nameof(assetResponse));
            }

            // The result carries only default values.
            return new BinaryAsset();
        }

        public void Update(BinaryAsset originalAsset, BinaryAsset updateAsset)
        {
        }
    }
}
