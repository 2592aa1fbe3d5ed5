/*
 * Keeps per-user string settings in memory and persists the whole list through the IStorage
 * service, under the key "UserPref" in the "UserPreferences" group. The constructor loads that
 * list once. Reads and writes then reuse a remembered entry for the most recent user. Every write
 * that changes a value saves the full list back.
 */
using Autodesk.DataExchange.UI.ViewModels.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.UI.ViewModels.Models;
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.UI.ViewModels.Helpers
{
    internal class UserPrefCached : IUserPrefCached
    {
        #region constructor 

        public UserPrefCached(ApplicationRegistry applicationRegistry)
        {
            ApplicationRegistry = applicationRegistry;
            // Resolved from the registry's container; GetRequiredService throws if no IStorage is
            // registered.
            cache = ApplicationRegistry.container.GetRequiredService<IStorage>();
            userPref = cache.Get<List<UserPrefInfo>>("UserPref", UserPrefCachedGroup, true);

            // When nothing is stored yet, an empty list is used, so later lookups and appends need
            // no null checks.
            if (userPref == null)
            {
                userPref = new List<UserPrefInfo>();
            }
        }
        #endregion

        #region properties 
        public ApplicationRegistry ApplicationRegistry { get; private set; }

        #endregion

        #region public methods 

        public string GetUserPrefValue(string key, string userid)
        {
            // The last matched user's entry is reused. A different userid starts a fresh search of
            // the list, and when no entry matches the remembered entry becomes null.
            if (userPrefInfo == null || !string.Equals(userPrefInfo.UserId, userid))
            {
                userPrefInfo = userPref.Where(x => string.Equals(x.UserId, userid)).FirstOrDefault();
            }
            if (userPrefInfo != null && !string.IsNullOrEmpty(key) && userPrefInfo.UserPrefSettings.ContainsKey(key))
            {
                return userPrefInfo.UserPrefSettings[key];
            }
            // An unknown user, an empty key and a missing key all give an empty string rather than
            // null.
            return string.Empty;
        }

        public void WriteSettinginUserPref(string key, string value, string userid)
        {
            if (userPrefInfo == null || !string.Equals(userPrefInfo.UserId, userid))
            {
                userPrefInfo = userPref.Where(x => string.Equals(x.UserId, userid)).FirstOrDefault();
            }

            if (userPrefInfo != null)
            {
                if (userPrefInfo.UserPrefSettings.ContainsKey(key))
                {
                    // An unchanged value returns early and skips the save.
                    if (string.Equals(userPrefInfo.UserPrefSettings[key], value))
                    {
                        return;
                    }

                    userPrefInfo.UserPrefSettings[key] = value;
                }
                else
                {
                    userPrefInfo.UserPrefSettings.Add(key, value);
                }
            }
            else
            {
                // A user's first setting creates their entry holding just this pair, which then
                // becomes the remembered entry.
                userPrefInfo = new UserPrefInfo() { UserId = userid, UserPrefSettings = new Dictionary<string, string>() { { key, value } } };

                userPref.Add(userPrefInfo);
            }

            cache.Add("UserPref", userPref, UserPrefCachedGroup, true);
        }
        #endregion

        #region private member variables 
        private IStorage cache;

        private string UserPrefCachedGroup = "UserPreferences";

        private readonly string userPrefFile = String.Empty;

        private readonly List<UserPrefInfo> userPref;

        /// <summary>
        /// Static, so every instance of this class shares the remembered entry.
        /// </summary>
        private static UserPrefInfo userPrefInfo;
        #endregion
    }

}
