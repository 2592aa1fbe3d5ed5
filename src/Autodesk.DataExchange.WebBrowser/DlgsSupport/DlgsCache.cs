/*
 * Serves files from .dlgs zip archives out of memory, keyed by the host part of a request URL. On
 * the first request for a host, GetStream reads the whole archive from the executing assembly's
 * folder into the shared static map of entry names to bytes, and later requests reuse it until
 * ReleaseCache removes it. StreamFromFile does the lookup of one file within one cached archive.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace Autodesk.DataExchange.WebBrowser.DlgsSupport
{
    /// <summary>
    /// Keeps a memory representation of THE content in a DLGS file.
    /// </summary>
    internal class DlgsCache
    {
        internal static Stream GetStream(string url, out string filename)
        {
            ConcurrentDictionary<string, byte[]> zipFile;
            var uri = new Uri(url);
            // The host names both the archive and the cache key: for a URL whose host is abc, the
            // file is abc.dlgs next to the assembly and the key is ABC.
            var dlgZipKey = uri.Host.ToUpper();
            filename = uri.AbsolutePath;

            if(sZipFiles.TryGetValue(dlgZipKey, out zipFile))
            {
                // if we have it, return the stream
                return StreamFromFile(uri.AbsolutePath, zipFile);
            }

            // create a new item
            zipFile = new ConcurrentDictionary<string, byte[]>(CaseInsensitiveEqualityComparer.Instance);
            var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var zipPath = Path.Combine(directory, uri.Host + DLGS_EXT);
            // With no archive on disk an empty dictionary is still cached, so later requests for
            // that host return null without touching the disk again until ReleaseCache.
            if (File.Exists(zipPath))
            {
                using (var archive = new ZipArchive(File.OpenRead(zipPath), ZipArchiveMode.Read))
                {
                    foreach (var entry in archive.Entries)
                    {
                        using (var entryStream = entry.Open())
                        using (var ms = new MemoryStream())
                        {
                            entryStream.CopyTo(ms);
                            // Backslashes become forward slashes so entry names match
                            // slash-separated URL paths; a repeated entry name overwrites the
                            // earlier bytes.
                            zipFile[entry.FullName.Replace('\\', '/')] = ms.ToArray();
                        }
                    }
                }
            }

            // after we fully built it, let's add it
            sZipFiles.AddOrUpdate(dlgZipKey, zipFile, (key, val) => { return zipFile; });
            // return the results
            return StreamFromFile(uri.AbsolutePath, zipFile);
        }

        internal static Stream StreamFromFile(string path, ConcurrentDictionary<string, byte[]> zipFile)
        {
            // URL paths start with '/' but entry names don't, so /css/a.css is looked up as
            // css/a.css, ignoring case; a hit gets a new read-only MemoryStream over the cached
            // array.
            path = path.TrimStart('/');
            byte[] value;
            if (zipFile.TryGetValue(path, out value))
                return new MemoryStream(value, false);
            return null;
        }

        internal static void ReleaseCache(string zipKey)
        {
            try
            {
                zipKey = zipKey.ToUpper();
                ConcurrentDictionary<string, byte[]> zipFile;
                if (sZipFiles.TryRemove(zipKey, out zipFile))
                    zipFile.Clear();
            }
            catch
            {
                // we are releasing the cache so it is ok to ignore any errors.
                return;
            }
        }

        private static ConcurrentDictionary<string, ConcurrentDictionary<string, byte[]>> sZipFiles = new ConcurrentDictionary<string, ConcurrentDictionary<string, byte[]>>(CaseInsensitiveEqualityComparer.Instance);
        private static readonly string DLGS_EXT = ".dlgs";
    }
}
