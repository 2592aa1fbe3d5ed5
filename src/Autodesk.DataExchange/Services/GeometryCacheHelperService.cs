using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Assets;

namespace Autodesk.DataExchange.Services
{
    /// <summary>
    /// Keeps downloaded binaries, and the geometry files taken out of them, in the user's workspace geometry folder
    /// (one sub folder per exchange).
    /// </summary>
    internal class GeometryCacheHelperService : IGeometryCacheHelper
    {
        /// <summary>
        /// Extension of the cached binary of a binary asset.
        /// </summary>
        internal const string BinaryFileExtension = ".bin";

        /// <summary>
        /// Gets the cached geometry file of a geometry asset, or null when it is not cached.
        /// </summary>
        public string GetGeometryFileForGeometryAsset(GeometryAsset asset, string workSpaceUserGeometryPath, string directory = "")
        {
            // A missing asset or id returns null rather than throwing.
            if (asset == null || string.IsNullOrEmpty(asset.Id))
            {
                return null;
            }

            // When the nested geometry or its extension is null, the file name is just the id.
            var fileName = asset.Id + asset.Geometry?.Geometry?.FileExtension;
            // A null directory is treated as empty, and Path.Combine then skips it. A rooted
            // directory replaces the workspace path.
            return GetExistingFile(Path.Combine(workSpaceUserGeometryPath, directory ?? string.Empty, fileName));
        }

        /// <summary>
        /// Gets the cached binary of a binary asset, or null when it is not cached.
        /// </summary>
        public string GetBinaryFileForBinaryAsset(string binaryassetId, string workSpaceUserGeometryPath, string directory = "")
        {
            if (string.IsNullOrEmpty(binaryassetId))
            {
                return null;
            }

            // The cached binary is named id + ".bin".
            return GetExistingFile(Path.Combine(workSpaceUserGeometryPath, directory ?? string.Empty, binaryassetId + BinaryFileExtension));
        }

        /// <summary>
        /// Saves geometry bytes as file "fileName + format" in the given directory of the workspace geometry folder.
        /// </summary>
        /// <returns>Path of the saved file.</returns>
        public Task<string> SaveGeometryBinaryAsFileAtSpecifiedDirectory(byte[] binary, string fileName, string format,
            string workSpaceUserGeometryPath, CancellationToken cancellationToken, string directory = "")
        {
            return SaveBinaryAsFileAsync(binary, Path.Combine(workSpaceUserGeometryPath, directory ?? string.Empty), fileName, format, cancellationToken);
        }

        /// <summary>
        /// Saves bytes as file "fileName + extension" in the given folder, creating the folder when needed.
        /// </summary>
        /// <returns>Path of the saved file.</returns>
        public async Task<string> SaveBinaryAsFileAsync(byte[] binary, string path, string fileName, string extension, CancellationToken cancellationToken)
        {
            if (binary == null)
            {
                throw new ArgumentNullException(nameof(binary));
            }

            // Checked before the folder or file is created, so a cancelled call leaves nothing
            // behind.
            cancellationToken.ThrowIfCancellationRequested();
            Directory.CreateDirectory(path);
            var filePath = Path.Combine(path, fileName + extension);
            // FileMode.Create overwrites an existing file. FileShare.None keeps other handles out
            // while writing.
            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
            {
                try
                {
                    await stream.WriteAsync(binary, 0, binary.Length, cancellationToken).ConfigureAwait(false);
                    await stream.FlushAsync(cancellationToken).ConfigureAwait(false);
                }
                catch
                {
                    // The stream is closed before deleting, because the open handle blocks
                    // deletion. A partial file never stays after a failure or cancellation.
                    stream.Dispose();
                    File.Delete(filePath);
                    throw;
                }
            }

            return filePath;
        }

        /// <summary>
        /// Reads the bytes from start to end (both included) of a file, as a binary reference locates an asset in a binary pack.
        /// </summary>
        public async Task<byte[]> FetchBinaryFromRangeAsync(uint start, uint end, string filePath)
        {
            // The range is inclusive, so start equal to end reads one byte.
            if (end < start)
            {
                throw new ArgumentOutOfRangeException(nameof(end), "The end of the range is before its start.");
            }

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 81920, true))
            {
                // A start at or past the end of the file gives an empty array.
                if (start >= stream.Length)
                {
                    return Array.Empty<byte>();
                }

                // The long arithmetic keeps end - start + 1 from wrapping in uint when end is
                // uint.MaxValue. For example, start 10, end 19 and a 15-byte file give min(10, 5)
                // = 5 bytes.
                var length = (int)Math.Min((long)end - start + 1, stream.Length - start);
                var bytes = new byte[length];
                stream.Seek(start, SeekOrigin.Begin);
                var read = 0;
                while (read < length)
                {
                    // ReadAsync may return fewer bytes than asked for, so this loops. If the file
                    // ends early, the array keeps its full length with trailing zeros.
                    var count = await stream.ReadAsync(bytes, read, length - read).ConfigureAwait(false);
                    if (count == 0)
                    {
                        break;
                    }

                    read += count;
                }

                return bytes;
            }
        }

        private static string GetExistingFile(string filePath)
        {
            return File.Exists(filePath) ? filePath : null;
        }
    }
}
