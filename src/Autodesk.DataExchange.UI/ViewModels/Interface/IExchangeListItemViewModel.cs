/*
 * Describes one row in the exchange list. It holds identifiers that locate the exchange and its
 * file, folder, project and hub, display metadata, check and selection state, and thumbnail
 * fields. The row's events hand the item or its id back to subscribers that delete, view, copy,
 * unload, update or refresh it. Other events let the row ask for selection counts across the list,
 * clear that selection or signal a check change.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.ViewModels.Interface
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IExchangeListItemViewModel : IBaseViewModel
    {
        /// <summary>
        /// This event and the view, copy and latest-details events all pass the whole item, so a
        /// handler can read any of its properties.
        /// </summary>
        event Delegates.ExchangeListItemEventHandler DeleteExchangeTrigger;
        event Delegates.AsyncArgsEventHandler SelectElementsTrigger;
        event Delegates.ExchangeListItemEventHandler ViewExchangeActionTrigger;
        event Delegates.ExchangeListItemEventHandler CopyExchangeActionTrigger;
        /// <summary>
        /// Unlike the other action events, this one passes only the exchange id string.
        /// </summary>
        event Delegates.UnloadExchangeEventHandler UnloadExchangeActionTrigger;
        event Delegates.SyncEventHandler DeleteMultipleExchangesTrigger;
        /// <summary>
        /// Lets the row query selection counts from whoever owns the list. The subscriber returns a
        /// total and fills the two out counts.
        /// </summary>
        event Delegates.ItemCountEventHandler GetSelectedItemCount;
        event Delegates.SyncEventHandler ClearSelection;
        event Delegates.SyncEventHandler ItemCheckTrigger;
        /// <summary>
        /// Awaitable. Its flag marks whether the update follows creation of the exchange.
        /// </summary>
        event Delegates.ExchangeListItemUpdateEventHandler UpdateExchangeTrigger;
        event Delegates.ExchangeListItemEventHandler GetLatestExchangeDetailsTrigger;

        string ContainerID { get; set; }
        /// <summary>
        /// CreatedDateTime and LastModifiedDate are strings, while LastModified is a DateTime.
        /// </summary>
        string CreatedDateTime { get; set; }

        string Description { get; set; }

        string ExchangeID { get; set; }

        ExchangeItem ExchangeItem { get; }
        string FileURN { get; set; }

        string FileVersion { get; set; }

        string FolderURN { get; set; }

        string FolderTitle { get; set; }

        /// <summary>
        /// IsChecked and IsSelected are separate flags, so a row can be checked without being the
        /// selected row.
        /// </summary>
        bool IsChecked { get; set; }

        bool IsSelected { get; set; }

        bool IsExchangeFromRead { get; set; }

        Guid ExternalGuid { get; set; }

        bool IsUpdateEnabled { get; set; }

        DateTime LastModified { get; set; }

        string LastModifiedBy { get; set; }

        string CreatedBy { get; set; }

        string LastModifiedDate { get; set; }

        string Name { get; set; }

        string ProjectURN { get; set; }

        void DeleteExchange();

        void UpdateExchange();

        Dictionary<string, string> Attributes { get; set; }

        string FolderPath { get; set; }

        string SchemaNamespace { get; set; }

        string HubId { get; set; }

        string HubRegion { get; set; }

        #region Properties for new DX Content list view UI
        /// <summary>
        /// Wether the exchange is outdated
        /// user will be shown an update message on the UI for this exchange
        /// </summary>
        bool IsUpdateAvailable { get; set; }

        /// <summary>
        /// Local thumbnail image file path associated againts this exchange
        /// </summary>
        string ExchangeThumbnail { get; set; }

        /// <summary>
        /// Acc Project name
        /// </summary>
        string ProjectName { get; set; }

        /// <summary>
        /// Thumbnail bitmap for exchange
        /// </summary>
        System.Windows.Media.ImageSource ExchangeThumbnailPreview { get; set; }

        /// <summary>
        /// Project type of the exchange
        /// </summary>
        ProjectType ProjectType { get; set; }


        #endregion
    }
}
