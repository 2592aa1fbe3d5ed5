namespace Autodesk.DataExchange.ProgressManager.Enums
{
    /// <summary>
    /// String constants representing progress step identifiers used throughout the DataExchange system.
    /// </summary>
    public static class ProgressStepId
    {
        /// <summary>
        /// Gets the step identifier for exchange preparation.
        /// </summary>
        public static readonly string PrepareExchange = "PrepareExchange";
        
        /// <summary>
        /// Gets the step identifier for model translation.
        /// </summary>
        public static readonly string TranslateModel = "TranslateModel";
        
        /// <summary>
        /// Gets the step identifier for uploading model data.
        /// </summary>
        public static readonly string UploadModelData = "UploadModelData";
        
        /// <summary>
        /// Gets the step identifier for finalizing exchange.
        /// </summary>
        public static readonly string FinalizeExchange = "FinalizeExchange";
        
        /// <summary>
        /// Gets the step identifier for fetching exchange details.
        /// </summary>
        public static readonly string FetchExchange = "FetchExchange";
        
        /// <summary>
        /// Gets the step identifier for downloading exchange data.
        /// </summary>
        public static readonly string DownloadExchangeData = "DownloadExchangeData";
        
        /// <summary>
        /// Gets the step identifier for loading exchange into host application.
        /// </summary>
        public static readonly string LoadExchange = "LoadExchange";
    }
}
