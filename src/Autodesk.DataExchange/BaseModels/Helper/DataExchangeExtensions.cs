/*
 * Refreshes an existing DataExchange model in place from service ExchangeDetails and returns the
 * same instance, so calls can be chained. Unlike CreateExchangeAsync, it takes the hub ID, hub
 * region and project name from the details rather than from an input.
 */
using System.Linq;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Models;

namespace Autodesk.DataExchange.BaseModels.Helper
{
    internal static class DataExchangeExtensions
    {
        internal static Core.Models.DataExchange FromExchangeDetails(this Core.Models.DataExchange dataExchange, ExchangeDetails exchangeDetails, bool includeUpdates = true)
        {
            // ToDictionary gives the model its own copy of the attributes, so later changes to
            // exchangeDetails don't reach it; a duplicate key throws.
            dataExchange.Attributes = exchangeDetails.Attributes.ToDictionary(n => n.Key, n => n.Value);
            dataExchange.CollectionID = exchangeDetails.CollectionID;
            dataExchange.CreatedBy = exchangeDetails.CreatedBy;
            dataExchange.CreateTime = exchangeDetails.CreatedTime;
            dataExchange.ExchangeID = exchangeDetails.ExchangeID;
            dataExchange.ExchangeTitle = exchangeDetails.DisplayName;
            dataExchange.FileURN = exchangeDetails.FileUrn;
            dataExchange.FolderPath = exchangeDetails.FolderPath;
            dataExchange.FolderURN = exchangeDetails.FolderUrn;
            dataExchange.HubId = exchangeDetails.HubId;
            dataExchange.HubRegion = exchangeDetails.HubRegion;
            dataExchange.ProjectName = exchangeDetails.ProjectName;
            dataExchange.ProjectType = exchangeDetails.ProjectType;
            dataExchange.ProjectURN = exchangeDetails.ProjectUrn;
            dataExchange.SchemaNamespace = exchangeDetails.SchemaNamespace;
            // With includeUpdates false, the model keeps its current file version, update time and
            // updater, and only the other fields are refreshed.
            if (includeUpdates)
            {
                dataExchange.FileVersionId = exchangeDetails.FileVersionUrn;
                dataExchange.Updated = exchangeDetails.LastModifiedTime;
                dataExchange.UpdatedBy = exchangeDetails.LastModifiedBy;
            }
            return dataExchange;
        }
    }
}
