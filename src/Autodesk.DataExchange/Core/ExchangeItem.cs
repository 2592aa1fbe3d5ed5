#region Namespaces
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using System;

#endregion

namespace Autodesk.DataExchange.Core
{
    /// <summary>
    /// A class which encapsulates data relevant to an exchange.
    /// </summary>
    public class ExchangeItem : IExchangeItem
    {
        #region Private Member Declarations

        /// <summary>
        /// Most setters here only skip redundant assignments and raise no change notification.
        /// FileVersion and LastModified are the only properties that notify, and they do it through
        /// the public delegates.
        /// </summary>
        private string name;
        private string description;
        private string createdBy;
        private string lastmodifiedby;
        /// <summary>
        /// LastModifiedDate is a display string kept separately from LastModified and is never
        /// derived from it. Setting one leaves the other unchanged.
        /// </summary>
        private string lastmodifieddate;
        private DateTime lastmodified;
        private bool ischecked;
        private string createdDateTime;
        private string fileVersion;

        /// <summary>
        /// An action delegate called while changing the file version
        /// </summary>
        public Action<string> UpdateExchangeVersion;
        /// <summary>
        /// An action delegate called while changing the last modified
        /// </summary>
        public Action<DateTime> UpdateLastModified;
        private string fileVersionUrn;
        #endregion

        #region Public Member Properties

        /// <summary>
        /// The internal id of the exchange.
        /// Keep this unique as it maps the SDK indexes to UI indexes.
        /// </summary>
        public Guid ExternalGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Project Identifier for the datasource
        /// </summary>
        public string ProjectURN
        {
            get;
            set;
        }

        /// <summary>
        /// File Identifier for the datasource
        /// </summary>
        public string FileURN
        {
            get;
            set;
        }

        /// <summary>
        /// Identifier for the folder to which the exchange is getting uploaded to
        /// </summary>
        public string FolderURN
        {
            get;
            set;
        }

        /// <summary>
        /// The title of the exchange that should be shown to the user when uploading
        /// </summary>
        public string FolderTitle
        {
            get;
            set;
        }

        /// <summary>
        /// The internal id of the exchange received from the exchanger
        /// </summary>
        public string ExchangeID
        {
            get;
            set;
        }

        /// <summary>
        /// Exchange collection id
        /// </summary>
        public string ContainerID
        {
            get;
            set;
        }

        /// <summary>
        /// Is this from read or merge
        /// </summary>
        public bool IsExchangeFromRead
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the exchange.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// The creation date and time of the exchange.
        /// </summary>
        public string CreatedDateTime
        {
            get
            {
                return createdDateTime;
            }

            set
            {
                if (createdDateTime != value)
                {
                    createdDateTime = value;
                }
            }
        }

        /// <summary>
        /// The file version associated with the exchange.
        /// </summary>
        public string FileVersion
        {
            //Loads exchange version
            get
            {
                return fileVersion;
            }

            //Sets explicit exchange version (Case during exchange save when file version is explicitly set and exchange version needs to be updated)
            set
            {
                if (fileVersion != value)
                {
                    // The raw URN is stored before parsing, so FileVersionURN keeps the full value
                    // even when parsing yields an empty string.
                    FileVersionURN = value;
                    fileVersion = GetFileVersion(value);
                    // The handler gets the derived form (for example "V4"), not the URN. It runs
                    // synchronously after both fields are updated.
                    if (UpdateExchangeVersion != null)
                        UpdateExchangeVersion(fileVersion);
                }
            }
        }

        /// <summary>
        /// Actual file version
        /// </summary>
        public string FileVersionURN
        {
            get
            {
                return fileVersionUrn;
            }

            set
            {
                // Setting this directly does not refresh FileVersion or call
                // UpdateExchangeVersion. Only the FileVersion setter keeps the two in step.
                fileVersionUrn = value;
            }
        }

        /// <summary>
        /// The description of the exchange.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                if (description != value)
                {
                    description = value;
                }
            }
        }

        /// <summary>
        /// The id of the user in the file who last modified this exchange.
        /// </summary>
        public string LastModifiedBy
        {
            get
            {
                return lastmodifiedby;
            }

            set
            {
                if (lastmodifiedby != value)
                {
                    lastmodifiedby = value;
                }
            }
        }

        /// <summary>
        /// The id of the user in the file who created this exchange.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return createdBy;
            }

            set
            {
                if (createdBy != value)
                {
                    createdBy = value;
                }
            }
        }

        /// <summary>
        /// Specifies the last modified date and time when this exchange was updated. 
        /// </summary>
        public DateTime LastModified
        {
            //Loads last modified time
            get
            {
                return lastmodified;
            }

            //Sets explicit last modified time
            set
            {
                // Assigning the same DateTime again does not call UpdateLastModified.
                if (lastmodified != value)
                {
                    lastmodified = value;
                    if (UpdateLastModified != null)
                        UpdateLastModified(lastmodified);
                }
            }
        }

        /// <summary>
        /// The last modified date as string shown in exchange view.
        /// </summary>
        public string LastModifiedDate
        {
            get
            {
                return lastmodifieddate;
            }

            set
            {
                if (lastmodifieddate != value)
                {
                    lastmodifieddate = value;
                }
            }
        }

        /// <summary>
        /// Specifies whether this exchange is checked(used in UI) for the merge or read operation.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return ischecked;
            }

            set
            {
                if (ischecked != value)
                {
                    ischecked = value;
                }
            }
        }

        /// <summary>
        /// Get the version of the file from the FileVersion
        /// </summary>
        /// <param name="fileVersionUrn"></param>
        /// <returns></returns>
        private string GetFileVersion(string fileVersionUrn)
        {
            // File version is an urn
            // urn:adsk.wipprod:fs.file:vf.train?version=4
            string result = string.Empty;
            // Example: "...?version=4" splits into two parts and gives "V4". A value with no '='
            // or with more than one '=' gives an empty string. The argument must be non-null.
            string[] fileversion = fileVersionUrn.Split('=');
            //checking if urn is valid
            if (fileversion.Length == 2)
                result = 'V' + fileversion[1];
            return result;
        }

        /// <summary>
        /// Specifies whether the Exchange is updated enabled for the design not completely processed
        /// </summary>
        public bool IsUpdateEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the Exchange Schema Namespace
        /// </summary>
        public string SchemaNamespace { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) logical group id
        /// </summary>
        public string HubId { get; set; }

        /// <summary>
        /// The hub (BIM360 account or ACC) region id
        /// </summary>
        public string HubRegion
        {
            get;
            set;
        }

        /// <summary>
        /// Exchange Thumnbail url path.
        /// Note: If the exchange thumbnail is missing or null, a default thumbnail will be used.
        /// </summary>
        public string ExchangeThumnail { get; set; }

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
            // Not nullable here, so an unset value is the enum's zero value rather than
            // "unspecified".
            get;
            set;
        }

        /// <summary>
        /// Flag to decide whether the control should be shown for an exchange
        /// </summary>
        public bool IsExchangeVisible { get; set; } = true;


        #endregion

    }
}
