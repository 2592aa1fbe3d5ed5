using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.Geometry.Proto;
using Autodesk.GeometryUtilities.MeshAPI;
using Autodesk.GeometryUtilities.SDK;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace Autodesk.DataExchange.Geometry.BinaryPackUtils
{
    /// <summary>
    /// This is the BinaryPack Class. It holds a byte[] data which is an array of bytes and Assets. Assets are infomation regading the geoemtry in the 
    /// BinaryPack. It may have one geometry or mulitple geometries.
    /// </summary>
    internal class BinaryPack
    {
        /// <summary>
        /// 100 MB file size
        /// </summary>
        public const int MaxSize = 1024 * 1024 * 100; // 100 MB

        /// <summary>
        /// 50 MB file size
        /// </summary>
        public const int MaxAssetSize = 1024 * 1024 * 50; // 50 MB

        /// <summary>
        /// data is used to hold the assests. The first asset with be index 0. The second asset will have a starting index as the end of the first asset. And so on.
        /// </summary>
        internal byte[]? data;

        /// <summary>
        /// Gets or sets the pack id
        /// </summary>
        public string Id { get; set; }  = string.Empty;

        /// <summary>
        /// if a BinaryPack is given the size then it will by that size else it is MaxSize. MaxSize is const field.
        /// </summary>
        public long MaxSizeForBinaryPack { get; set; }

        /// <summary>
        /// returns the total size of files in the BinaryPack
        /// </summary>
        public long BytesUsed { get; private set; }

        /// <summary>
        /// Returns the number of bytes remaining until we reach the max size in the BinaryPack max size or pack size.
        /// </summary>
        public long BytesLeft { get { return MaxSizeForBinaryPack - BytesUsed; } }

        /// <summary>
        /// Revision starts empty; nothing in this class sets it.
        /// </summary>
        public string Revision { get; set; } = string.Empty;

        /// <summary>
        /// Contain all the Geometry files in the BinaryPack
        /// </summary>
        public List<PackAssetInfo> Assets { get; private set; }

        /// <summary>
        /// Constructor for class BinaryPack. This will initialize the asset information and the bytes used.
        /// </summary>
        public BinaryPack()
        {
            Assets = new List<PackAssetInfo>();
            // MaxSizeForBinaryPack and data are left unset here, so BytesLeft starts at 0.
            BytesUsed = 0;
        }

        /// <summary>
        /// Creates a BinaryPack including the PackAssetInfo sturct.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filePath"></param>
        /// <param name="numberOfBytesInFile"></param>
        public BinaryPack(string id, string filePath, long numberOfBytesInFile)
        {
            // A file larger than MaxSize gets a pack sized to that file. For example, a 150 MB
            // file gives a capacity of 150 MB and leaves 0 bytes.
            MaxSizeForBinaryPack = Math.Max( MaxSize, numberOfBytesInFile);
            // End is inclusive: a 10-byte file covers 0..9. A zero-byte file gives End -1.
            Assets = new List<PackAssetInfo>
                {
                     new PackAssetInfo() { Id = id, FilePathForGeometry = filePath, Start = 0, End = numberOfBytesInFile - 1 }
                };
            BytesUsed = numberOfBytesInFile;
        }

        /// <summary>
        /// Creates a BinaryPack including the PackAssetInfo sturct.
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="assetBytes"></param>
        public BinaryPack(AssetInfo asset, byte[] assetBytes)
        {
            // The buffer is allocated at full size up front, at least 100 MB even for a tiny
            // asset, so later adds can copy in without resizing.
            data = new byte[Math.Max(assetBytes.Length, MaxSize)];
            MaxSizeForBinaryPack = data.Length;
            Array.Copy(assetBytes, 0, data, 0, assetBytes.Length);

            Assets = new List<PackAssetInfo>
            {
                new PackAssetInfo() { Id = asset.Id, Asset = asset, Start = 0, End = (assetBytes.Length - 1)   }
            };
            BytesUsed = assetBytes.Length;
        }

        /// <summary>
        /// Gets the File Information and Add it to List BinaryPack
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filePath"></param>
        /// <param name="numberOfBytesInFile"></param>
        /// <returns></returns>
        public bool AddAsset(string id, string filePath, long numberOfBytesInFile)
        {
            // Checking first means a rejected asset leaves Assets and BytesUsed unchanged.
            if (!AssetFits(numberOfBytesInFile))
            {
                return false;
            }

            // Start is taken before BytesUsed advances, so ranges are contiguous. For example, 10
            // bytes then 5 bytes give 0..9 and 10..14, with BytesUsed 15.
            Assets.Add(new PackAssetInfo()
            {
                Id = id,
                FilePathForGeometry = filePath,
                Start = BytesUsed,
                End = BytesUsed + numberOfBytesInFile - 1
            });
            BytesUsed += numberOfBytesInFile;

            return true;
        }

        /// <summary>
        /// This function check if we have enough room total to fit the byte array assetBytes. If it does fit 
        /// we copy the bytes to datat. We then create a new PackAssetInfo to hold the info regarding the geometry. 
        /// We add the packAssetInfo to our List PackAssetInfo Assets. We then change the BytesUsed to the value of how many bytes we have used in the data array.
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="assetBytes"></param>
        /// <returns>True if the geometry fits into the BinaryPack else false</returns>
        public bool AddAsset(AssetInfo asset, byte[] assetBytes)
        {
            if (!AssetFits(assetBytes.Length))
            {
                return false;
            }

            // BytesUsed is the write offset, so the copy must happen before it is advanced. This
            // overload relies on data having been allocated by the byte-array constructor.
            Array.Copy(assetBytes, 0, data!, BytesUsed, assetBytes.Length);

            Assets.Add(new PackAssetInfo()
            {
                Id = asset.Id,
                Asset = asset,
                Start = BytesUsed,
                End = BytesUsed + assetBytes.Length - 1
            });
            BytesUsed += assetBytes.Length;

            return true;
        }

        /// <summary>
        /// This helper function checks if an asset of the given size fits in the binary pack.
        /// 1. Assets greater than 50MB are oversized and only fit into a pack with no bytes used.
        /// 2. A pack that already holds a single oversized asset accepts nothing more.
        /// 3. Otherwise the asset fits if enough bytes are left in the pack.
        /// </summary>
        /// <param name="numberOfBytes"></param>
        /// <returns>True or False if the BinaryPack fits</returns>
        public bool AssetFits(long numberOfBytes)
        {
            // An asset over 50 MB fits only an empty pack. Combined with the constructors' sizing,
            // this means it ends up alone.
            if (numberOfBytes > MaxAssetSize)
            {
                return (BytesUsed == 0);
            }

            //oversized assets cannot be packed, so we'll check if the pack has one of those.
            if (BytesUsed > MaxAssetSize && Assets.Count == 1)
                return false;

            // >= allows an exact fit: 30 MB left accepts a 30 MB asset.
            return BytesLeft >= numberOfBytes;
        }

        /// <summary>
        /// This structure holds individual asset information.
        /// </summary>
        internal class PackAssetInfo
        {
            /// <summary>
            /// Gets or sets asset Id
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Variable to hold AssetInfo
            /// </summary>
            public AssetInfo Asset { get; set; }

            /// <summary>
            /// Gets or sets string holding the file path for geometry of the asset
            /// </summary>
            public string FilePathForGeometry { get; set; }

            /// <summary>
            /// Gets or sets the start within the binary pack for the asset
            /// </summary>
            public long Start { get; set; }

            /// <summary>
            /// Gets or sets the end within the binary pack for the asset
            /// </summary>
            public long End { get; set; }

        }
    }

    /// <summary>
    /// BinaryPacks is List of BinaryPack
    /// </summary>
    internal class BinaryPacks : List<BinaryPack>
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BinaryPacks()
        {

        }

        /// <summary>
        ///  BinaryPacks constructor - from list of packs
        /// </summary>
        /// <param name="packsToAdd"></param>
        public BinaryPacks(IEnumerable<BinaryPack> packsToAdd)
        {
            AddRange(packsToAdd);
        }

        /// <summary>
        /// Reads the proto-bytes from the SDK assetInfo file
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public static byte[] ReadProtoBytes(AssetInfo asset)
        {
            byte[]? assetFileContent = null;
            if (asset.OutputPath != null)
            {
                // The file is read whole into memory. What gets packed is the wrapped message from
                // WrapBytes, not the raw file, so pack sizes count the wrapped bytes.
                using (FileStream fsSource = new FileStream(asset.OutputPath, FileMode.Open, FileAccess.Read))
                {
                    assetFileContent = new byte[fsSource.Length];
                    _ = fsSource.Read(assetFileContent, 0, (int)fsSource.Length);
                }
                return WrapBytes(assetFileContent, asset.BodyInfoList, asset.BodyInfoListFromTarget, asset);
            }
            else
                return Array.Empty<byte>();
        }

        /// <summary>
        /// Convert the binary format bytes to dx.BrepTopologicalData
        /// </summary>
        /// <param name="binaryBytes"></param>
        /// <returns>Converted BrepTopological Data</returns>
        public static BrepTopologicalData ConvertBinaryDataToBrepTopologicalData(byte[] binaryBytes)
        {
            // ParseFrom throws InvalidProtocolBufferException on bytes that are not a valid
            // message.
            return BrepTopologicalData.Parser.ParseFrom(binaryBytes);
        }


        /// <summary>
        /// Convert the binary format bytes to dx.PolygonMesh
        /// </summary>
        /// <param name="binaryBytes"></param>
        /// <returns>Converted PolygonMesh</returns>
        public static PolygonMesh ConvertBinaryDataToPolygonMesh(byte[] binaryBytes)
        {
            return PolygonMesh.Parser.ParseFrom(binaryBytes);
        }

        /// <summary>
        /// Checks if the asset exist and adds it.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filePath"></param>
        public void AddAsset(string id, string filePath)
        {
            // FileInfo.Length throws if the file does not exist, before any pack is touched.
            var fileInfo = new FileInfo(filePath);
            long numberOfBytesInFile = fileInfo.Length;
            // First fit: earlier packs are filled before a new one is created, so the order of the
            // list decides placement.
            var pack = GetPackThatFits(numberOfBytesInFile);
            if (pack is not null)
            {
                pack.AddAsset(id, filePath, numberOfBytesInFile);
                return;
            }

            // No pack fits, so this asset starts a new pack, which may be larger than MaxSize.
            Add(new BinaryPack(id, filePath, numberOfBytesInFile));
        }


        /// <summary>
        /// Adds the geometry to a BinaryPack or creates a new BindaryPack and it to the List of BinaryPacks.
        /// This version reads proto bytes from the assetInfo.OutputPath.
        /// </summary>
        /// <param name="asset"></param>
        public void AddAsset(AssetInfo asset)
        {
            byte[] assetBytes = ReadProtoBytes(asset);
            {
                // Assets without an OutputPath yield empty bytes and are skipped without adding
                // anything.
                if (assetBytes.Length > 0)
                    AddAsset(asset, assetBytes);
            }
        }

        /// <summary>
        /// Adds the geometry to a BinaryPack or creates a new BindaryPack and it to the List of BinaryPacks.
        /// This version receives proto bytes.
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="assetBytes"></param>
        public void AddAsset(AssetInfo asset, byte[] assetBytes)
        {
            var pack = GetPackThatFits(assetBytes);
            if (pack is not null)
            {
                pack.AddAsset(asset, assetBytes);
                return;
            }
            Add(new BinaryPack(asset, assetBytes));
        }

        /// <summary>
        /// Returns the first BinaryPack that the file can fit in. If none found, returns null.
        /// </summary>
        /// <param name="numberOfBytesInFile"></param>
        /// <returns></returns>
        public BinaryPack? GetPackThatFits(long numberOfBytesInFile)
        {
            // The first pack in list order that accepts the size is returned, even if a later pack
            // would fit better.
            foreach (BinaryPack pack in this)
            {
                if (pack.AssetFits(numberOfBytesInFile))
                {
                    return pack;
                }
            }

            // no pack was found
            return null;
        }

        /// <summary>
        /// Returns the first BinaryPack that the file can fit in. If none found, returns null.
        /// </summary>
        /// <param name="assetBytes"></param>
        /// <returns></returns>
        public BinaryPack? GetPackThatFits(byte[] assetBytes)
        {
            foreach (BinaryPack pack in this)
            {
                if (pack.AssetFits(assetBytes.Length))
                {
                    return pack;
                }
            }

            // no pack was found
            return null;
        }

        /// <summary>
        /// Counts assets across all packs, not bytes.
        /// </summary>
        internal int GetTotal()
        {
            int total = 0;
            foreach (BinaryPack pack in this)
            {
                total += pack.Assets.Count;
            }
            return total;
        }

        /// <summary>
        /// This method converts the bytes of the assetsInfo and returns 
        /// serverialized format of a brep or mesh solid.
        /// </summary>
        /// <param name="assetBytes">raw bytes for brep/mesh solid.</param>
        /// <param name="srcInfo">list of BodyInfo from source</param>
        /// <param name="srcInfoFromTarget">list of BodyInfo from target (if present)</param>
        /// <param name="asset">the SDK asset</param>
        /// <returns>serialized brep solid or mesh solid</returns>
        private static byte[] WrapBytes(byte[]? assetBytes, List<BodyInfo>? srcInfo, List<BodyInfo>? srcInfoFromTarget, AssetInfo asset)
        {
            // A Mesh geometry takes its polygon styles from the asset itself, and body info is
            // ignored.
            if (asset.Geometry is Mesh)
            {
                return new PolygonMesh
                {
                    AngularTolerance = -1,
                    LinearTolerance = -1,
                    ParaTolerance = -1,
                    Orientation = MeshOrientation.CounterClockwise,
                    Tritonmesh = Google.Protobuf.ByteString.CopyFrom(assetBytes),
                    PolygonStyles = IdSetSetConverter.ToDxIdSetSet(asset.PolygonStySetSet),
                    PolygonStyleIndex = { asset.PolygonStyleIndex }
                }.ToByteArray();
            }

            // The first body's type decides the whole asset, so srcInfo must be non-null and
            // non-empty on this path.
            if (srcInfo[0].Type == BodyType.Mesh)
            {
                var polygonStylesToAdd = new IdSetSet();
                var polygonStyleIndexToAdd = new MapField<ulong, ulong>();

                // Body info from the target, when present, takes precedence over the source for
                // styles.
                if (srcInfoFromTarget != null)
                {
                    ProtoUtils.GetPolygonStylesAndMap(srcInfoFromTarget, polygonStylesToAdd, polygonStyleIndexToAdd);
                }
                else
                {
                    ProtoUtils.GetPolygonStylesAndMap(srcInfo, polygonStylesToAdd, polygonStyleIndexToAdd);
                }

                return new PolygonMesh
                {
                    AngularTolerance = -1,
                    LinearTolerance = -1,
                    ParaTolerance = -1,
                    Orientation = MeshOrientation.CounterClockwise,
                    Tritonmesh = Google.Protobuf.ByteString.CopyFrom(assetBytes),
                    PolygonStyles = polygonStylesToAdd,
                    PolygonStyleIndex = { polygonStyleIndexToAdd }
                }.ToByteArray();
            }

            // The brep path always reads styles from srcInfo; srcInfoFromTarget is not consulted
            // here.
            var styles = ProtoUtils.GetSubEntityStylesFromListOfBodyInfo(srcInfo);

            return new BrepTopologicalData
            {
                AngularTolerance = 0.0000001,
                Body = Google.Protobuf.ByteString.CopyFrom(assetBytes),
                LinearTolerance = 0.000001,
                ParaTolerance = 0.00000001,
                SourceGeometryType = SourceGeometryTypeEnum.KSourceGeometryTypeBrepSolid,
                SubEntityStyles = styles
            }.ToByteArray();
        }
    }
}
