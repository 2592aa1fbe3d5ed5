using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Interfaces;
using Autodesk.DataExchange.UI.ViewModels.Models;
using Autodesk.DataExchange.UI.ViewModels.Properties;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Autodesk.DataExchange.UI.ViewModels.Helpers
{
    /// <summary>
    /// This classs is responsible for getting the current user details.
    /// </summary>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public class UserDetails : IUserDetails
    {
        public ApplicationRegistry ApplicationRegistry { get; }
        
        public UserDetails(ApplicationRegistry applicationRegistry)
        {
            this.ApplicationRegistry = applicationRegistry;
        }
        /// <summary>
        /// to get current user id
        /// </summary>
        /// <returns>userid string</returns>
        public async Task<string> GetCurrentUserIDAsync()
        {
            // GetRequiredService throws when no IAuth is registered.
            var userAccount = await this.ApplicationRegistry.container.GetRequiredService<IAuth>().GetUserAccountAsync().ConfigureAwait(false);
            return userAccount.UserId;
        }
        /// <summary>
        /// To get current User Id
        /// </summary>
        /// <returns>User id</returns>
        public string GetCurrentUserID()
        {
            // Blocks the calling thread until the account lookup completes. Awaits in the async
            // method use ConfigureAwait(false), so their continuations do not need the caller's
            // context.
            return GetCurrentUserIDAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        }
        /// <summary>
        /// to get current user name
        /// </summary>
        /// <returns>username</returns>
        public async Task<string> GetCurrentUserNameAsync()
        {
            UserAccount lggedInUserAccount = await this.ApplicationRegistry.container.GetRequiredService<IAuth>().GetUserAccountAsync().ConfigureAwait(false);
            // Joined with one space, so "A" and "B" give "A B". A null part concatenates as empty
            // and leaves only the space.
            return lggedInUserAccount.FirstName + " " + lggedInUserAccount.LastName;
        }

        /// <summary>
        /// To get current user name
        /// </summary>
        /// <returns>Username</returns>
        public string GetCurrentUserName()
        {
            return GetCurrentUserNameAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        }
    }
}
