using System.Net.Http;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Interface for user account information
    /// </summary>
    public interface IUserAccount
    {
        /// <summary>
        /// UserAccount implements these as plain auto-properties with no validation.
        /// </summary>
        string Email{get;set;}
        string FirstName{get;set;}
        string LastName{get;set;}
        string ThumbnailURL{get;set;}
        string UserId { get;set;}
    }
}
