using System.Collections.Generic;
using System.Text.Json;

namespace Autodesk.CalvoRia.Facets
{
    /// <summary>
    /// User class conforms to user schema
    /// 
    /// This class is used to define an ADP object for user info.
    /// </summary>
    public class User : Base
    {
        /// <summary>
        /// User info class
        /// </summary>
        public class UserInfoData : Base
        {
            /// <summary>
            /// User provider name. ADP, ADPS, driver, plugin, product, net, i3ogl, logged_in.
            /// </summary>
            public string ProviderName
            {
                get => (string)Data!["provider_name"]!;
                set => Data!["provider_name"] = value;
            }

            /// <summary>
            /// login username used; expected to be an English safe ASCII variation. for example jane.doe
            /// </summary>
            public string UserId
            {
                get => (string)Data!["user_id"]!;
                set => Data!["user_id"] = value;
            }

            /// <summary>
            /// What the user is, or is allowed to do, as used by the service(s). guest, autodesk, software,service, user, registered
            /// </summary>
            public List<string> Roles
            {
                // The cast needs the stored value to be a List<string>, which is what the setter
                // stores.
                get => (List<string>)Data!["roles"]!;
                set => Data!["roles"] = value;
            }

            /// <summary>
            /// If the user is logged in, and how or if the login is valid.
            /// </summary>
            public bool LoggedIn
            {
                // The getter expects a stored bool, so the key must be set before it is read.
                get => (bool)Data!["logged_in"]!;
                set => Data!["logged_in"] = value;
            }
            /// <summary>
            /// The user's login registration; what type of login was used (i.e. jalranix_registration). guest, autodesk, software, service, registered, user
            /// </summary>
            public string LdapRegistration
            {
                get => (string)Data!["ldap_registration"]!;
                set => Data!["ldap_registration"] = value;
            }

            /// <summary>
            /// The user's login domain (i.e. autodesk, gmail, yahoo, hotmail). Normalized for use with eg registration; autodesk, geoapi.apigee.net
            /// </summary>
            public string LdapRoot
            {
                get => (string)Data!["ldap_root"]!;
                set => Data!["ldap_root"] = value;
            }

            /// <summary>
            /// Starts empty, like the outer User. Each instance is one item of UserInfo.
            /// </summary>
            public UserInfoData() : base(null)
            {

            }
        }

        /// <summary>
        /// Get or set all the items in list of user information
        /// </summary>
        public List<UserInfoData> UserInfo
        { 
            // The same helper is used for reading and writing. The getter passes false and no
            // value; the setter passes true and the new list.
            get => this.ListObject<UserInfoData>("user_info", false, null);
            set => this.ListObject("user_info", true, value);
        }
        
        /// <summary>
        /// Hub id of the active document; up to and including the _shortname of the accountId
        /// </summary>
        public string UserHubId
        {
            // The hub and project keys belong to the outer user object, not to the user_info
            // entries.
            get => (string)Data!["user_hub_id"]!;
            set => Data!["user_hub_id"] = value;
        }

        /// <summary>
        /// Full URN of the active document Hub; entire urn(account) to handle solo vs full account info like PrdToAEC	
        /// </summary>
        public string UserHubUrn
        {
            get => (string)Data!["user_hub_urn"]!;
            set => Data!["user_hub_urn"] = value;
        }

        /// <summary>
        /// Active document project identifier; for example 00000000-0000-0000-0000-000000000000
        /// </summary>
        public string UserProjectId
        {
            get => (string)Data!["user_project_id"]!;
            set => Data!["user_project_id"] = value;
        }

        /// <summary>
        /// Full Urn of the active document: urn:example:fs.folder:co.xxxxxxxx
        /// </summary>
        public string UserProjectUrn
        {
            get => (string)Data!["user_project_urn"]!;
            set => Data!["user_project_urn"] = value;
        }
        
        /// <summary>
        /// All fields start unset. Read a property only after its key has been assigned.
        /// </summary>
        public User() : base(null)
        {
        }
    }
}
