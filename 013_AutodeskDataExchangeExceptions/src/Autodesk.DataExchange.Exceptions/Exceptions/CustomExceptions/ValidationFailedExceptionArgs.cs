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
        LoadExchange
    }
}
