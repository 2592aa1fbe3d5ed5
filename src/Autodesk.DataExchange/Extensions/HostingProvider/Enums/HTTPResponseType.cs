namespace Autodesk.DataExchange.Extensions.HostingProvider.Enums
{
    /// <summary>
    /// How the body of an HTTP response is read.
    /// </summary>
    internal enum HTTPResponseType
    {
        /// <summary>
        /// Value 0, so also the default; reordering members renumbers them.
        /// </summary>
        ReadAsString,
        ReadAsStream,
        ReadAsBytes,
    }
}
