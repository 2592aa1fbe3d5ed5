namespace Autodesk.DataExchange.Exceptions.Enums
{
    /// <summary>
    /// Enum to represent API error codes.
    /// </summary>
    public enum ApiErrorCodes
    {
        /// <summary>
        /// None is first, so it has value 0 and is the default; append new codes to keep values
        /// stable.
        /// </summary>
        None,
        CollectionNotFound,
    }
}
