/*
 * Builds a new ExchangeInfo from one of three exchange representations: an ExchangeItem, a
 * DataExchange or a DataExchangeIdentifier. Unlike the other copiers, these create a fresh object
 * rather than changing an argument. Only the name, identity, hub and last-updater fields are
 * carried over. Any ExchangeInfo property not set here keeps its default.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Insights.SessionManager;

namespace Autodesk.DataExchange.UI.Utilities;

using Core = global::Autodesk.DataExchange.Core;

/// <summary>
/// Extensions for ExchangeInfo
/// </summary>
internal static class ExchangeInfoExtensions
{
    /// <summary>
    /// Converts ExchangeItem to ExchangeInfo
    /// </summary>
    /// <returns>ExchangeInfo</returns>
    internal static ExchangeInfo FromExchangeItem(this ExchangeItem exchangeItem)
    {
        // LastModifiedBy is passed through Convert.ToString, so UpdatedBy always receives its
        // string form.
        return new ExchangeInfo
        {
            ExchangeName = exchangeItem.Name,
            ExchangeId = exchangeItem.ExchangeID,
            CollectionId = exchangeItem.ContainerID,
            HubId = exchangeItem.HubId,
            HubRegion = exchangeItem.HubRegion,
            UpdatedBy = Convert.ToString(exchangeItem.LastModifiedBy)
        };
    }

    /// <summary>
    /// Converts DataExchange to ExchangeInfo.
    /// </summary>
    /// <returns>ExchangeInfo</returns>
    internal static ExchangeInfo FromDataExchange(this Core.Models.DataExchange exchangeItem)
    {
        // This is the same mapping as FromExchangeItem, read from the DataExchange property names:
        // ExchangeTitle for the name, CollectionID for the collection and UpdatedBy for the
        // updater.
        return new ExchangeInfo
        {
            ExchangeName = exchangeItem.ExchangeTitle,
            ExchangeId = exchangeItem.ExchangeID,
            CollectionId = exchangeItem.CollectionID,
            HubId = exchangeItem.HubId,
            HubRegion = exchangeItem.HubRegion,
            UpdatedBy = Convert.ToString(exchangeItem.UpdatedBy)
        };
    }
    
    /// <summary>
    /// Converts DataExchangeIdentifier to ExchangeInfo.
    /// </summary>
    /// <returns>ExchangeInfo</returns>
    internal static ExchangeInfo FromExchangeIdentifier(this DataExchangeIdentifier identifier)
    {
        // An identifier has no name, region or updater, so those properties stay unset, and
        // callers should expect them empty.
        return new ExchangeInfo
        {
            ExchangeId = identifier.ExchangeId,
            CollectionId = identifier.CollectionId,
            HubId = identifier.HubId
        };
    }
}
