/*
 * Copies the fields of an ExchangeItem onto an existing DataExchange, changes it in place and
 * returns the same instance. Most fields map one-to-one, and a few take different names, such as
 * ContainerID to CollectionID and Name to ExchangeTitle. Validity and creation time are not copied
 * but derived from whether the folder URN, creation time string and hub id are present.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.UI.Utilities;

using Core = global::Autodesk.DataExchange.Core;

internal static class DataExchangeExtensions
{
    internal static Core.Models.DataExchange FromExchangeItem(this Core.Models.DataExchange exchange, ExchangeItem exchangeItem)
    {
        exchange.CollectionID = exchangeItem.ContainerID;
        exchange.ExchangeID = exchangeItem.ExchangeID;
        exchange.ExchangeDescription = exchangeItem.Description;
        exchange.ExternalGuid = exchangeItem.ExternalGuid;
        exchange.SchemaNamespace = exchangeItem.SchemaNamespace;
        exchange.FileURN = exchangeItem.FileURN;
        exchange.ProjectURN = exchangeItem.ProjectURN;
        exchange.ExchangeTitle = exchangeItem.Name;
        exchange.FileVersionId = exchangeItem.FileVersion;
        exchange.Updated = exchangeItem.LastModified;
        exchange.FolderURN = exchangeItem.FolderURN;
        exchange.ProjectName = exchangeItem.ProjectName;
        exchange.IsUpdateAvailable = exchangeItem.IsUpdateEnabled;
        exchange.CreatedBy = exchangeItem.CreatedBy;
        exchange.UpdatedBy = exchangeItem.LastModifiedBy;
        exchange.HubId = exchangeItem.HubId;
        exchange.HubRegion = exchangeItem.HubRegion;
        exchange.IsExchangeFromRead = exchangeItem.IsExchangeFromRead;
        exchange.ExchangeThumbnail = exchangeItem.ExchangeThumnail;
        exchange.IsExchangeVisible = exchangeItem.IsExchangeVisible;

        var isFolderUrnAvailable = !string.IsNullOrEmpty(exchangeItem.FolderURN);
        var isCreateTimeAvailable = !string.IsNullOrEmpty(exchangeItem.CreatedDateTime);
        var isHubIdAvailable = !string.IsNullOrEmpty(exchangeItem.HubId);

        // An item missing any one of the three strings, for example an empty HubId, is marked
        // invalid even when every other field is filled.
        exchange.IsValid = isFolderUrnAvailable && isCreateTimeAvailable && isHubIdAvailable;
        // A missing creation time falls back to DateTime.MinValue. A string that is present but
        // unparsable makes DateTime.Parse throw.
        exchange.CreateTime = isCreateTimeAvailable ? DateTime.Parse(exchangeItem.CreatedDateTime!) : DateTime.MinValue;
        return exchange;
    }
}
