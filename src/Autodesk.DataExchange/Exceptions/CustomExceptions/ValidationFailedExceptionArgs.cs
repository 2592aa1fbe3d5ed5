namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    /// <summary>
    /// Context for exception message
    /// </summary>
    public enum ValidationContext 
    { 
        Create, 
        Update, 
        LoadLatest,
        DxApiValidation,
        ExchangeLoadSkipped,
        LoadExchange,
        /// <summary>
        /// This is an alias, not a new value. It compares equal to LoadExchange, and a switch
        /// cannot list both as cases.
        /// </summary>
        CustomValidation = LoadExchange // the older WPF UI's name for the host's load validation (007)
    }
}
