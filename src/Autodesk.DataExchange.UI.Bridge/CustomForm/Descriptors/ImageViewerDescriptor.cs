using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// ImageHash identifies which image to render. MaxHeight is zero until set.
    /// </summary>
    public class ImageViewerDescriptor : BaseInputDescriptor, IImageViewerDescriptor
    {
        /// <summary>
        /// Gets or sets a hex encoded value that uniquely represents an instance
        /// of an image to be rendered, such as the SHA of the image.
        /// </summary>
        public string? ImageHash { get; set; }

        /// <summary>
        /// Gets or sets the maximum height to be rendered.
        /// </summary>
        public int MaxHeight { get; set; }
        
        /// <summary>
        /// InputType is fixed to ImageViewer.
        /// </summary>
        public ImageViewerDescriptor(string id) : base(id, Enums.InputType.ImageViewer) { }
    }
}
