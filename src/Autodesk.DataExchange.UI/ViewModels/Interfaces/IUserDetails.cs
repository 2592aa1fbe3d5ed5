/*
 * Exposes the current user's id and name, each both as a blocking call and as an awaitable
 * Task<string>, so callers can choose whether to wait synchronously.
 */
using System;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.ViewModels.Interfaces
{
    [Obsolete("This interface is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://sdk-docs.example/en/docs/dx-sdk-beta/v6.2.0/developers_guide/overview/")]
    public interface IUserDetails
    {

        #region public methods 
        Task<string> GetCurrentUserIDAsync();

        string GetCurrentUserID();

        Task<string> GetCurrentUserNameAsync();

        string GetCurrentUserName();

        #endregion
    }
}
