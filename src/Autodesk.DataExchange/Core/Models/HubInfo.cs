#region Namespaces
using Autodesk.DataExchange.Core.Interface;
#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class that encapsulates the hub information.
    ///
    /// Note: Class is primarily used for Hub based authentication, but should work with exchange api's as well if hub provided could have access to the project
    /// </summary>
    public class HubInfo : IHubInfo
    {
        /// <summary>
        /// Hub Identifier used in api for identifying the hub 
        /// </summary>
        public string HubId { get; set; }
        /// <summary>
        /// Hub name
        /// </summary>
        public string HubName { get; set; }

        /// <summary>
        /// Hub link
        /// </summary>
        public string Link { get; set; }
        /// <summary>
        /// Hub Region, ex: US or EMEA
        /// </summary>
        public string HubRegion { get; set; }
    }
}
