#region Namespaces

using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Represents a data exchange  entity with its associated metadata.
    /// </summary>
    public class DataExchange : IDataExchange
    {
        #region Public Member Properties
        /// <summary>
        /// Get or set the project URN to which the exchange is attached
        /// </summary>
        public string ProjectURN { get; set; }

        /// <summary>
        /// Gets or sets the file URN for the Exchange
        /// </summary>
        public string FileURN { get; set; }

        /// <summary>
        /// Gets or sets the folder URN for the Exchange
        /// </summary>
        public string FolderURN { get; set; }

        /// <summary>
        /// Gets or sets the create time for the Exchange
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Gets or sets the File Version for the Exchange
        /// </summary>
        public string FileVersionId { get; set; }

        /// <summary>
        /// Gets or sets the Exchange Unique ID
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// Gets or sets the Exchange Collection ID
        /// </summary>
        public string CollectionID { get; set; }

        /// <summary>
        /// Gets or sets the Exchange Name
        /// </summary>
        public string ExchangeTitle { get; set; }

        /// <summary>
        /// Gets or sets the Exchange Description
        /// </summary>
        public string ExchangeDescription { get; set; }

        /// <summary>
        /// Gets or sets the Exchange Created By User
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the exchange updated by User
        /// </summary>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the Exchange Updated Time
        /// </summary>
        public DateTime Updated { get; set; }

        /// <summary>
        /// Gets or sets flag value to check Read exchange or not
        /// </summary>
        public bool IsExchangeFromRead { get; set; }

        /// <summary>
        /// Gets or sets the attributes for the Exchange.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Gets or sets the complate file path along with exchange name
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Unique Guid to identify an exchange
        /// </summary>
        public Guid ExternalGuid { get; set; }

        /// <summary>
        /// Specifies the Exchange schema namespace
        /// </summary>
        public string SchemaNamespace { get; set; }

        /// <summary>
        /// Is exchange updatable?
        /// i.e., ExchangeVersion != FileVersionId
        /// </summary>
        public bool IsUpdateAvailable { get; set; }

        /// <summary>
        /// DataExchange validity check
        /// If exchange is valid - true
        /// else - false
        /// </summary>
        public bool IsValid { get; set; } = true;

        /// <summary>
        /// The hub (BIM360 account or ACC) logical group id
        /// </summary>
        public string HubId { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) region id
        /// </summary>
        public string HubRegion { get; set; }

        /// <summary>
        /// Exchange Thumnbail url path.
        /// Note: If the exchange thumbnail is missing or null, a default thumbnail will be used.
        /// </summary>
        public string ExchangeThumbnail { get; set; }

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
        public ProjectType ProjectType
        {
            get;
            set;
        }

        /// <summary>
        /// Flag to decide whether the control should be shown for an exchange
        /// </summary>
        public bool IsExchangeVisible { get; set; } = true;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExchange"/> class.
        /// </summary>
        public DataExchange()
        {
            // Initialize the attributes dictionary to avoid null references.
            this.Attributes = new Dictionary<string, string>();
        }

        #region Overrides

        /// <summary>
        /// compare data exchange objects if they are same
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality ignores HubId, HubRegion, CreatedBy, ProjectName, ProjectType,
            // ExchangeThumbnail, IsUpdateAvailable and IsExchangeVisible. Two exchanges that
            // differ only in those fields are equal. Every other non-DateTime string compares
            // ignoring case.
            bool res = false;
            DataExchange compareValue = obj as DataExchange;
            if (compareValue != null)
            {
                res = string.Equals(this.ProjectURN, compareValue.ProjectURN, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.FileURN, compareValue.FileURN, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.FolderURN, compareValue.FolderURN, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.FileVersionId, compareValue.FileVersionId, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.ExchangeID, compareValue.ExchangeID, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.CollectionID, compareValue.CollectionID, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.ExchangeTitle, compareValue.ExchangeTitle, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.ExchangeDescription, compareValue.ExchangeDescription, StringComparison.InvariantCultureIgnoreCase);
                res &= string.Equals(this.UpdatedBy, compareValue.UpdatedBy, StringComparison.InvariantCultureIgnoreCase);
                res &= this.IsValid == compareValue.IsValid;
                res &= this.IsExchangeFromRead == compareValue.IsExchangeFromRead;
                // DateTime.Equals compares ticks only and ignores Kind. A UTC value and a local
                // value with the same ticks are therefore equal.
                res &= this.CreateTime.Equals(compareValue.CreateTime);
                res &= this.Updated.Equals(compareValue.Updated);
                res &= string.Equals(this.FolderPath, compareValue.FolderPath, StringComparison.InvariantCultureIgnoreCase);
                res &= Object.Equals(this.ExternalGuid, compareValue.ExternalGuid);
                res &= string.Equals(this.SchemaNamespace, compareValue.SchemaNamespace, StringComparison.InvariantCultureIgnoreCase);
                // Both Attributes must be non-null, or SequenceEqual throws. Pairs are compared in
                // enumeration order, so the same entries added in a different order may compare
                // unequal.
                res &= Attributes.SequenceEqual(compareValue.Attributes);
            }

            return res;
        }

        /// <summary>
        /// Get Hash Code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Only ExchangeID, FileVersionId and ProjectURN are hashed, with the same
                // ignore-case comparer Equals uses, so equal objects hash alike. Null hashes like
                // an empty string, which only adds collisions.
                int hash = StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.ExchangeID ?? string.Empty);
                // With unchecked, multiplying by 31 wraps on overflow instead of throwing.
                hash = (hash * 31) + StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.FileVersionId ?? string.Empty);
                hash = (hash * 31) + StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.ProjectURN ?? string.Empty);
                return hash;
            }
        }

        /// <summary>
        /// Gets the exchange version.
        /// </summary>
        /// <returns></returns>
        public int GetExchangeVersion()
        {
            // Versions start with 1
            int versionId = 1;
            try
            {
                // FileVersionId is expected to hold exactly one '=' before an integer. For
                // example, "x?version=3" splits into two tokens and yields 3. No '=' or several,
                // or a non-integer tail, keeps 1, while 0 or a negative number is returned as
                // parsed. A null FileVersionId throws here and also ends as 1.
                string[] versionTokens = this.FileVersionId.Split('=');
                if (versionTokens.Length == 2)
                {
                    if (int.TryParse(versionTokens[1], out int version))
                    {
                        versionId = version;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only written to the console, and the caller still receives 1.
                Console.Write(ex);
            }
            return versionId;
        }
        #endregion
    }
}
