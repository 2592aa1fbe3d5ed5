namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Chromium network error number of a failed load (0 when there is none).
    /// </summary>
    public enum ErrorCodes
    {
    }
}
