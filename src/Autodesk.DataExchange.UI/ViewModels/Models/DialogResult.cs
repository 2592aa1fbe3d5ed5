namespace Autodesk.DataExchange.UI.ViewModels.Models
{
    /// <summary>
    /// Dialog Result Model
    /// </summary>
    class DialogResult
    {
        /// <summary>
        /// This will store the result of selection from UI windows.
        /// </summary>
        public bool? Result { get; set; }

        /// <summary>
        /// This will store the connector UI window handle.
        /// </summary>
        public int ConnectorUIWindowHandle { get; set; }
    }
}
