using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;

namespace DataExchange.Tests
{
    /// <summary>A signed-in user with the token and account it is given (test helper).</summary>
    public class TestAuth : IAuth
    {
        /// <summary>An unsigned JWT-shaped token with the claims the SDK reads.</summary>
        public const string Token = "e30.eyJjbGllbnRfaWQiOiJ0ZXN0LWNsaWVudCIsInN1YiI6InVzZXIifQ.c2ln";

        private readonly string token;
        private readonly UserAccount user;

        /// <summary>
        /// Without a user, an empty UserAccount is returned, never null.
        /// </summary>
        public TestAuth(string token = Token, UserAccount user = null)
        {
            this.token = token;
            this.user = user ?? new UserAccount();
        }

        public Task<string> GetAuthTokenAsync() => Task.FromResult(token);
        /// <summary>
        /// isForceRefresh is ignored; the same token always comes back.
        /// </summary>
        public string GetAuthToken(bool isForceRefresh = false) => token;
        public Task<UserAccount> GetUserAccountAsync() => Task.FromResult(user);
    }
}
