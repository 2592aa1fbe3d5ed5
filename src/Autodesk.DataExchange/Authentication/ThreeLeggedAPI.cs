/*
 * Obtains and renews OAuth access tokens through a browser-based, three-legged sign-in.
 * StartAuthAsync opens a local HttpListener on the callback address, adding a URL reservation
 * through netsh when needed. It then opens the browser at the authorize endpoint with a random
 * state and blocks on a ManualResetEvent. LeggedAsyncWaitForCode receives the redirect, checks the
 * state, exchanges the code for tokens and hands the result to CallBackDelegate, which stores the
 * token, refresh token and expiry. The callback then signals the event, and any failure it saw
 * reaches StartAuthAsync through authException; RefreshTokenAsync later renews the token through
 * the same token call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Resiliency;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.Authentication
{
    /// <summary>
    /// Three Legged OAuth Api Class
    /// </summary>
    internal class ThreeLeggedAPI : ForgeAuthentication, IDisposable
    {
        /// <summary>
        /// Manual Reset Event
        /// </summary>
        private ManualResetEvent manualResetEvent;

        /// <summary>
        /// forge HTTP Listener
        /// </summary>
        private HttpListener httpListener;

        /// <summary>
        /// This is the Forge Client Secret that the SDK uses to communicate with 
        /// Authorization Server.
        /// </summary>
        private readonly string forgeClientSecret;

        /// <summary>
        /// Call Back or RedirectURI
        /// </summary>
        private readonly string callBack;

        /// <summary>
        /// Http Client
        /// </summary>
        private readonly HttpClient httpClient;

        /// <summary>
        /// Disposed flag.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Original scope value provides by the customer while initializing the SDK.
        /// </summary>
        private string originalScope;

        /// <summary>
        /// State value sent with the authorize request and expected back on the callback.
        /// </summary>
        private string authState;

        /// <summary>
        /// Failure raised while handling the authorization callback.
        /// </summary>
        private Exception? authException;

        /// <summary>
        /// Three Legged Authentication Constructor.
        /// </summary>
        /// <param name="authOptions">Auth options</param>
        internal ThreeLeggedAPI(AuthOptions authOptions)
        {
            // The handler is given to the HttpClient with disposeHandler true, so disposing
            // httpClient in Dispose also releases it; the system proxy, with the current user's
            // default credentials, is used only when one is resolved.
            var httpClientHandler = new HttpClientHandler();
            var proxy = SystemProxyResolver.GetProxy();
            if (proxy != null)
            {
                httpClientHandler.Proxy = proxy;
                httpClientHandler.UseProxy = true;
                httpClientHandler.UseDefaultCredentials = true;
            }

            httpClient = new HttpClient(httpClientHandler, true);
            // Token requests post to AuthTokenEndpoint relative to this base address, while
            // forgeAuthUrl keeps the same value for building the browser authorize URL.
            httpClient.BaseAddress = new Uri(authOptions.AuthBaseUrl);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(MediaType));
            logger = authOptions.Logger;
            scope = authOptions.Scope;
            originalScope = authOptions.Scope;
            // Starts unsignaled; StartAuthAsync blocks on it and the listener callback sets it in
            // its finally block.
            manualResetEvent = new ManualResetEvent(false);
            clientID = authOptions.ClientId;
            forgeClientSecret = authOptions.ClientSecret;
            forgeAuthUrl = authOptions.AuthBaseUrl;
            callBack = authOptions.CallBack;
        }

        /// <summary>
        /// Returns whether the expiry date and time has been reached
        /// </summary>
        /// <returns>returns true or false</returns>
        private bool IsExpired() => DateTime.Compare(expiry, DateTime.Now) <= 0;

        /// <summary>
        /// callback to build bearer token
        /// </summary>
        /// <param name="bearer">bearer object</param>
        /// <exception cref="System.Security.Authentication.AuthenticationException">throws exception if bearer in null</exception>
        private void CallBackDelegate(dynamic? bearer)
        {
            // A null bearer is how LeggedAsyncWaitForCode reports a missing code, a state mismatch
            // or a failed exchange; the exception thrown here is what StartAuthAsync finally
            // rethrows through authException.
            if (bearer == null)
            {
                throw new System.Security.Authentication.AuthenticationException("Authentication failed!");
            }

            token = bearer.access_token;
            refreshToken = bearer.refresh_token;

            expiry = DateTime.Now;
            // Expiry is set to half the lifetime the server reports, so with expires_in 3600
            // IsExpired turns true after 1800 seconds, leaving a margin before the server's own
            // expiry.
            var expiryTime = (long)bearer.expires_in;
            expiry = DateTime.Now.AddSeconds(expiryTime * 0.5);
        }

        private void AddCallBackAddressToMachine(string address)
        {
            try
            {
                var userDomainName = Environment.UserDomainName;
                var userName = Environment.UserName;
                var httpUserAccountArgs = $"http add urlacl url=\"{address?.Replace("\"", string.Empty)}\"" + " user=\"" + userDomainName + "\\" +
                                          userName + "\"";
                var netshPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                    "System32", "netsh.exe");
                if (!File.Exists(netshPath))
                {
                    throw new FileNotFoundException("netsh.exe not found", netshPath);
                }

                // The runas verb asks Windows to run netsh elevated, which needs UseShellExecute
                // true; WaitForExit lets the reservation finish before the caller adds the prefix
                // or starts the listener again.
                var startInfo = new ProcessStartInfo(netshPath, httpUserAccountArgs)
                {
                    Verb = "runas",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = true,
                };

                Process.Start(startInfo)!.WaitForExit();
            }
            catch (Exception ex)
            {
                // Failures are logged and passed on, so StartHttpListener stops and
                // StartAuthAsync's handlers receive them.
                logger?.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// HttpListener Cancellation Method
        /// </summary>
        internal void CancellationTokenCallBack()
        {
            // If the pending context callback runs after this close, it finds the listener not
            // listening, skips handling and only signals the event, so StartAuthAsync wakes and
            // reaches its cancellation check.
            httpListener?.Close();
        }

        /// Start the Http Listener
        private void StartHttpListener()
        {
            // A new listener is made for each sign-in because StartAuthAsync and the callback
            // stop, close and null the previous one.
            httpListener = new HttpListener();

            // Any failure adding the prefix is treated as a missing URL reservation: the
            // reservation is added through netsh and the prefix added once more, and a second
            // failure propagates.
            var isAddeddClbPort = false;
            try
            {
                httpListener.Prefixes.Add(callBack);
            }
            catch
            {
                //If this port is not added already then will be adding it - but under a try catch
                isAddeddClbPort = true;
            }

            if (isAddeddClbPort)
            {
                AddCallBackAddressToMachine(callBack);
                httpListener.Prefixes.Add(callBack);
            }

            try
            {
                // When Start fails with error code 5 the listener is closed and cannot be reused,
                // so after adding the reservation a fresh listener with the same prefix is
                // started; any further failure propagates to StartAuthAsync.
                httpListener.Start();
            }
            catch (HttpListenerException ex) when (ex.ErrorCode == 5)
            {
                httpListener.Close();
                AddCallBackAddressToMachine(callBack);
                httpListener = new HttpListener();
                httpListener.Prefixes.Add(callBack);
                httpListener.Start();
            }
        }

        /// <summary>
        /// Public method to invoke refresh token method
        /// </summary>
        protected override Task RefreshTokenAsync()
        {
            // Runs on the thread pool; a non-success response surfaces as ApiException from
            // ExecuteTokenAPI, and on success the new access token, refresh token and
            // half-lifetime expiry replace the stored ones, as in CallBackDelegate.
            return Task.Run(async () =>
            {
                var bearer = await refreshTokenAsync();
                token = bearer.access_token;
                refreshToken = bearer.refresh_token;

                var expiryTime = (long)bearer.expires_in;
                expiry = DateTime.Now.AddSeconds(expiryTime * 0.5);
            });
        }

        /// <summary>
        /// Refresh Token Method
        /// </summary>
        /// <returns>Task object</returns>
        private Task<dynamic> refreshTokenAsync()
        {
            // Refresh-token grant: the client credentials and the stored refreshToken go in the
            // form body.
            var formContent = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("client_id", clientID),
                new KeyValuePair<string, string>("client_secret", forgeClientSecret),
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("refresh_token", refreshToken)
            });
            // Scope is sent as a header on the request content rather than as a form field.
            formContent.Headers.Add("scope", scope);
            return ExecuteTokenAPI(formContent);
        }

        /// <summary>
        /// Get Token Method.
        /// </summary>
        /// <param name="code">authorization_code</param>
        /// <returns>Task object</returns>
        private Task<dynamic> GetTokenAsync(string code)
        {
            // Authorization-code grant; redirect_uri repeats the callBack value sent in the
            // authorize URL, since the OAuth 2.0 code exchange requires the two to match.
            var formContent = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("client_id", clientID),
                new KeyValuePair<string, string>("client_secret", forgeClientSecret),
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("redirect_uri", callBack),
                new KeyValuePair<string, string>("code", code)
            });
            return ExecuteTokenAPI(formContent);
        }

        /// <summary>
        /// Execute token method
        /// </summary>
        /// <param name="formContent">Form content</param>
        /// <returns>Task object</returns>
        /// <exception cref="ApiException">Api exception</exception>
        private async Task<dynamic> ExecuteTokenAPI(FormUrlEncodedContent formContent)
        {
            // On success the JSON body becomes an ExpandoObject, so callers read access_token,
            // refresh_token and expires_in as dynamic members; on any other status the
            // ApiException carries only the status code, as the response body is not read.
            var result = await httpClient.PostAsync(AuthTokenEndpoint, formContent);
            if (result.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<ExpandoObject>(await result.Content.ReadAsStringAsync())!;
            }

            throw new ApiException("Error calling ThreeLeggedApi->ExecuteTokenAPI", (int)result.StatusCode, string.Empty,
                null);
        }

        /// <summary>
        /// This method is used to launch the browser for users to provides credentials to login for the first time.
        /// Once the login is successfully done, the access_token, refresh_token and expiration time are fetched. 
        /// </summary>
        /// <returns>Task object to do the processing in the background.</returns>
        /// <exception cref="PortInUseException">In case if the port is in use by some other program</exception>
        /// <exception cref="Exception">General exception has occured.</exception>
        protected override Task StartAuthAsync()
        {
            return Task.Run(() =>
            {
                // The port is read before the try so the port-in-use message below can name it.
                var port = GetPortNo(callBack);
                try
                {
                    // The delegate travels to LeggedAsyncWaitForCode as the async state of
                    // BeginGetContext.
                    NewBearerDelegate del = CallBackDelegate;
                    if (!HttpListener.IsSupported)
                    {
                        throw new PlatformNotSupportedException("HttpListener is not supported on this platform");
                    }

                    // 32 random bytes become a 64-character uppercase hex state, e.g. bytes 0A 1B
                    // give "0A-1B" from BitConverter and "0A1B" once dashes are removed;
                    // authException is cleared so a failure from an earlier sign-in is not
                    // rethrown.
                    var stateBytes = new byte[32];
                    using (var rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(stateBytes);
                    }
                    authState = BitConverter.ToString(stateBytes).Replace("-", string.Empty);
                    authException = null;

                    // The listener must be started and the callback registered before the browser
                    // opens, otherwise the redirect could arrive with nothing waiting for it.
                    StartHttpListener();
                    httpListener.BeginGetContext(LeggedAsyncWaitForCode, del);

                    // The escaped scope is lowercased as a whole, so data:read is sent as
                    // data%3aread; percent escapes stay valid in lowercase, but any uppercase
                    // letters in the scope itself are lowered too.
                    var queryparam = "?client_id=" + clientID
                                     + "&response_type=code"
                                     + "&redirect_uri="
                                     + Uri.EscapeDataString(callBack)
                                     + "&scope="
                                     + Uri.EscapeDataString(scope).ToLower()
                                     + "&state="
                                     + Uri.EscapeDataString(authState);
                    var startUrl =
                        forgeAuthUrl + "/authentication/v2/authorize" + queryparam;

                    var psi = new ProcessStartInfo
                    {
                        FileName = startUrl,
                        UseShellExecute = true
                    };

                    // With UseShellExecute the URL opens in the user's default browser.
                    Process.Start(psi);

                    // Blocks this pool thread until LeggedAsyncWaitForCode signals in its finally
                    // block; cancellation is checked only after that wake-up, so a cancelled
                    // sign-in still needs the callback to run and set the event.
                    manualResetEvent.WaitOne();
                    cancellationToken.ThrowIfCancellationRequested();
                    // authException holds the AuthenticationException raised when the callback had
                    // no usable code or state or the token exchange failed.
                    if (authException != null)
                    {
                        throw authException;
                    }
                }
                catch (OperationCanceledException ex)
                {
                    logger!.Error(ex);
                    throw ex;
                }
                catch (HttpListenerException ex)
                {
                    // Error code 32 from the listener is reported as PortInUseException naming the
                    // callback port; other listener errors are logged and rethrown unchanged.
                    if (ex.ErrorCode == 32)
                    {
                        var exception =
                            new PortInUseException(
                                $"{ex} . Please check whether the port {port} is already in use by another process.");
                        logger!.Error(exception);
                        throw exception;
                    }

                    logger!.Error(ex);
                    throw;
                }
                catch (Exception ex)
                {
                    logger!.Error(ex);
                    throw ex;
                }
                finally
                {
                    // Stops and clears the listener if this path failed while it was still
                    // listening; when the callback has already closed it, nothing is done here.
                    if (httpListener?.IsListening ?? false)
                    {
                        httpListener.Stop();
                        httpListener.Close();
                        httpListener = null;
                    }
                }
            }, cancellationToken) ;
        }

        /// <summary>
        /// Async method to wait for code or auth token
        /// </summary>
        /// <param name="ar">Call back result</param>
        private async void LeggedAsyncWaitForCode(IAsyncResult ar)
        {
            try
            {
                // Skipped once the listener has been closed, for instance by
                // CancellationTokenCallBack or Dispose; only the finally block then runs and
                // releases the waiting StartAuthAsync.
                if (httpListener?.IsListening ?? false)
                {
                    var context = httpListener.EndGetContext(ar);
                    var code = context.Request.QueryString["code"];
                    var returnedState = context.Request.QueryString["state"];
                    // The returned state must equal the value generated in StartAuthAsync exactly,
                    // by ordinal comparison; an empty stored state never matches.
                    var stateMatches = !string.IsNullOrEmpty(authState) &&
                                       string.Equals(returnedState, authState, StringComparison.Ordinal);

                    // The browser page is answered before the code is exchanged, so the user sees
                    // it whether or not the exchange later succeeds.
                    var responseString = "<html><body>You can now close this window!</body></html>";
                    var buffer = Encoding.UTF8.GetBytes(responseString);

                    var response = context.Response;
                    response.ContentType = "text/html";
                    response.ContentLength64 = buffer.Length;
                    response.StatusCode = (int)HttpStatusCode.OK;
                    response.OutputStream.Write(buffer, 0, buffer.Length);
                    response.OutputStream.Close();

                    // Only a present code with a matching state is exchanged; otherwise the
                    // delegate gets null, which throws in CallBackDelegate and lands in the catch
                    // below.
                    if (!string.IsNullOrEmpty(code) && stateMatches)
                    {
                        dynamic bearer = await GetTokenAsync(code);
                        var executeAPIMgr = (NewBearerDelegate?)ar.AsyncState;
                        executeAPIMgr?.Invoke(bearer!);
                    }
                    else
                    {
                        var executeAPIMgr = (NewBearerDelegate?)ar.AsyncState;
                        executeAPIMgr?.Invoke(null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including ApiException from the exchange, is logged and turned
                // into a null bearer; the AuthenticationException CallBackDelegate throws for it
                // is kept in authException for StartAuthAsync to rethrow, since an async void
                // method cannot hand exceptions to a caller.
                logger?.Error(ex);
                Console.WriteLine(ex.Message);
                var executeAPIMgr = (NewBearerDelegate?)ar.AsyncState;
                try
                {
                    executeAPIMgr?.Invoke(null);
                }
                catch (Exception authEx)
                {
                    authException = authEx;
                }
            }
            finally
            {
                // Stops the listener and signals the event however this callback ends, so
                // StartAuthAsync is released.
                if (httpListener?.IsListening ?? false)
                {
                    httpListener.Stop();
                    httpListener.Close();
                    httpListener = null;
                }

                manualResetEvent.Set();
            }
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing; disposing httpClient also disposes
            // its handler, and any cleanup error is swallowed.
            if (disposed)
            {
                return;
            }

            disposed = true;

            try
            {
                httpListener?.Close();
                manualResetEvent?.Dispose();
                httpClient?.Dispose();
            }
            catch
            {
                // ignored
            }
        }

        /// New bearer delegate
        internal delegate void NewBearerDelegate(dynamic? bearer);
    }
}
