using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.Converters.Extension;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Geometry.BinaryPackUtils;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.GeometryUtilities.SDK;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// Autodesk.DataExchange Client.
    /// Implements IClient, and IApiContext.
    /// </summary>
    public partial class Client : IClient, IApiContext
    {
        #region Internal Render Style

        /// <summary>
        /// Handles adding new render styles and updates existing ones. If the core api has created a render style asset for an existing asset,
        /// any changes are applied to the render style asset before returning it.
        /// </summary>
        /// <param name="assetInfos">The list of Asset Info for the asset tree</param>
        /// <param name="exchangeData">The current Exchange object to perform operations on</param>
        private void AddRenderStyles(IEnumerable<AssetInfo> assetInfos, ExchangeData exchangeData)
        {
            foreach (var assetInfo in assetInfos)
            {
                AddRenderStyle(exchangeData, assetInfo);
            }
            
            // This second pass runs after all AssetInfo styles are added. A user-supplied style is
            // attached only when its geometry still has no render style child, so a style already
            // present is never replaced by the input.
            var geometryRenderStyleIdMapping = exchangeData.UserInputRenderStyleAssets.GetEnumerable();
            foreach (var mapping in geometryRenderStyleIdMapping)
            {
                var parentGeometryAsset = exchangeData.GetAssetById(mapping.Key) as GeometryAsset;
                var renderStyleAsset = mapping.Value;
                
                // There were no render styles added in core, add the input to the exchangeData instead
                if(renderStyleAsset != null && !parentGeometryAsset.GetChildrenByType<RenderStyleAsset>().Any())
                {
                    renderStyleAsset = AddOrUpdateRenderStyleAssetInExchangeData(renderStyleAsset, exchangeData);
                    parentGeometryAsset.AddChild(renderStyleAsset, new ReferenceRelationship());
                }
            }
        }

        private RenderStyleAsset CreateNewRenderStyleAsset(StyleInfo styleInfo, string name)
        {
            return new RenderStyleAsset
            {
                ObjectInfo = new Component {Name = name},
                DiffuseColor = new ColorRGBA
                {
                    Alpha = (ushort) styleInfo.DiffuseColor.Alpha,
                    Blue = (ushort) styleInfo.DiffuseColor.Blue,
                    Green = (ushort) styleInfo.DiffuseColor.Green,
                    Red = (ushort) styleInfo.DiffuseColor.Red
                },
                Transparency = new RenderStyleProperty
                {
                    Value = styleInfo.Transparency
                }
            };
        }

        private Task UpdateRenderStyleAsset(RenderStyleAsset renderStyleAsset, StyleInfo styleInfo, string name)
        {
            bool changeRenderStyle = false;
            if (!string.Equals(name, renderStyleAsset.ObjectInfo.Name))
            {
                renderStyleAsset.ObjectInfo.Name = name;
                changeRenderStyle = true;
            }

            var diffuseColor = styleInfo.DiffuseColor;
            var renderStyleReference = renderStyleAsset.DiffuseColor;
            // A null colour on the input leaves the asset's colour untouched.
            if (diffuseColor is not null &&
                (diffuseColor.Red != renderStyleReference.Red ||
                 diffuseColor.Green != renderStyleReference.Green ||
                 diffuseColor.Blue != renderStyleReference.Blue ||
                 diffuseColor.Alpha != renderStyleReference.Alpha))
            {
                renderStyleAsset.DiffuseColor = new ColorRGBA
                {
                    Alpha = (ushort)diffuseColor.Alpha,
                    Blue = (ushort)diffuseColor.Blue,
                    Green = (ushort)diffuseColor.Green,
                    Red = (ushort)diffuseColor.Red
                };
                changeRenderStyle = true;
            }

            if (styleInfo.Transparency != renderStyleAsset.Transparency.Value)
            {
                renderStyleAsset.Transparency.Value = styleInfo.Transparency;
                changeRenderStyle = true;
            }
            
            // This follows the same status rule as AddOrUpdateRenderStyleAssetInExchangeData.
            // CreatedLocal stays CreatedLocal, and any other changed asset becomes ModifiedLocal.
            if (changeRenderStyle && renderStyleAsset.Status != Status.CreatedLocal)
                renderStyleAsset.SetStatus(Status.ModifiedLocal, false);

            // All the work is synchronous; the task is already complete when it is returned.
            return Task.CompletedTask;
        }

        internal void AddRenderStyleToGeometryAsset(ExchangeData exchangeData, GeometryAsset geomAsset, RenderStyle renderStyle)
        {
            var asset = GetRenderStyleAsset(exchangeData, renderStyle);
            asset = AddOrUpdateRenderStyleAssetInExchangeData(asset, exchangeData);
            
            // A geometry gets each render style id as a child only once, however many times this
            // is called.
            if (asset != null && !geomAsset.GetChildrenByType<RenderStyleAsset>().Where(item => item.Id == asset.Id).Any())
                geomAsset.AddChild(asset, new ReferenceRelationship());
        }
        
        /// <summary>
        /// Gets a RenderStyleAsset asset by Id, or returns a new render style asset from the input data
        /// </summary>
        /// <param name="exchangeData"></param>
        /// <param name="renderStyle"></param>
        /// <returns></returns>
        internal RenderStyleAsset GetRenderStyleAsset(ExchangeData exchangeData, RenderStyle renderStyle)
        {
            // A null style yields null, and callers pass that null through without adding
            // anything.
            if (renderStyle == null)
                return null;
            
            // Check if the render style asset already exists by Id
            var asset = (RenderStyleAsset)exchangeData.GetAssetById(renderStyle.Id);
            // A matching id is reused as found, without comparing its values. Only a missing id
            // creates a new asset. The id must not belong to an asset of another type, or the cast
            // above throws.
            if(asset == null)
            {
                asset = new RenderStyleAsset
                {
                    ObjectInfo = new Component { Name = renderStyle.Name },
                    DiffuseColor = new ColorRGBA
                    {
                        Alpha = renderStyle.RGBA.Alpha,
                        Blue = renderStyle.RGBA.Blue,
                        Green = renderStyle.RGBA.Green,
                        Red = renderStyle.RGBA.Red
                    },
                    Transparency = new RenderStyleProperty
                    {
                        Value = renderStyle.Transparency
                    }
                };
                // The new asset keeps the input style's id, so later lookups with the same style
                // resolve to it.
                asset.SetId(renderStyle.Id);
            }
            return asset;
        }

        /// <summary>
        /// Adds a render style asset to the exchange model data from the Input interface
        /// </summary>
        /// <param name="assetToAdd"></param>
        /// <param name="exchangeData"></param>
        /// <returns>RenderStyleAsset that should be connected to geometry asset in return.RenderStyleId. If the exchangeData has an existing derivative of that asset, it's returned instead</returns>
        internal RenderStyleAsset AddOrUpdateRenderStyleAssetInExchangeData(RenderStyleAsset assetToAdd, ExchangeData exchangeData)
        {
            // The method returns null for null input, and otherwise returns the asset the geometry
            // should reference. That is either the input itself, newly added, or the existing
            // asset with the same id after its values are updated.
            if (assetToAdd == null) return null;
            
            // Check if the render style asset already exists in the data result
            var existingRenderStyleAsset = GetOrReuseRenderStyleAsset(assetToAdd, exchangeData);
            
            // The render style asset does not exist in exchangeData, add as new asset
            if (existingRenderStyleAsset == null)
            {
                exchangeData.Add(assetToAdd);
                
                return assetToAdd;
            }
            
            // Is 'created local', update the existing asset if needed and return it, or will be added again on save
            bool updated = false;
            // An empty or null name never overwrites the existing name.
            if (!string.IsNullOrEmpty(assetToAdd.ObjectInfo.Name) &&
                assetToAdd.ObjectInfo.Name != existingRenderStyleAsset.ObjectInfo.Name)
            {
                existingRenderStyleAsset.ObjectInfo = new Component { Name = assetToAdd.ObjectInfo.Name };
                updated = true;
            }

            // A null colour leaves the existing colour unchanged.
            if (assetToAdd.DiffuseColor != null
                && (assetToAdd.DiffuseColor.Red != existingRenderStyleAsset.DiffuseColor.Red
                    || assetToAdd.DiffuseColor.Blue != existingRenderStyleAsset.DiffuseColor.Blue
                    || assetToAdd.DiffuseColor.Green != existingRenderStyleAsset.DiffuseColor.Green
                    || assetToAdd.DiffuseColor.Alpha != existingRenderStyleAsset.DiffuseColor.Alpha)
                )
            {
                existingRenderStyleAsset.DiffuseColor = new ColorRGBA
                {
                    Alpha = assetToAdd.DiffuseColor.Alpha,
                    Blue = assetToAdd.DiffuseColor.Blue,
                    Green = assetToAdd.DiffuseColor.Green,
                    Red = assetToAdd.DiffuseColor.Red
                };
                updated = true;
            }

            // Transparency is always compared, so the input must carry a Transparency object.
            if (assetToAdd.Transparency.Value != existingRenderStyleAsset.Transparency.Value)
            {
                existingRenderStyleAsset.Transparency = new RenderStyleProperty
                    { Value = assetToAdd.Transparency.Value };
                updated = true;
            }

            // An asset still CreatedLocal has not been saved yet and keeps that status, since it
            // will be created as a whole. Any other asset that changed is marked ModifiedLocal.
            if (updated && existingRenderStyleAsset.Status != Status.CreatedLocal)
                existingRenderStyleAsset.SetStatus(Status.ModifiedLocal, false);
            
            return existingRenderStyleAsset;
        }

        /// <summary>
        /// Does a check to see if the render style asset exists in the Exchange Model data result
        /// Only finds assets that are not deleted on the service
        /// YET: The Status.DeletedLocal is reset to ModifiedLocal if found, so it can reuse the id
        /// </summary>
        /// <param name="assetToAdd"></param>
        /// <param name="exchangeData"></param>
        /// <returns></returns>
        private RenderStyleAsset GetOrReuseRenderStyleAsset(RenderStyleAsset assetToAdd, ExchangeData exchangeData)
        {
            if (assetToAdd == null) 
                return null;
            
            // The unfiltered list also holds DeletedLocal assets, so a locally deleted style with
            // the same id is found and revived. Assets already Deleted are skipped, and the caller
            // then adds the input as a new asset.
            var existingRenderStyleAsset = (RenderStyleAsset)exchangeData.UnfilteredList()
                .FirstOrDefault(a => a.Id == assetToAdd.Id 
                                     && a.Status != Status.Deleted);
            
            // Any delete must be reused 
            if(existingRenderStyleAsset is not null
               && existingRenderStyleAsset.Status == Status.DeletedLocal)
                existingRenderStyleAsset.SetStatus(Status.ModifiedLocal, false);

            return existingRenderStyleAsset;
        }
        
        #endregion internal render styles

        #region GU SDK Render Styles

        /// <summary>
        /// Parses a JSON for a geometry input file into list of Render Styles
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static List<RenderStyle> GetRenderStyles(string filePath)
        {
            // Always returns a list, never null.
            List<RenderStyle> renderStyles = new List<RenderStyle>();
            try
            {
                // configure the geometry client, then get a list of style info
                var client = new Autodesk.GeometryUtilities.SDK.Client();
                client.Context.RunInParallel = true;

                Insights.Metrics.StartTracking("GUSDK:GetStylesInfo");
                var styleInfo = client.GetStylesInfo(filePath);
                Insights.Metrics.StopTracking("GUSDK:GetStylesInfo");
                
                // Grouping keeps the first style for each RenderStyleId, so later duplicates with
                // other values are dropped.
                if (styleInfo != null)
                {
                    // Get all unique styles
                    styleInfo = styleInfo.GroupBy(n => n.RenderStyleId)
                        .Select(n => n.First()).ToList();
                    
                    // parse out all render styles
                    foreach (var colorStyle in styleInfo)
                    {
                        // The name is built in A-R-G-B order. Alpha 255, Red 10, Green 20 and Blue
                        // 30 give "Color255-10-20-30", so two styles with the same colour share a
                        // name even when their ids differ.
                        var name = "Color" + colorStyle.DiffuseColor.Alpha.ToString() + "-"  +
                                   colorStyle.DiffuseColor.Red.ToString() + "-" +
                                   colorStyle.DiffuseColor.Green.ToString() + "-" +
                                   colorStyle.DiffuseColor.Blue.ToString();
                    
                        // wrongly interprets the GeometryUtilities api result
                        var rgba = new DataModels.RGBA(
                            (ushort)colorStyle.DiffuseColor.Red,
                            (ushort)colorStyle.DiffuseColor.Green,
                            (ushort)colorStyle.DiffuseColor.Blue,
                            (ushort)colorStyle.DiffuseColor.Alpha);
                    
                        var renderStyle = new DataModels.RenderStyle(name, rgba, colorStyle.Transparency);
                        renderStyle.SetId(colorStyle.RenderStyleId);
                        renderStyles.Add(renderStyle);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is only logged. The method then returns whatever styles were added
                // before it, possibly none, and never throws.
                Logging.logger?.Warning(e.Message, nameof(GetRenderStyles));
            }

            return renderStyles;
        }
        #endregion
        
        /// <summary>
        /// Uploads geometries to exchange services.
        /// </summary>
        /// <param name="exchangeIdentifier"></param>
        /// <param name="fulfillmentId"></param>
        /// <param name="exchangeData"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task UploadCustomGeometries(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            if (exchangeData.UnsavedCustomGeometryMapping == null || exchangeData.UnsavedCustomGeometryMapping.Count == 0)
            {
                // no custom geometry files to upload, exiting
                return;
            }

            Insights.Metrics.StartTracking("UploadCustomGeometries");

            // Each entry in the mapping becomes one asset in the packs, under its mapping key.
            BinaryPacks binaryPacks = new BinaryPacks();
            
            foreach ( var customGeomData in exchangeData.UnsavedCustomGeometryMapping )
            {
                // add assets to compress and upload into dx service
                binaryPacks.AddAsset(customGeomData.Key, customGeomData.Value);
            }

            // now lets upload all custom geometries to dx service
            if ( binaryPacks.Count > 0)
            {
                await UploadBinaryPacksAsGeometries(exchangeIdentifier, fulfillmentId, binaryPacks, exchangeData, cancellationToken, true).ConfigureAwait(false);
            }

            Insights.Metrics.StopTracking("UploadCustomGeometries");
        }
        
        private async Task UploadLargePrimitiveGeometries(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            List<GeometryAsset> geometryAssets = exchangeData.GetAssetsByType<GeometryAsset>().ToList();
            if ( geometryAssets is null || geometryAssets.Count == 0)
            {
                // no primitives to upload, exiting
                return;
            }

            Insights.Metrics.StartTracking("UploadLargePrimitiveGeometries");

            BinaryPacks binaryPacks = new BinaryPacks();
            
            foreach ( GeometryAsset geomAsset in geometryAssets )
            {
                var wrapper = geomAsset.Geometry?.Geometry;
                // Any geometry asset without a wrapper stops the whole upload, whatever its type.
                if (wrapper is null)
                {
                    throw new NullReferenceException("Wrapper is null in " + nameof(UploadLargePrimitiveGeometries));
                }

                // Only SurfaceRep and HLRCurveRep geometries can go out as binary packs here.
                // Every other type is left as it is, but it still must have a non-null wrapper.
                if(wrapper.Type == GeometryType.SurfaceRep || wrapper.Type == GeometryType.HLRCurveRep)
                {
                    // get size of primitive asset if it is not over the size threshold for LargePrimitives.
                    // if it is over the size threshold, we will write the geometryJson to a file for compression
                    // and then upload it as a binary.

                    //if null or empty throw exception
                    if (string.IsNullOrEmpty(wrapper.GeometryJson))
                    {
                        throw new NullReferenceException("GeometryJson is null in " + nameof(UploadLargePrimitiveGeometries));
                    }

                    // A primitive is packed if its UTF-8 size is over the threshold, or if it is
                    // already marked Json. Smaller primitives in other formats stay as they are.
                    if (Encoding.UTF8.GetByteCount(wrapper.GeometryJson) > Constants.LargePrimitiveSizeThresholdBytes
                        || wrapper.GeometryFormat == GeometryFormat.Json)
                    {
                        // the addition of geometry as binaries format was not working with the binary without update on the design translator side
                        // changing the format to match the geometry json/ binary format that the core api uses
                        wrapper.GeometryFormat = GeometryFormat.Json;

                        //add to list of assets to upload as oversized primitives
                        AssetInfo ai = new AssetInfo() { Id = geomAsset.Id };
                        string geometryJson = wrapper.GeometryJson;
                        // need to wrap the json with nodes so that the geometry json is correct formatted
                        geometryJson = GeometryConverter.WrapGeometryContainerJson(geometryJson);
                        // add to geometry to binary packs
                        var jsonData = Encoding.UTF8.GetBytes(geometryJson);
                        // GetPackThatFits returns null when no existing pack has room for this
                        // JSON.
                        var binaryPack = binaryPacks.GetPackThatFits(jsonData);
                        
                        if(binaryPack is null)
                        {
                            // The new pack is at least BinaryPack.MaxSize. A single JSON larger
                            // than that gets a pack sized exactly to it, so one oversized
                            // primitive is never split.
                            binaryPack = new BinaryPack {MaxSizeForBinaryPack = Math.Max(BinaryPack.MaxSize, jsonData.Length)};
                            binaryPack.data = new byte[binaryPack.MaxSizeForBinaryPack];
                            binaryPacks.Add(binaryPack);
                        }

                        binaryPack.AddAsset(ai, jsonData);
                    }
                }
            }

            // now lets upload all oversized primitive geometries to dx service
            if ( binaryPacks.Count > 0)
            {
                await UploadBinaryPacksAsGeometries(exchangeIdentifier, fulfillmentId, binaryPacks, exchangeData, cancellationToken).ConfigureAwait(false);
            }

            Insights.Metrics.StopTracking("UploadLargePrimitiveGeometries");
        }

        /// <summary>
        /// Uploads geometries to exchange services.
        /// </summary>
        /// <param name="dataExchangeIdentifier"></param>
        /// <param name="fulfillmentId"></param>
        /// <param name="assetInfos"></param>
        /// <param name="exchangeData"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task UploadGeometries(DataExchangeIdentifier dataExchangeIdentifier, string fulfillmentId, IEnumerable<AssetInfo> assetInfos, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            if (!assetInfos.Any())
            {
                return;
            }

            // Delete internal transient files on cancellationRequested
            cancellationToken.Register(() => DeleteInternalOutputFiles(assetInfos));
            
            BinaryPacks binaryPacks = new BinaryPacks();

            Insights.Metrics.StartTracking("UploadGeometries");
            
            foreach ( var assetInfo in assetInfos )
            {
                // add assets to compress and upload into dx service
                binaryPacks.AddAsset(assetInfo);
            }
            
            // The files are deleted here, before the upload starts. The upload therefore depends
            // on AddAsset having already taken what it needs from each OutputPath.
            DeleteInternalOutputFiles(assetInfos);

            // now lets upload all geometries to dx service
            if ( binaryPacks.Count > 0)
            {
                await UploadBinaryPacksAsGeometries(dataExchangeIdentifier, fulfillmentId, binaryPacks, exchangeData, cancellationToken).ConfigureAwait(false);
            }
            Insights.Metrics.StopTracking("UploadGeometries");
        }

        /// <summary>
        /// Deletion runs in the background and is not awaited. A file that fails to delete is
        /// logged and the remaining files are still tried. The outer catch only covers starting the
        /// task, not failures inside it.
        /// </summary>
        private void DeleteInternalOutputFiles(IEnumerable<AssetInfo> assetInfos)
        {
            try
            {
                // delete all files created by GU SDK or custom geometries but don't wait for the operation to
                // return as deleting all files can take any amount of time
                Task.Run(() =>
                {
                    foreach (var assetInfo in assetInfos)
                    {
                        try
                        {
                            File.Delete(assetInfo.OutputPath);
                        }
                        catch (Exception e)
                        {
                            Logging.logger.Warning(
                                $"Failed to delete file at {assetInfo.OutputPath} for asset: {assetInfo.Id}: {e.Message}",
                                nameof(DeleteInternalOutputFiles));
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Logging.logger.Warning(e.Message, nameof(DeleteInternalOutputFiles));
            }
        }

        private async Task UploadBinaryPacksAsGeometries(DataExchangeIdentifier dataExchangeIdentifier, string fullfilmentId, BinaryPacks binaryPacks, ExchangeData exchangeData, CancellationToken cancellationToken, bool isCustomGeometry = false)
        {
            Insights.Metrics.StartTracking("UploadBinaryPacksAsGeometries");
            
            // for cancelation token support
            cancellationToken.ThrowIfCancellationRequested();

            int totalBinaryPacks = binaryPacks.Count;
            int upperLimit = 25;
            int currentIndex = 0;
            List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>();

            // Packs are split into batches of 25, and each batch is uploaded concurrently. For 60
            // packs the loop runs 3 times with batches of 25, 25 and 10. For exactly 50 packs it
            // also runs 3 times, but the third GetRange(50, 0) is empty and the Count check below
            // drops it.
            for (int i = 0; i <= totalBinaryPacks / upperLimit ; i++)
            {
                BinaryPacks subPacks;
                if ( totalBinaryPacks <= currentIndex + upperLimit)
                {
                    subPacks = new BinaryPacks(binaryPacks.GetRange(currentIndex, totalBinaryPacks - currentIndex));
                }
                else
                {
                    subPacks = new BinaryPacks(binaryPacks.GetRange(currentIndex, upperLimit));
                }

                currentIndex += upperLimit;

                //upload geometry binaries
                if (subPacks != null && subPacks.Count > 0)
                {
                    tasks.Add (UploadSubBinaryPacks(dataExchangeIdentifier, fullfilmentId, subPacks, exchangeData, cancellationToken));
                }
            }

            var uploadModelDataStep = ProgressStepsManager.GetProgressStep(ProgressStepId.UploadModelData);
            if (uploadModelDataStep != null)
            {
                // Each batch is one sub-step. A batch advances progress only when its task runs to
                // completion, so a faulted or cancelled batch never moves the bar.
                uploadModelDataStep.SubSteps = tasks.Count;
                foreach (var task in tasks)
                {
                    // add event to update progress for steps with estimated completion percentage
                    task.ContinueWith(t => {
                        uploadModelDataStep?.UpdateProgress();
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }

            await Task.WhenAll(tasks);

            uploadModelDataStep?.MarkAsComplete();
            
            Insights.Metrics.StopTracking("UploadBinaryPacksAsGeometries");
        }

        /// <summary>
        /// Utility method to assist with ordering API calls to adhere to both max blob size limits and request timeouts.
        /// </summary>
        /// <param name="dataExchangeIdentifier"></param>
        /// <param name="fullfilmentId"></param>
        /// <param name="subPacks"></param>
        /// <param name="exchangeData"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task UploadSubBinaryPacks(DataExchangeIdentifier dataExchangeIdentifier, string fullfilmentId,
            BinaryPacks subPacks, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            // for cancelation token support
            cancellationToken.ThrowIfCancellationRequested();

            BinaryUploadResponse binaryUploadPreSignedURLsResponse =
                await CreateBinaryPacksOnDX(dataExchangeIdentifier, fullfilmentId, subPacks.Count, cancellationToken);

            //parse responseItems
            int index = 0;
            List<System.Threading.Tasks.Task> uploadTasks = new List<System.Threading.Tasks.Task>();
            
            foreach (var responseItem in binaryUploadPreSignedURLsResponse.Binaries)
            {
                // Response items beyond the number of packs requested are ignored.
                if (index >= subPacks.Count)
                {
                    break;
                }

                BinaryPack subPack = subPacks.ElementAt(index);
                // Packs are matched to response items by position. The Id and Revision stored here
                // are what the finish request later sends for each pack, so a pack skipped here
                // has none.
                subPack.Id = responseItem.Id;
                subPack.Revision = responseItem.RevisionId;

                //upload using pre-signed url
                //DesignTranslator AP uses only 1 part to upload binaries.

                string url = responseItem.UploadUrls?.ElementAt(0); 

                // Only the first upload URL of each response item is used, so each pack goes up in
                // one part.
                uploadTasks.Add(UploadBinaryPackAtSpecifiedUrl(url, subPack,
                       exchangeData,
                       true, //this is to set geometry asset binary reference
                       cancellationToken));


                index++;
            }
            // for cancelation token support
            cancellationToken.ThrowIfCancellationRequested();

            // wait for all uploads to complete
            await Task.WhenAll(uploadTasks);

            //finish binary upload requests
            int retryFinishBinaryAssetUploadsAsync = 3;
            BinaryPacks binaryPacksWithFailedFinishUploadRequest = new BinaryPacks();
            // The first pass always runs because the counter starts at 3. Later passes run only
            // while some packs came back FAILED and the counter is still at least 0. So the
            // counter steps 3, 2, 1, 0 and allows at most four finish calls: one for every pack in
            // subPacks, then up to three retries that resend only the packs that failed.
            while ((retryFinishBinaryAssetUploadsAsync == 3)
                || (retryFinishBinaryAssetUploadsAsync >= 0 &&  !binaryPacksWithFailedFinishUploadRequest.IsNullOrEmpty()))
            {
                var binaryPacksToFinishUpload = !binaryPacksWithFailedFinishUploadRequest.IsNullOrEmpty() ? new BinaryPacks() : subPacks;

                if (!binaryPacksWithFailedFinishUploadRequest.IsNullOrEmpty())
                {
                    binaryPacksToFinishUpload.AddRange(binaryPacksWithFailedFinishUploadRequest);
                    binaryPacksWithFailedFinishUploadRequest = new BinaryPacks();
                }

                List<BinaryUploadFinishRequestItem> binaryUploadFinishRequestItemsCollection = new List<BinaryUploadFinishRequestItem>();
                foreach (BinaryPack BinaryPack in binaryPacksToFinishUpload)
                {
                    BinaryUploadFinishRequestItem binaryUploadFinishRequestItem = new BinaryUploadFinishRequestItem();
                    binaryUploadFinishRequestItem.Id = BinaryPack.Id;
                    binaryUploadFinishRequestItem.RevisionId = BinaryPack.Revision;

                    binaryUploadFinishRequestItemsCollection.Add(binaryUploadFinishRequestItem);
                }

                var binaryUploadFinishRequest = new BinaryUploadFinishRequest
                {
                    Binaries = binaryUploadFinishRequestItemsCollection
                };

                BinaryUploadFinishResponse binaryUploadFinishResponse = 
                    await GetAPI().FinishBinaryAssetUploadsAsync(dataExchangeIdentifier.CollectionId,
                        dataExchangeIdentifier.ExchangeId, fullfilmentId, binaryUploadFinishRequest, cancellationToken);

                foreach (BinaryUploadFinishResponseItem binaryUploadFinishResponseItem in binaryUploadFinishResponse.Binaries)
                {
                    if (!string.IsNullOrEmpty(binaryUploadFinishResponseItem.Status) &&
                        binaryUploadFinishResponseItem.Status.Equals("FAILED"))
                    {
                        string binaryPackIdThatFailed = binaryUploadFinishResponseItem.Id;

                        binaryPacksWithFailedFinishUploadRequest.Add(binaryPacksToFinishUpload.Where(binaryPack=>binaryPack.Id.Equals(binaryPackIdThatFailed)).FirstOrDefault());
                    }
                }

                --retryFinishBinaryAssetUploadsAsync;
            }

            // Reaching here with failures means all retries were used. Every still-failing pack id
            // goes into the exception message, each followed by ", ".
            if (!binaryPacksWithFailedFinishUploadRequest.IsNullOrEmpty())
            {
                string binaryPackIdsThatFailed = string.Empty;
                foreach (BinaryPack BinaryPack in binaryPacksWithFailedFinishUploadRequest)
                {
                    binaryPackIdsThatFailed += BinaryPack.Id + ", ";
                }
                throw new GeometryUploadException("Failed to finish binary upload request for binary packs with ids: " + binaryPackIdsThatFailed);
            }
        }

        private async Task UploadBinaryPackAtSpecifiedUrl(string url, BinaryPack binaryPack, ExchangeData exchangeData,
            bool setGeometryAssetBinaryReference, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentException("UploadBinaryPackAtSpecifiedUrlAndSetGeometryAssetBinaryReference: url provided is either null or empty");
            }

            // A pack with an in-memory buffer sends only its first BytesUsed bytes. For a
            // 1000-byte buffer with 600 used, a 600-byte copy is uploaded. A pack without a buffer
            // is sent as the contents of each asset's FilePathForGeometry file, joined in Assets
            // order.
            if (binaryPack.data?.Length > 0)
            {
                //upload the geometry binary
                if (binaryPack.data.Length == binaryPack.BytesUsed)
                {
                    await UploadBinaryToUrl(url, binaryPack.data, cancellationToken).ConfigureAwait(false);
                }
                else
                {
                    // Remove the uneccessary bytes
                    byte[] usedData = new byte[binaryPack.BytesUsed];
                    Array.Copy(binaryPack.data, usedData, binaryPack.BytesUsed);
                    await UploadBinaryToUrl(url, usedData, cancellationToken).ConfigureAwait(false);
                }

            }
            else
            {
                List<byte> data = new List<byte>();
                foreach (var assetBinary in binaryPack.Assets)
                {
                    using (FileStream fileStream = File.OpenRead(assetBinary.FilePathForGeometry))
                    {
                        byte[] byteBuffer = new byte[1024];
                        int bytesRead = 0;
                        while ((bytesRead = fileStream.Read(byteBuffer,0, byteBuffer.Length)) > 0)
                        {
                            for(int i = 0; i < bytesRead; i++)
                            {
                                data.Add(byteBuffer[i]);
                            }
                        }
                    }
                }

                byte[] dataBuffer = data.ToArray();
                await UploadBinaryToUrl(url, dataBuffer, cancellationToken).ConfigureAwait(false);
            }

            // The geometry assets are linked to the pack only after its bytes have been uploaded.
            if (setGeometryAssetBinaryReference)
            {
                SetBinaryReferenceForGeometryAssetsLinkedToBinaryPack(binaryPack, exchangeData);
            }
        }
    }
}
