/*
 * Supplies the data exchange SDK with the signed-in user and an access token by wrapping the A360
 * login manager. The LoginManager property fetches the manager lazily, registers this object as
 * its auth-event listener and prompts sign-on when the current login is not valid. Update copies
 * the user name, email, id and token into cached fields. The public getters read those caches
 * under the shared locker, while the token and account methods query the manager again before
 * answering. OnAuthStatusChanged refreshes the caches when the manager reports a sign-in or a
 * failed heartbeat.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using AddinNETFramework;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace InventorConnector.InvUserDetail
{
    public class InvUserDetails : IAuth, IUserData, A360LoginManager.ILoginEventsListener
    {
        public ILogger logger;
        private A360LoginManager loginManager;
        private readonly Inventor.Application application;
        /// <summary>
        /// Guards the cached user fields and the lazy creation of loginManager. Monitor locks are
        /// re-entrant, which matters because Update and LoginManager take this lock while calling
        /// each other on the same thread.
        /// </summary>
        private readonly object locker = new object();

        private string user = string.Empty;
        private string email = string.Empty;
        private string id = string.Empty;
        private string oAuth2Token = string.Empty;
        private bool isApplicationManagerRunning = true;

        /// <summary>
        /// Leaves application null and does not call Update, so the caches stay empty until a later
        /// Update or token call.
        /// </summary>
        public InvUserDetails()
        {
        }

        public InvUserDetails(AuthOptions authOptions)
        {
            application = StandardAddInServer.InventorApp;
            // A failure while reading the logger or refreshing is swallowed. The object is still
            // constructed, with empty cached values.
            try
            {
                logger = authOptions.Logger;
                Update();
            }
            catch (Exception)
            {
                return;
            }
        }

        public InvUserDetails(Inventor.Application application)
        {
            this.application = application;
            Update();
        }
        private A360LoginManager LoginManager
        {
            get
            {
                lock (locker)
                {
                    // The first successful call stores the instance in the field before it calls
                    // Update. Update then reads LoginManager again, and that nested call returns
                    // here instead of repeating registration and sign-on.
                    if (loginManager is not null)
                    {
                        return loginManager;
                    }

                    loginManager = A360LoginManager.GetInstance();
                    // A null manager is not stored, so each later access retries GetInstance.
                    // Update's null-conditional check then leaves the caches unchanged.
                    if (loginManager is null)
                    {
                        logger?.Error("A360LoginManager instance could not be retrieved. A360 services may not be running.", nameof(LoginManager));
                        return null;
                    }

                    loginManager.Register("autodesk-Inventor-Connector_addin", this);
                    // Sign-on is attempted only during this first retrieval. A cancelled or failed
                    // sign-on is logged, and the manager is still kept and returned.
                    if (!loginManager.IsLoginValid())
                    {
                        try
                        {
                            bool loginSuccess = loginManager.SignOn(application);
                            if (!loginSuccess)
                            {
                                logger?.Warning("User cancelled login or login failed.", nameof(LoginManager)); 
                            }
                        }
                        catch (Exception ex)
                        {
                            logger?.Error($"Login dialog failed: {ex.Message}", nameof(LoginManager));
                        }
                    }
                    Update();
                    return loginManager;
                }
            }
        }

        /// <summary>
        /// Updates user info
        /// </summary>
        /// <param name="reason">Login reason</param>
        public void OnAuthStatusChanged(A360LoginManager.AuthStatusChangeReason reason)
        {
            // Any other reason leaves the cached user fields untouched.
            if (reason == A360LoginManager.AuthStatusChangeReason.SigningIn ||
                reason == A360LoginManager.AuthStatusChangeReason.HeartbeatFailed)
            {
                Update();
            }
        }
        /// <summary>
        /// Updates the user auth username, email...(called by A360 Login Manager)
        /// </summary>
        public void Update()
        {
            lock (locker)
            {
                // When the login is not valid, the previous values remain; nothing is reset to
                // empty here.
                if (LoginManager?.IsLoginValid() == true)
                {
                    user = LoginManager.GetUserName();
                    email = LoginManager.GetUserEmail();
                    id = LoginManager.GetUserId();
                    oAuth2Token = LoginManager.GetOAuth2AccessToken();
                }
            }
        }

        /// <summary>
        /// Trigger login prompt.
        /// </summary>
        /// <returns>True: if logged in user/false: not logged in user.</returns>
        public bool Login()
        {
            // Short-circuits: a login that is already valid returns true without opening the
            // sign-on prompt. Otherwise IsLogin prompts and then refreshes the caches.
            return IsLoggedIn || IsLogin();
        }

        /// <summary>
        /// Returns the user name.
        /// </summary>
        public string User
        {
            get
            {
                lock (locker)
                {
                    return user;
                }
            }
        }

        /// <summary>
        /// Returns the user email id.
        /// </summary>
        public string Email
        {
            get
            {
                lock (locker)
                {
                    return email;
                }
            }
        }

        /// <summary>
        /// Returns the user Id.
        /// </summary>
        public string Id
        {
            get
            {
                lock (locker)
                {
                    return id;
                }
            }
        }

        /// <summary>
        /// Returns the OAuth2 token.
        /// </summary>
        public string OAuth2Token
        {
            get
            {
                lock (locker)
                {
                    return oAuth2Token;
                }
            }
        }

        /// <summary>
        /// Returns true if the user token is valid.
        /// </summary>
        public bool IsLoggedIn => LoginManager.IsLoginValid();

        /// <summary>
        /// Returns true if the user has the subscription, else it will
        /// return false.
        /// </summary>
        public bool IsSubscriber => true;

        /// <summary>
        /// Return true, on successful OAuth2 login, else return false for OAuth2 login failure.
        /// </summary>
        /// <returns></returns>
        public bool IsLogin()
        {
            // SignOn is called even when a login is already valid. Update runs whether or not it
            // succeeded, so the caches reflect the manager's state after the prompt.
            bool isLogin = LoginManager.SignOn(application);
            Update();
            return isLogin;
        }

        /// <summary>
        /// Obtains the Auth Token from  Login Manager.
        /// <returns>The Auth Token</returns>
        /// </summary>
        public async Task<string> GetAuthTokenAsync()
        {
            return await GetTokenAsync(false).ConfigureAwait(false);
        }

        /// <summary>
        /// Obtains the Auth Token from  Login Manager.
        /// <returns>The Auth Token</returns>
        /// </summary>
        public string GetAuthToken(bool isForceRefresh = false)
        {
            return GetToken();
        }

        /// <summary>
        /// Gets the User Account for the logged in user.
        /// </summary>
        /// <returns>A User Account instance.</returns>
        public async Task<UserAccount> GetUserAccountAsync()
        {
            return await GetUserInfoAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Internal implementation to gets the user's firstname, last name and email address.
        /// </summary>
        private Task<UserAccount> GetUserInfoAsync()
        {
            // Update User Info before retrieving it.
            if (LoginManager.IsLoginValid())
            {
                // Refreshes the name, email and id but not the cached token. When the login is not
                // valid, the earlier cached values are used instead.
                user = LoginManager.GetUserName();
                email = LoginManager.GetUserEmail();
                id = LoginManager.GetUserId();
            }

            // Only the second underscore-separated segment becomes LastName: "first_last" gives
            // "last", "a_b_c" gives "b", and a name without an underscore gives an empty LastName.
            // FirstName receives the whole user string, and UserId receives the email.
            var users = user.Split('_');
            var lastName = string.Empty;
            if (users.Length > 1)
            {
                lastName = users[1];
            }

            // The account is built on a thread-pool task from values that were already read, so
            // awaiting it does not wait on the login manager.
            return Task.Run(() => new UserAccount()
            {
                FirstName = user,
                LastName = lastName,
                UserId = email,
            });
        }

        private string GetToken()
        {
            string accessToken;
            try
            {

                logger?.Debug("Authentication started.", nameof(GetToken));
                // Refreshing all four cached fields under the lock keeps the User, Email, Id and
                // OAuth2Token getters in step with the token about to be returned.
                lock (locker)
                {
                    if (LoginManager.IsLoginValid())
                    {
                        user = LoginManager.GetUserName();
                        email = LoginManager.GetUserEmail();
                        id = LoginManager.GetUserId();
                        oAuth2Token = LoginManager.GetOAuth2AccessToken();
                    }
                }
                // The returned token is fetched from the manager again rather than taken from the
                // cache just filled.
                accessToken = LoginManager.GetOAuth2AccessToken();
                logger?.Debug("Authentication completed.", nameof(GetToken));
            }
            catch (Exception e)
            {
                logger?.Error(e);
                // Rethrown after logging, so callers of GetAuthToken see the original exception.
                throw;
            }
            return accessToken;
        }

        private Task<string> GetTokenAsync(bool forceRefresh = false)
        {
            Task<string> task = null;
            try
            {
                logger?.Debug("Authentication started.", nameof(GetTokenAsync));
                // Only the token is read, on the thread pool; unlike GetToken, this path does not
                // refresh the cached user fields.
                task = System.Threading.Tasks.Task.Run(() => LoginManager.GetOAuth2AccessToken());
                logger?.Debug("Authentication completed.", nameof(GetTokenAsync));
            }
            catch (Exception e)
            {
                logger?.Error(e);
                throw;
            }

            return task;
        }
        
        public bool IsApplicationManagerRunning
        {
            set
            {
                isApplicationManagerRunning = value;
            }
        }
    }
}
