namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Output options for SVF; unlike the OBJ options, they also carry view data as floats.
    /// </summary>
    internal interface ISVFOutputOptions : IOutputOptions, IOptions
    {
        /// <summary>
        /// Gets or sets the view data.
        /// </summary>
        float[] ViewData { get; set; }

        /// <summary>
        /// Gets or sets outputFolder.
        /// </summary>
        string OutputFolder { get; set; }
    }
}
