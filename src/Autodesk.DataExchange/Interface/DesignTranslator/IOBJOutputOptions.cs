namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Output options for OBJ files; OutputFolder is where the produced files go.
    /// </summary>
    internal interface IOBJOutputOptions : IOutputOptions, IOptions
    {
        /// <summary>
        /// The directory path where the output files will be produced.
        /// </summary>
        public string OutputFolder { get; set; }
    }
}
