using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Threading;
using System.Drawing;
using System.IO;

namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// Utilities class for helper methods
    /// </summary>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public class Utilities
    {
        #region public member variables

        /// <summary> The dispatcher to invoke the UI thread.</summary>
        public Dispatcher ParentWindowDispatcher { get; set; } = null;


        /// <summary>
        /// Provides the reference to Parent View Model
        /// </summary>
        public IParentViewModel ParentViewModel { get; set; } = null;

        /// <summary>
        /// The name of the current Revit file
        /// </summary>
        public string RevitFileName { get; set; }

        /// <summary> The logged in User Account.</summary>
        public UserAccount UserAccount { get; set; }

        /// <summary>
        /// Gets or sets the name of the View.
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// Gets or sets the ApplicationMode
        /// </summary>
        public ApplicationMode ApplicationMode { get; set; }


        public ApplicationRegistry ApplicationRegistry { get; private set; }

        #endregion

        #region constructors

        /// <summary>
        /// ApplicationMode starts as Unknown until a caller sets it; ApplicationRegistry must be
        /// non-null when SaveExchangeThumbnail runs.
        /// </summary>
        public Utilities(ApplicationRegistry applicationRegistry)
        {
            ApplicationRegistry = applicationRegistry;
            ApplicationMode = ApplicationMode.Unknown;
        }

        #endregion


        #region public methods

        internal string SaveExchangeThumbnail(string applicationBasePath, string exchangeId, Image image)
        {
            // Resolved before the try, so a missing ILogger registration throws to the caller
            // instead of being logged.
            ILogger logger = ApplicationRegistry.container.GetRequiredService<ILogger>();
            string exchangeThumbnailFolderPath = Path.Combine(applicationBasePath, "ExchangesThumbnail");
            // Example: base "C:\App" and id "abc" give "C:\App\ExchangesThumbnail\abc.bmp".
            string thumbnailFilePath = Path.Combine(exchangeThumbnailFolderPath, exchangeId + ".bmp");
            try
            {
                if (image == null)
                {
                    // The path is returned even when nothing is saved, so callers must check the
                    // file exists before loading it.
                    return thumbnailFilePath;
                }
                // CreateDirectory also succeeds when the folder exists; this check only skips the
                // call.
                if (!Directory.Exists(exchangeThumbnailFolderPath))
                {
                    Directory.CreateDirectory(exchangeThumbnailFolderPath);
                }

                // Image.Save(string) writes in the image's raw format, or PNG if that has no
                // encoder, so the content may not match the .bmp extension.
                image.Save(thumbnailFilePath);
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown; the path is still returned, so the caller
                // cannot tell a failed save.
                logger.Error(ex);
            }

            return thumbnailFilePath;
        }
        #endregion
    }
}
