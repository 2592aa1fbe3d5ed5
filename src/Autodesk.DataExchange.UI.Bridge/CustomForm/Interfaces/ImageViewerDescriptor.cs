namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Extends the base InputDescriptor to add image viewer specific properites.
    /// </summary>
    public interface IImageViewerDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Image Hash
        /// </summary>
        public string ImageHash { get; set; }

        /// <summary>
        /// Max Height
        /// </summary>
        public int MaxHeight { get; set; }
    }
}
