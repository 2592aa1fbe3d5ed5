using System.Threading.Tasks;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Interface
{
    internal interface IGeometryCacheHelper
    {
        string GetGeometryFileForGeometryAsset(GeometryAsset asset, string workSpaceUserGeometryPath, string directory = "");
        string GetBinaryFileForBinaryAsset(string binaryassetId, string workSpaceUserGeometryPath, string directory = "");
        Task<string> SaveGeometryBinaryAsFileAtSpecifiedDirectory(byte[] binary, string fileName, string format,
            string workSpaceUserGeometryPath, System.Threading.CancellationToken cancellationToken, string directory = "");
        Task<string> SaveBinaryAsFileAsync(byte[] binary, string path, string fileName, string extension, System.Threading.CancellationToken cancellationToken);
        Task<byte[]> FetchBinaryFromRangeAsync(uint start, uint end, string filePath);
    }
}
