#region Namespaces
using Autodesk.DataExchange.Core.Interface;
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Filter Exchanges by a filter string.
    /// </summary>
    public class ExchangeSearchFilter : IExchangeSearchFilter
    {
        /// <summary>
        /// Gets the Exchange Project Urn.
        /// </summary>
        public string ProjectUrn { get; set; }

        /// <summary>
        /// Gets the Exchange Folder Urn.
        /// </summary>
        public string FolderUrn { get; set; }

        /// <summary>
        /// Gets the Exchange Name.
        /// </summary>
        public string ExchangeName { get; set; }

        /// <summary>
        /// Gets the Exchange CollectionId.
        /// </summary>
        public string CollectionId { get; set; }

        /// <summary>
        /// SearchId for caching(GenericRestAPI lib).
        /// </summary>
        internal string SearchId { get; set; }
    }
}
