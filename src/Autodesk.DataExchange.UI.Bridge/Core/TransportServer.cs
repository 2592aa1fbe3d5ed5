using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.Core
{
    using Autodesk.DataExchange.UI.Core.EventArgs;
    using Autodesk.DataExchange.UI.Core.Interfaces;
    using Autodesk.DataExchange.UI.Messages;


    /// <summary>
    /// Hosts a local HttpListener that accepts WebSocket clients and sends outgoing messages to
    /// every connection. It also matches responses to dispatched requests by message ID.
    /// </summary>
    internal class TransportServer :
        ITransportServer, IDisposable
    {
        private readonly ConcurrentDictionary<string, SocketConnection> connections;
        /// <summary>
        /// Created lazily by DispatchRequestAsync and null while no request has been dispatched. A
        /// null value for a key means that request is still waiting.
        /// </summary>
        private ConcurrentDictionary<string, BaseResponse> requestResponseMap;
        private readonly MessageSerializer messageSerializer = new MessageSerializer();
        private HttpListener server;
        private CancellationTokenSource cancellationToken;
        private string connectionString = string.Empty;

        internal TransportServer()
        {
            this.connections = new ConcurrentDictionary<string, SocketConnection>();
        }

        /// <summary>
        /// Occurs when the connection to the client has been established.
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> ClientConnected;

        /// <summary>
        /// Occurs when the connection to the client has stopped.
        /// </summary>
        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;

        /// <summary>
        /// Occurs when a message has been received from the client.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Gets the WebSocket address used to connect with the user interface.
        /// </summary>
        public string ConnectionString => this.connectionString;

        /// <summary>
        /// Indicates whether the transport is connected to a user interface process.
        /// </summary>
        public bool Connected => this.connections.Count > 0;

        public async Task StartAsync()
        {
            // Scans 16888 through 18887 in order. Returns the first loopback port that binds, or
            // -1.
            int webSocketPort = await GetAvailablePort();

            // Build our connection string and append a session id.
            // This ensures users are able to connect to us.
            string sessionId = Guid.NewGuid().ToString();
            connectionString = $"http://localhost:{webSocketPort}/{sessionId}/";

            // We were not able to find an available port.
            if (webSocketPort == -1)
            {
                throw new Exception("No available port found for WebSocket");
            }

            this.server = new HttpListener();
            this.server.Prefixes.Add(connectionString);
            this.server.Start();

            // Cancellation token used to break the loop.
            this.cancellationToken = new CancellationTokenSource();
            // Captured locally because StopAsync disposes the source and sets the field to null.
            CancellationToken token = cancellationToken.Token;

            // Background task will continuously listen for incoming connections.
            _ = Task.Run(async () =>
            {
                // Cancellation alone does not unblock GetContextAsync. The pending call fails when
                // StopAsync stops the listener, which ends the loop.
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        // Wait for a connection.
                        HttpListenerContext context = await this.server.GetContextAsync();

                        // Accept our WebSocket connection.
                        SocketConnection socketConnection = await SocketConnection.CreateFromContext(context);
                        // Null means the upgrade was not accepted; that request gets a 400 and the
                        // loop keeps listening.
                        if (socketConnection != null)
                        {
                            // Listen for State and Message events.
                            socketConnection.ClientDisconnected += this.HandleClientDisconnected;
                            // Handlers are attached before the connection is stored and before
                            // BeginHandleSocket, so no disconnect or message goes unobserved.
                            socketConnection.MessageReceived += this.HandleMessageReceived;

                            // Keep track of our connections.
                            this.connections.TryAdd(socketConnection.ConnectionId, socketConnection);

                            // Inform others we've been connected.
                            this.ClientConnected?.Invoke(this, new ClientConnectedEventArgs());

                            // Begin listening for messages.
                            socketConnection.BeginHandleSocket();
                        }
                        else
                        {
                            // We were not able to accept our web socket connection.
                            context.Response.StatusCode = 400;
                            context.Response.Close();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // We were stopped.
                        break;
                    }
                    catch (HttpListenerException)
                    {
                        // The listener was instructed to stop.
                        break;
                    }
                }
            },token);
        }

        public async Task StopAsync()
        {
            // Break our connections loop.
            if (this.cancellationToken != null)
            {
                // Cancelling first ends the accept loop. Nulling the field makes a second
                // StopAsync skip this block.
                this.cancellationToken.Cancel();
                this.cancellationToken.Dispose();
                this.cancellationToken = null;
            }

            // Close our connections.
            foreach (SocketConnection connection in this.connections.Values)
            {
                // Disconnects run one at a time. A disconnect handler may remove entries during
                // this loop, and ConcurrentDictionary enumeration tolerates that.
                await connection.DisconnectAsync();
            }
            // Empties the map even if no disconnect event removed an entry, so Connected reports
            // false afterwards.
            this.connections.Clear();

            // Stop our server.
            if (this.server != null)
            {
                // Stop makes a pending GetContextAsync fail, ending the accept loop. Close then
                // releases the listener.
                this.server.Stop();
                this.server.Close();
                this.server = null;
            }
        }

        public async Task<bool> SendAsync(MessageBundle bundle)
        {
            if (bundle == null)
            {
                // A null bundle is reported as not sent.
                return false;
            }

            // See if we have a corresponding message awaiting a response,
            // and update its response if so.
            if (TryHandleResponse(bundle?.Message as BaseResponse))
            {
                // A response to a request from DispatchRequestAsync is stored for
                // WaitForResponseAsync and never goes over a socket.
                return true;
            }

            // Serialize our message bundle for delivery.
            MessageSerializer serializer = new MessageSerializer();
            byte[] data = serializer.Serialize(bundle);

            // Send/Receive data through WebSocket.
            System.Collections.Generic.List<Task<bool>> tasks = new System.Collections.Generic.List<Task<bool>>();
            // Goes to every connected client. With no connections nothing goes out, and true is
            // still returned.
            foreach (SocketConnection connection in this.connections.Values)
            {
                tasks.Add(connection.SendAsync(data));
            }

            // Wait for all to finish.
            await Task.WhenAll(tasks);

            // We handled the request.
            return true;
        }

        public async Task DispatchRequestAsync(BaseRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Initialize the request-response map the first time we need it.
            if (this.requestResponseMap == null)
            {
                // The map is installed only if it is still null, so concurrent first calls share
                // one dictionary.
                _ = Interlocked.CompareExchange(
                    ref this.requestResponseMap,
                    new ConcurrentDictionary<string, BaseResponse>(),
                    null
                );
            }

            // We generate a distinct message ID and type which are used to match a Response later.
            request.MessageId = Guid.NewGuid().ToString();
            // Any caller-set MessageId is replaced. MessageType becomes the class name, so a
            // FooRequest gets "FooRequest".
            request.MessageType = request.GetType().Name;

            // Add the pending request to our reference map.
            _ = this.requestResponseMap.TryAdd(request.MessageId, null);

            // The server doesn't have a connection to its own WebSocket, so triggering an async
            // handler for a received message is our next best thing.
            await Task.Run(() =>
            {
                // The pending slot was added first, so a response produced while this message is
                // handled can fill it.
                MessageBundle requestBundle = new MessageBundle(request, null);
                var requestData = this.messageSerializer.Serialize(requestBundle);
                // Raised on a thread-pool thread as if a client had sent it, so the normal
                // MessageReceived handlers process it.
                this.MessageReceived?.Invoke(this, new MessageReceivedEventArgs(requestData));
            });
        }

        public async Task<BaseResponse> WaitForResponseAsync(string requestId, int timeoutMs = 28_800_000)
        {
            // 8 hour timeout
            if (string.IsNullOrEmpty(requestId))
            {
                throw new ArgumentException("Request ID must not be null or empty.", nameof(requestId));
            }

            // Polled every 500 ms. The default 28,800,000 ms is 8 hours, or about 57,600 polls.
            TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMs);
            DateTime startTime = DateTime.UtcNow;

            while (DateTime.UtcNow - startTime < timeout)
            {
                // The map is created by DispatchRequestAsync, so waiting requires a prior
                // dispatch.
                if (this.requestResponseMap.TryGetValue(requestId, out BaseResponse response))
                {
                    // Null means the request is still pending. TryRemove returns the stored
                    // response and frees the slot in one step.
                    if (response != null)
                    {
                        // Cleanup
                        if (this.requestResponseMap.TryRemove(requestId, out response))
                        {
                            return response;
                        }
                    }
                }

                // A response can be picked up up to 500 ms after it arrives.
                await Task.Delay(500); // poll every 500ms
            }

            // Cleanup on timeout.
            _ = this.requestResponseMap.TryRemove(requestId, out _);
            // With the slot gone, a late response makes TryUpdate fail and is sent normally
            // instead.
            return null;
        }

        /// <summary>
        /// Blocks the calling thread until StopAsync finishes. Task.Run keeps the wait off any
        /// captured synchronization context.
        /// </summary>
        public void Dispose()
        {
            // Shutdown ourself.
            Task.Run(StopAsync).Wait();
        }

        /// <summary>
        /// Tries to return an available port between 16,888 and 18,887
        /// </summary>
        private static Task<int> GetAvailablePort()
        {
            // Covers 2000 ports, 16888 through 18887 inclusive.
            for (int port = 16888; port < (16888 + 2000); port++)
            {
                if (IsPortAvailable(port))
                {
                    return Task.FromResult(port);
                }
            }

            // -1 signals that every port in the range was taken.
            return Task.FromResult(-1);
        }

        /// <summary>
        /// Checks to see if a port is available.
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private static bool IsPortAvailable(int port)
        {
            // The probe socket is disposed immediately, so the port is released again and not held
            // for the listener.
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Called when a client has been disconnected from the UI process.
        /// </summary>
        private void HandleClientDisconnected(object sender, ClientDisconnectedEventArgs e)
        {
            // The sender is the SocketConnection itself; events from other senders are ignored.
            if (sender is SocketConnection connection)
            {
                // No longer need to listen for events.
                connection.ClientDisconnected -= this.HandleClientDisconnected;
                // Unsubscribing stops further events from the closed connection and drops the
                // server's references to it.
                connection.MessageReceived -= this.HandleMessageReceived;

                // We no longer have this connection.
                _ = connections.TryRemove(connection.ConnectionId, out _);

                // Forwarded with this server as sender, so subscribers never see the
                // SocketConnection.
                this.ClientDisconnected?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Called when a message (raw data) has been received from the client's connection.
        /// </summary>
        private void HandleMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Host is around to handle the message.
            this.MessageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Tries to handle a received message as a response to a Request.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private bool TryHandleResponse(BaseResponse response)
        {
            if (response == null)
            {
                return false;
            }

            // TryUpdate below succeeds only while the slot still holds null. A second response for
            // the same ID, or one after a timeout, is therefore sent normally.
            if (this.requestResponseMap == null)
            {
                return false;
            }

            // Check if the requestResponseMap contains the message ID of our Response.
            // A requestResponseMap may not be defined if this transport server instance
            // is running as UI host.
            return this.requestResponseMap.TryUpdate(response.MessageId, response, null);
        }
    }
}
