// Stands in for AddinNETFramework.A360LoginManager, Inventor's Autodesk sign-in for add-ins. The stand-in is
// signed in as the user set in SignedInUser (by default the operating-system account) and hands out an
// unsigned JWT-shaped access token ("alg": "none") whose claims are that user (sub, userid, email, name) and
// the client the add-in registered as (client_id), valid for an hour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace AddinNETFramework
{
    public class A360LoginManager
    {
        private static readonly A360LoginManager Instance = new A360LoginManager();
        private readonly object locker = new object();
        private readonly Dictionary<string, ILoginEventsListener> listeners = new Dictionary<string, ILoginEventsListener>();
        private string clientId = "Inventor";
        private string token;
        private DateTime tokenExpiry;

        public interface ILoginEventsListener
        {
            void OnAuthStatusChanged(AuthStatusChangeReason reason);
        }

        public enum AuthStatusChangeReason
        {
            SigningIn,
            HeartbeatFailed
        }

        /// <summary>The user Inventor is signed in as; SignedIn false means signed out until SignOn.</summary>
        public static class SignedInUser
        {
            public static bool SignedIn { get; set; } = true;
            public static string UserName { get; set; } = Environment.UserName;
            public static string Email { get; } = Environment.UserName + "@localhost";
            public static string UserId { get; } = IdOf(Environment.UserName);
        }

        public static A360LoginManager GetInstance()
        {
            return Instance;
        }

        /// <summary>Registers an add-in (its client name becomes the token's client_id) and its listener.</summary>
        public void Register(string clientName, ILoginEventsListener listener)
        {
            lock (locker)
            {
                clientId = clientName;
                listeners[clientName] = listener;
                token = null;
            }
        }

        public bool IsLoginValid()
        {
            return SignedInUser.SignedIn;
        }

        /// <summary>Signs the user in (there is no dialog to cancel) and tells the listeners.</summary>
        public bool SignOn(Inventor.Application application)
        {
            if (!SignedInUser.SignedIn)
            {
                SignedInUser.SignedIn = true;
                Notify(AuthStatusChangeReason.SigningIn);
            }
            return true;
        }

        public string GetUserName()
        {
            return SignedInUser.SignedIn ? SignedInUser.UserName : string.Empty;
        }

        public string GetUserEmail()
        {
            return SignedInUser.SignedIn ? SignedInUser.Email : string.Empty;
        }

        public string GetUserId()
        {
            return SignedInUser.SignedIn ? SignedInUser.UserId : string.Empty;
        }

        /// <summary>The access token of the signed-in user, renewed when less than a minute of it is left.</summary>
        public string GetOAuth2AccessToken()
        {
            if (!SignedInUser.SignedIn)
            {
                return string.Empty;
            }
            lock (locker)
            {
                if (token == null || DateTime.UtcNow > tokenExpiry.AddMinutes(-1))
                {
                    DateTime issued = DateTime.UtcNow;
                    tokenExpiry = issued.AddHours(1);
                    var header = new JObject { ["alg"] = "none", ["typ"] = "JWT" };
                    var claims = new JObject
                    {
                        ["sub"] = SignedInUser.UserId,
                        ["userid"] = SignedInUser.UserId,
                        ["email"] = SignedInUser.Email,
                        ["name"] = SignedInUser.UserName,
                        ["client_id"] = clientId,
                        ["iat"] = Seconds(issued),
                        ["exp"] = Seconds(tokenExpiry)
                    };
                    token = Base64Url(header.ToString(Newtonsoft.Json.Formatting.None)) + "." + Base64Url(claims.ToString(Newtonsoft.Json.Formatting.None)) + ".";
                }
                return token;
            }
        }

        /// <summary>Tells every registered add-in that the sign-in status changed.</summary>
        private void Notify(AuthStatusChangeReason reason)
        {
            ILoginEventsListener[] current;
            lock (locker)
            {
                token = null;
                current = listeners.Values.ToArray();
            }
            foreach (ILoginEventsListener listener in current)
            {
                listener.OnAuthStatusChanged(reason);
            }
        }

        private static string IdOf(string userName)
        {
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(userName ?? string.Empty));
                return string.Concat(hash.Take(6).Select(b => b.ToString("X2")));
            }
        }

        private static long Seconds(DateTime time)
        {
            return (long)(time - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        private static string Base64Url(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
