using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Resiliency;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Authentication
{
    /// <summary>
    /// Three-Legged With PKCE Extension Method
    /// </summary>
    internal class ThreeLeggedWithPKCE : ForgeAuthentication
    {
        /// <summary>
        /// Used both as the HttpListener prefix and as redirect_uri, so it must be a valid listener
        /// prefix ending in '/'.
        /// </summary>
        private string callbackUrl;
        /// <summary>
        /// Reset at the start of every sign-in, so each sign-in gets a new verifier and challenge
        /// pair.
        /// </summary>
        private string codeVerifier;
        private string code_challenge;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreeLeggedWithPKCE"/> class.
        /// </summary>
        /// <param name="authOptions">Object with information to authenticate</param>
        internal ThreeLeggedWithPKCE(AuthOptions authOptions)
        {
            logger = authOptions.Logger;
            clientID = authOptions.ClientId;
            callbackUrl = authOptions.CallBack;
            scope = authOptions.Scope;
            forgeAuthUrl = authOptions.AuthBaseUrl;
        }

        /// <summary>
        /// Configures the given request to use the system-configured HTTP proxy, if any.
        /// Delegates to <see cref="SystemProxyResolver"/>.
        /// </summary>
        /// <param name="request">The request to configure.</param>
        private static void ConfigureProxy(HttpWebRequest request)
        {
            var proxy = SystemProxyResolver.GetProxy();
            if (proxy != null)
            {
                request.Proxy = proxy;
            }
        }

        /// <summary>
        /// Creates a URL safe Base64 string from cryptographically random bytes.
        /// </summary>
        private static string CreateRandomValue()
        {
            // 16 random bytes give 24 Base64 characters, or 22 once the two '=' padding characters
            // are trimmed.
            byte[] data = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(data);
            }
            // Base64url form: no padding, '+' becomes '-' and '/' becomes '_', so the value goes
            // into a query string unescaped.
            return Convert.ToBase64String(data)
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');
        }

        //Override for base method which calls auth server to refresh and refetch token wrt 3 legged with pkce
        protected override async Task RefreshTokenAsync()
        {
            var accessTokenUrl = forgeAuthUrl + AuthTokenEndpoint;
            var authInput = $"client_id={clientID}&refresh_token={refreshToken}&scope={scope}&grant_type=refresh_token";
            var tokenRequest = (HttpWebRequest)WebRequest.Create(accessTokenUrl);
            tokenRequest.Method = @"POST";
            tokenRequest.ContentType = @"application/x-www-form-urlencoded";
            tokenRequest.Accept = "Accept=application/json";
            ConfigureProxy(tokenRequest);
            var encoding = new ASCIIEncoding();
            var data = encoding.GetBytes(authInput);
            // ContentLength has to be set before GetRequestStream opens the body.
            tokenRequest.ContentLength = data.Length;
            var stream = tokenRequest.GetRequestStream();
            await stream.WriteAsync(data, 0, data.Length).ConfigureAwait(false);
            stream.Close();

            // Failures here are logged and not rethrown. The token and expiry stay as they were,
            // so GetAuthTokenAsync falls back to a full browser sign-in.
            try
            {
                var response = await tokenRequest.GetResponseAsync().ConfigureAwait(false);
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var parsedJSON = JsonConvert.DeserializeObject<Dictionary<string, string>>(await reader.ReadToEndAsync().ConfigureAwait(false));
                    this.token = parsedJSON["access_token"];
                    this.refreshToken = parsedJSON["refresh_token"];
                    // Expiry is set at half the lifetime the server gives, e.g. expires_in 3600
                    // means a refresh after 1800 seconds.
                    int exp = int.Parse(parsedJSON["expires_in"]);
                    this.expiry = DateTime.Now.AddSeconds(exp * 0.5);
                }
            }
            catch (WebException httpEx)
            {
                // ProtocolError means the server answered with an error status, and its body
                // carries the reason.
                if (httpEx.Status == WebExceptionStatus.ProtocolError && httpEx.Response is HttpWebResponse response)
                {
                    var responseStream = response.GetResponseStream();
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            var responseText = await reader.ReadToEndAsync().ConfigureAwait(false);
                            logger?.Error($"Token refresh failed: HTTP {(int)response.StatusCode} {response.StatusCode} — {responseText}", "RefreshTokenAsync");
                        }
                    }
                }
                else
                {
                    logger?.Error($"Token refresh failed: {httpEx.Status} — {httpEx.Message}{(httpEx.InnerException != null ? " Inner: " + httpEx.InnerException.GetType().Name + ": " + httpEx.InnerException.Message : "")}", "RefreshTokenAsync");
                }
            }
        }

        //Override for base method which calls auth server and performs 3 legged with pkce
        protected override async Task StartAuthAsync()
        {
            Stream responseOutput;
            // ************* Request OAuth 2 access token ************* 
            // If this is a web application, request access token using Request Token
            // If this is a native application, request access token using Verifier

            HttpListener httpListener = null;
            string portNo = string.Empty;

            try
            {
                //Step 0 - Clear earlier user Information used by
                userInfo = null;
                // Because both are cleared here, the IsNullOrWhiteSpace checks below always create
                // new values.
                codeVerifier = null;
                code_challenge = null;

                //Specifies web address that a client browser is directed to after completing authentication.
                //We listen to this web address to retrieve authentication token.
                //A HttpListener object listens for incoming requests on this web address.
                var redirectURI = callbackUrl;
                // Read before the listener starts, so the port-in-use message can name it.
                portNo = GetPortNo(redirectURI);
                
                //Specific VM access: to use HttpListener, we need to explicitly grant
                //setup permissions after receiving elevated access
                //process run as admin
                //netsh http add urlacl url = http://*:8084/ user=everyone
                //alternate option to add also
                //netsh http add urlacl url = http://+:8084/ user=everyone
                httpListener = new HttpListener();
                // The listener starts before the browser opens, so the redirect cannot arrive with
                // nothing listening.
                httpListener.Prefixes.Add(redirectURI);
                httpListener.Start();

                if (string.IsNullOrWhiteSpace(codeVerifier))
                {
                    // Step #1: Create code_verifier (a high-entropy cryptographically random string)
                    byte[] data = new byte[32];
                    using (var rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(data);
                    }
                    // Ensure the URL safe Base64 encoding of code verifier
                    codeVerifier = Convert.ToBase64String(data)
                        .TrimEnd('=')
                        .Replace('+', '-')
                        .Replace('/', '_');
                }

                if (string.IsNullOrWhiteSpace(code_challenge))
                {
                    // Step #2: Create code_challenge via SHA256 hash
                    // Step #3: Ensure the URL safe Base64 encoding of code challenge
                    using (var sha256 = SHA256.Create())
                    {
                        // The challenge is base64url(SHA-256(verifier)), which matches
                        // code_challenge_method S256. The verifier itself is only sent later in
                        // the code exchange.
                        var hasedCodeVerifier = sha256.ComputeHash(Encoding.UTF8.GetBytes(codeVerifier));
                        code_challenge = Convert.ToBase64String(hasedCodeVerifier)
                            .TrimEnd('=')
                            .Replace('+', '-')
                            .Replace('/', '_');
                    }
                }

                //Step 4 - Set up uri construction for accessing auth(3 legged with PKCE)
                var baseUri = forgeAuthUrl + ClientIDEndpoint;
                var nonce = CreateRandomValue(); // Can be any random value
                // State is compared with the callback's state to reject callbacks that did not
                // come from this request.
                var state = CreateRandomValue(); // Can be any random value
                var codeChallengeMethod = "S256"; //hash256
                var request = $"{baseUri}?response_type=code&client_id={clientID}&redirect_uri={Uri.EscapeDataString(redirectURI)}&nonce={nonce}&scope={scope}&state={state}&code_challenge={code_challenge}&code_challenge_method={codeChallengeMethod}";

                // UseShellExecute opens the URL in the default browser rather than running it as a
                // program.
                var psi = new ProcessStartInfo
                {
                    FileName = request,
                    UseShellExecute = true
                };

                //Step 5 - Start auth process which uses web browser to get the user logged-in for a token
                Process.Start(psi);

                //Step 6 - httpListener Start Listening and start waiting for response
                //            or a cancellation request
                var contextTask = httpListener.GetContextAsync();
                // This delay only finishes when cancellationToken is cancelled, so WhenAny ends on
                // the callback or on cancellation.
                var cancellationTask = Task.Delay(Timeout.Infinite, cancellationToken);
                await Task.WhenAny(contextTask, cancellationTask).ConfigureAwait(false);
                // Throws if cancellation ended the wait. Otherwise contextTask has completed and
                // the await below does not block.
                cancellationToken.ThrowIfCancellationRequested();
                var context = await contextTask;

                // Obtain a response object.
                var response = context.Response;
                // Construct a response.
                string responseString = string.Format("<html><head><meta httpListener-equiv='refresh' content='10;url=https://vendor.example'></head><body>Please return to the app.</body></html>");
                var buffer = System.Text.Encoding.UTF8.GetBytes(responseString);
                // Get a response stream and write the response to it.
                response.ContentLength64 = buffer.Length;
                responseOutput = response.OutputStream;
                // You must close the output stream
                responseOutput.WriteAsync(buffer, 0, buffer.Length).ContinueWith((task) =>
                {
                    responseOutput.Close();
                    httpListener.Stop();
                    Console.WriteLine("HTTP server stopped.");
                });



                //Step 7 - Perform check on response
                if (context.Request.QueryString.Get("error") != null)
                {
                    throw new AuthenticationException($"Authorization failed: {context.Request.QueryString.Get("error")}");
                }

                if ((context.Request.QueryString.Get("code") == null) ||
                    (context.Request.QueryString.Get("state") == null))
                {
                    throw new AuthenticationException("Authorization failed: the callback did not contain a code and state.");
                }

                var code = context.Request.QueryString.Get("code");
                var incomingState = context.Request.QueryString.Get("state");

                // A state mismatch means the callback belongs to a different request, so the code
                // is not exchanged.
                if (incomingState != state)
                {
                    throw new AuthenticationException("Authorization failed: the callback state did not match the request.");
                }

                //Step 8 - Perform code exchange to retrieve user information
                await PerformCodeExchange(code, codeVerifier, redirectURI).ConfigureAwait(false);

            }
            catch (OperationCanceledException ex)
            {
                logger.Error(ex);
                throw ex;
            }
            catch(HttpListenerException hlEx)
            {
                // Error code 32 is reported as the port being held by another process.
                if (hlEx.ErrorCode == 32)
                {
                    var exception = new PortInUseException($"{hlEx} . Please check whether the port {portNo} is already in use by another process.");
                    logger.Error(exception);
                    throw exception;
                }
                logger.Error(hlEx);
                throw;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
            finally
            {
                // The write continuation may already have stopped the listener, so it is only
                // stopped here if it is still listening.
                if (httpListener?.IsListening == true)
                {
                    httpListener.Stop();
                    httpListener.Close();
                    httpListener = null;
                }
            }
        }

        //Step 8 - Perform authentication to retrieve an access token
        private async Task PerformCodeExchange(string code, string code_verifier, string redirectURI)
        {
            //Prepare Auth request
            var accessTokenUrl = forgeAuthUrl + AuthTokenEndpoint;
            // code_verifier lets the server check it against the code_challenge sent with the
            // authorize request.
            var authInput = $"code={code}&redirect_uri={Uri.EscapeDataString(redirectURI)}&client_id={clientID}&code_verifier={code_verifier}&scope={scope}&grant_type=authorization_code";
            var tokenRequest = (HttpWebRequest)WebRequest.Create(accessTokenUrl);
            tokenRequest.Method = @"POST";
            tokenRequest.ContentType = @"application/x-www-form-urlencoded";
            tokenRequest.Accept = "Accept=application/json";
            ConfigureProxy(tokenRequest);
            var encoding = new ASCIIEncoding();
            var data = encoding.GetBytes(authInput);
            tokenRequest.ContentLength = data.Length;
            var stream = tokenRequest.GetRequestStream();
            await stream.WriteAsync(data, 0, data.Length);
            stream.Close();

            try
            {
                var response = await tokenRequest.GetResponseAsync().ConfigureAwait(false);
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var parsedJSON = JsonConvert.DeserializeObject<Dictionary<string, string>>(await reader.ReadToEndAsync().ConfigureAwait(false));
                    this.token = parsedJSON["access_token"];
                    this.refreshToken = parsedJSON["refresh_token"];
                    int exp = int.Parse(parsedJSON["expires_in"]);
                    this.expiry = DateTime.Now.AddSeconds(exp * 0.5);
                }
            }
            catch (WebException httpEx)
            {
                if (httpEx.Status == WebExceptionStatus.ProtocolError && httpEx.Response is HttpWebResponse response)
                {
                    var responseStream = response.GetResponseStream();
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            var responseText = await reader.ReadToEndAsync().ConfigureAwait(false);
                            logger?.Error($"Token exchange failed: HTTP {(int)response.StatusCode} {response.StatusCode} — {responseText}", "PerformCodeExchange");
                        }
                    }
                }
                else
                {
                    logger?.Error($"Token exchange failed: {httpEx.Status} — {httpEx.Message}{(httpEx.InnerException != null ? " Inner: " + httpEx.InnerException.GetType().Name + ": " + httpEx.InnerException.Message : "")}", "PerformCodeExchange");
                }
                // Unlike the refresh, a failed exchange is rethrown, so the sign-in fails.
                throw;
            }
        }


    }
}
