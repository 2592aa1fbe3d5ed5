/*
 * Gathers the delegate types that the view-model interfaces use for their events, so hosts and
 * views share one set of signatures. The shapes are parameterless, one object argument, an
 * exchange identifier or id, a list item, a project, and callbacks that return a value. Some are
 * synchronous and some return a Task the raiser can await.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Interface;

namespace Autodesk.DataExchange.UI.ViewModels
{
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public static class Delegates
    {
        #region Delegates
        /// <summary>
        /// Parameterless notification with no result, used by list-item events such as clearing the
        /// selection or rechecking items.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate void SyncEventHandler();

		/// <summary>
		/// Parameterless handler that returns a Task, so the raiser can await the subscriber's
		/// work, as the folder-loading triggers do.
		/// </summary>
		[Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
		public delegate Task AsyncEventHandler();

		/// <summary>
		/// Takes one untyped object, so the raiser and the handler must agree on what it holds.
		/// </summary>
		[Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
		public delegate void SyncArgsEventHandler(object obj);

        /// <summary>
        /// Awaitable handler that takes an object and answers with a bool. A list item's
        /// element-selection trigger uses it.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate Task<bool> AsyncArgsEventHandler(object obj);

        /// <summary>
        /// Carries the identifier of the exchange to load. The read-only browser's load trigger
        /// uses it.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate void SyncArgsLoadEventHandler(DataExchangeIdentifier dataExchangeIdentifier);

        /// <summary>
        /// Carries only the exchange id string. The unload action uses it instead of passing the
        /// whole item.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate void UnloadExchangeEventHandler(string exchangeId);

        /// <summary>
        /// Passes the list-item view model that the action applies to, such as delete, view, copy
        /// or refresh.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate void ExchangeListItemEventHandler(IExchangeListItemViewModel item);

        /// <summary>
        /// Awaitable update handler. The bool tells the subscriber whether the update started from
        /// the create-exchange flow.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate Task ExchangeListItemUpdateEventHandler(IExchangeListItemViewModel item, bool isFromCreateExchange);

        /// <summary>
        /// Hands the newly chosen ProjectInfo to subscribers.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate void UpdateProjectSelection(ProjectInfo projectInfo);

        /// <summary>
        /// The handler returns one count and, by the language's out rules, must assign
        /// fromWriteCount and fromReadCount before it returns. GetSelectedItemCount uses this
        /// shape.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate int ItemCountEventHandler(out int fromWriteCount, out int fromReadCount);

        /// <summary>
        /// The handler supplies the FolderInfo to use as the starting folder selection.
        /// </summary>
        [Obsolete("This delegate is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
        public delegate FolderInfo InitializeSelectedFolderEventHandler();
        #endregion
    }
}
