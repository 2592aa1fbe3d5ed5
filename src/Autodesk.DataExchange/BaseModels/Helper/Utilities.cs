/*
 * Saves an exchange thumbnail under the application base path; for example, base C:\App and id e1
 * give C:\App\ExchangesThumbnail\e1.bmp on Windows.
 */
using System;
using System.Drawing;
using System.IO;
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.BaseModels.Helper
{
    internal static class Utilities
    {
        internal static string SaveExchangeThumbnail(string applicationBasePath, string exchangeId, Image image, ILogger logger)
        {
            var thumbnailFolder = Path.Combine(applicationBasePath, "ExchangesThumbnail");
            string thumbnailPath = Path.Combine(thumbnailFolder, $"{exchangeId}.bmp");
            try
            {
                // The path is returned even when no image is given or saving fails, so it does not
                // prove a file exists. Errors are logged, not thrown.
                if (image == null) return thumbnailPath;
                if (!Directory.Exists(thumbnailFolder))
                    Directory.CreateDirectory(thumbnailFolder);
                image.Save(thumbnailPath);
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
            return thumbnailPath;
        }
    }
}
