/*
 * Plain settable record of a user's email, names, ID and thumbnail URL that implements
 * IUserAccount; each property starts as null.
 */
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Class for <see cref="IUserAccount"/> containing user information
    /// </summary>
    public class UserAccount : IUserAccount
    {
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Holds only a URL string; no image is fetched here.
        /// </summary>
        public string ThumbnailURL { get; set; }

        public UserAccount()
        {
        }
    }
}
