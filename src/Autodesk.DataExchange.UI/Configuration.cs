using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.UI.Core;
using System;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Providing some useful property to Configure the Data Exchange UI
    /// </summary>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public class Configuration
    {
        /// <summary>
        /// Default constructor for the Configuration class
        /// </summary>
        public Configuration()
        {
        }

        /// <summary>
        /// Returns the FeedBack URL
        /// </summary>
        public string FeedBackURL { get; set; }

        /// <summary>
        /// Returns the LogLevel
        /// </summary>
        public LogLevel LogLevel { get; set; }

        /// <summary>
        /// Returns the connector version information
        /// </summary>
        public Func<Task<ConnectorVersionInfo>> ConnectorLatestVersionInfoCallback { get; set; }       
    }
}
