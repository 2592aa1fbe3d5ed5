/*
 * Keeps one access token for a three-legged sign-in and hands it out, while subclasses do the
 * browser sign-in and the refresh through StartAuthAsync and RefreshTokenAsync, which set token,
 * refreshToken and expiry. GetAuthTokenAsync runs under a one-slot lock: it tries a refresh when
 * an existing token has expired and signs in again when there is still no valid token.
 * GetAuthToken is a blocking wrapper around it, and GetUserAccountAsync gets a token the same way
 * before fetching and caching the user profile.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Resiliency;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Authentication
{
    /// <summary>
    /// Base of the three-legged sign-in flows: keeps the token, refreshes it when it has expired
    /// and signs in again when there is none.
    /// </summary>
    internal abstract class ForgeAuthentication : IAuth
    {
        /// <summary>
        /// Paths relative to the authentication base URL; AuthOptions removes AuthTokenEndpoint
        /// from the token URL to get that base.
        /// </summary>
        internal const string AuthTokenEndpoint = "/authentication/v2/token";
        internal const string ClientIDEndpoint = "/authentication/v2/authorize";
        internal const string UserProfileEndpoint = "/userprofile/v1/users/@me";
        internal const string MediaType = "application/json";

        protected ILogger logger;
        protected string clientID;
        protected string scope;
        protected string forgeAuthUrl;
        protected string token;
        protected string refreshToken;
        protected DateTime expiry;
        protected UserInfo userInfo;

        /// <summary>
        /// Cancels a sign-in that waits for the browser.
        /// </summary>
        protected CancellationToken cancellationToken;

        /// <summary>
        /// Lets one caller at a time check, refresh or sign in, so concurrent callers wait and then
        /// receive the token the first one obtained.
        /// </summary>
        private readonly SemaphoreSlim tokenLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Signs the user in through the browser and sets token, refreshToken and expiry.
        /// </summary>
        protected abstract Task StartAuthAsync();

        /// <summary>
        /// Gets a new token from the refresh token and sets token, refreshToken and expiry.
        /// </summary>
        protected abstract Task RefreshTokenAsync();

        /// <summary>
        /// Port of a callback URL.
        /// </summary>
        protected static string GetPortNo(string url)
        {
            return new Uri(url).Port.ToString();
        }

        public async Task<string> GetAuthTokenAsync()
        {
            await tokenLock.WaitAsync().ConfigureAwait(false);
            try
            {
                // A refresh is tried only for an existing, expired token that has a refresh token;
                // a failed refresh is logged and not rethrown.
                if (!string.IsNullOrEmpty(token) && DateTime.Now >= expiry && !string.IsNullOrEmpty(refreshToken))
                {
                    try
                    {
                        await RefreshTokenAsync().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        logger?.Error(ex);
                    }
                }

                // Reached with no token, or when the expiry is still in the past, as after a
                // failed refresh; the user then signs in through the browser.
                if (string.IsNullOrEmpty(token) || DateTime.Now >= expiry)
                {
                    await StartAuthAsync().ConfigureAwait(false);
                }

                return token;
            }
            finally
            {
                tokenLock.Release();
            }
        }

        public string GetAuthToken(bool isForceRefresh = false)
        {
            if (isForceRefresh)
            {
                // A past expiry makes the next check treat the token as expired, which forces a
                // refresh or a new sign-in.
                expiry = DateTime.MinValue;
            }

            // Runs the async path on a thread-pool thread and blocks the caller until the token
            // comes back.
            return Task.Run(() => GetAuthTokenAsync()).GetAwaiter().GetResult();
        }

        public async Task<UserAccount> GetUserAccountAsync()
        {
            // The profile is fetched once per instance; if the request throws, userInfo stays null
            // and the next call tries again.
            if (userInfo == null)
            {
                var accessToken = await GetAuthTokenAsync().ConfigureAwait(false);
                var handler = new HttpClientHandler();
                var proxy = SystemProxyResolver.GetProxy();
                if (proxy != null)
                {
                    handler.Proxy = proxy;
                    handler.UseProxy = true;
                }

                using (var httpClient = new HttpClient(handler, true))
                {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(MediaType));
                    var response = await httpClient.GetAsync(forgeAuthUrl + UserProfileEndpoint).ConfigureAwait(false);
                    response.EnsureSuccessStatusCode();
                    userInfo = JsonConvert.DeserializeObject<UserInfo>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
            }

            string thumbnailURL = null;
            // Prefers the "sizeX40" entry and otherwise takes the first value; with no thumbnail
            // map, or an empty one, the URL stays null.
            if (userInfo.ThumbnailURLs != null && !userInfo.ThumbnailURLs.TryGetValue("sizeX40", out thumbnailURL))
            {
                thumbnailURL = userInfo.ThumbnailURLs.Values.FirstOrDefault();
            }

            return new UserAccount
            {
                Email = userInfo.EmailId,
                FirstName = userInfo.FirstName,
                LastName = userInfo.LastName,
                UserId = userInfo.UserId,
                ThumbnailURL = thumbnailURL
            };
        }
    }
}
