/*
 * Holds a user's profile fields for Newtonsoft.Json, which maps each property to the JSON key
 * named in its JsonProperty attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Authentication
{
    public class UserInfo
    {
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "emailId")]
        public string EmailId { get; set; }

        /// <summary>
        /// Filled from the JSON key profileImages rather than a key matching this property's name.
        /// </summary>
        [JsonProperty(PropertyName = "profileImages")]
        public Dictionary<string, string> ThumbnailURLs { get; set; }
    }
}
