#region Namespaces
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using System.Collections.Generic;
#endregion
namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class that represents the input for exchange operation.
    /// </summary>
    public class ExchangeInput : IExchangeInput
    {
        #region Public Member Properties

        /// <summary>
        /// Exchange title
        /// </summary>
        public string ExchangeTitle { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string ExchangeDescription { get; set; }

        /// <summary>
        /// Project Id in which file is opened
        /// </summary>
        public string ProjectID { get; set; }

        /// <summary>
        /// Folder Id in which file is opened
        /// </summary>
        public string FolderID { get; set; }

        /// <summary>
        /// Folder path of the file opened.
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Attributes for the Exchange.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) logical group id
        /// </summary>
        public string HubId { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) region id
        /// </summary>
        public string HubRegion { get; set; }

        /// <summary>
        /// Project Name of the exchange / File
        /// </summary>
        public string ProjectName
        {
            get;
            set;
        }

        /// <summary>
        /// Project Type (BIM360 or ACC) of the exchange
        /// </summary>
        public ProjectType? ProjectType
        {
            // Nullable, so null means the project type was not given. ExchangeItem.ProjectType
            // instead falls back to the enum's zero value.
            get;
            set;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs the exchange input
        /// </summary>
        public ExchangeInput()
        {
            // Initialize the attributes dictionary to avoid null references.
            this.Attributes = new Dictionary<string, string>();
        }
        #endregion
    }
}
