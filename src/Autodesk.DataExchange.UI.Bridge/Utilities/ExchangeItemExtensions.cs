/*
 * Copies a DataExchange onto an existing ExchangeItem, the reverse of
 * DataExchangeExtensions.FromExchangeItem, and returns the same item. Identity, file, description
 * and thumbnail fields are always copied. The remaining metadata is copied only when the exchange
 * is marked valid. For an invalid exchange those item properties keep whatever values they already
 * held. The folder title is derived from the last segment of the exchange's folder path rather
 * than copied.
 */
using Autodesk.DataExchange.Core;

namespace Autodesk.DataExchange.UI.Utilities;

using Core = global::Autodesk.DataExchange.Core;

/// <summary>
/// Extensions for ExchangeItem
/// </summary>
internal static class ExchangeItemExtensions
{
    /// <summary>
    /// Converts DataExchange to ExchangeItem.
    /// </summary>
    internal static ExchangeItem FromDataExchange(this ExchangeItem exchangeItem, 
        Core.Models.DataExchange exchange)
    {
        exchangeItem.ContainerID = exchange.CollectionID;
        exchangeItem.ExchangeID = exchange.ExchangeID;
        exchangeItem.Description = exchange.ExchangeDescription;
        exchangeItem.SchemaNamespace = exchange.SchemaNamespace;
        exchangeItem.FileURN = exchange.FileURN;
        exchangeItem.ProjectURN = exchange.ProjectURN;
        exchangeItem.Name = exchange.ExchangeTitle;
        // The format uses a 12-hour clock with an AM/PM designator, and month names follow the
        // current culture. A MinValue creation time still yields formatted text rather than an
        // empty string.
        exchangeItem.CreatedDateTime = exchange.CreateTime.ToString("MMM dd yyyy hh:mm tt");
        exchangeItem.FileVersion = exchange.FileVersionId;
        exchangeItem.ExternalGuid = exchange.ExternalGuid;
        exchangeItem.ExchangeThumnail = exchange.ExchangeThumbnail;

        if (exchange.IsValid)
        {
            // LastModifiedDate is display text: the label prefix followed by Updated in its
            // default string form.
            exchangeItem.LastModifiedDate = "Last Updated : " + exchange.Updated;
            exchangeItem.LastModified = exchange.Updated;
            exchangeItem.FolderURN = exchange.FolderURN;
            exchangeItem.FolderTitle = GetFolderNameFromFolderPath(exchange.FolderPath);
            exchangeItem.ProjectName = exchange.ProjectName;
            exchangeItem.ProjectType = exchange.ProjectType;
            exchangeItem.IsUpdateEnabled = exchange.IsUpdateAvailable;
            exchangeItem.CreatedBy = exchange.CreatedBy;
            exchangeItem.LastModifiedBy = exchange.UpdatedBy;
            exchangeItem.HubId = exchange.HubId;
            exchangeItem.HubRegion = exchange.HubRegion;
            exchangeItem.IsExchangeFromRead = exchange.IsExchangeFromRead;
            exchangeItem.IsExchangeVisible = exchange.IsExchangeVisible;
        }
        return exchangeItem;
    }

    /// <summary>
    /// Returns the name of the folder from the folder path
    /// </summary>
    private static string GetFolderNameFromFolderPath(string? folderPath)
    {
        // A null path gives an empty title.
        if (folderPath == null)
        {
            return string.Empty;
        }

        // Split always returns at least one element, so the result is the text after the last
        // slash. For example, "Project/Plans" gives "Plans", and a trailing slash gives an empty
        // string.
        var folders = folderPath.Split('/');
        return folders.LastOrDefault()!;
    }
}
