using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.ViewModels.Helpers
{
    /// <summary>
    /// class to hold information about user pref for current plugin
    /// </summary>
    class UserPrefInfo
    {
        /// <summary>
        /// Loggedin User id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// DX settings coming from user preference file for current plugin.
        /// </summary>
        public Dictionary<string, string> UserPrefSettings { get; set; }
    }
}
