using System;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    using Autodesk.DataExchange.UI.Core.EventArgs;
    using Autodesk.DataExchange.UI.Messages;

    /// <summary>
    /// Communicates with another process to exchange messages between them.
    /// </summary>
    internal interface ITransportServer
    {
        /// <summary>
        /// Occurs when the the client process has started.
        /// </summary>
        event EventHandler<ClientConnectedEventArgs> ClientConnected;

        /// <summary>
        /// Occurs when the client process has exited.
        /// </summary>
        event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;

        /// <summary>
        /// Occurs when the client has sent a message.
        /// </summary>
        event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Address which the client can use to connect.
        /// </summary>
        string ConnectionString { get; }

        /// <summary>
        /// Returns true if a client is connected to this transport server.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Starts a local server which the client can connect with.
        /// </summary>
        Task StartAsync();

        /// <summary>
        /// Stops the local server which the client uses for communication.
        /// </summary>
        Task StopAsync();

        /// <summary>
        /// Sends a message to the client.
        /// </summary>
        Task<bool> SendAsync(MessageBundle bundle);

        /// <summary>
        /// Sends a request to the client as though it was received over the
        /// WebSocket from another process.
        /// </summary>
        /// <param name="request">Request</param>
        Task DispatchRequestAsync(BaseRequest request);

        /// <summary>
        /// Waits for the client to send a response to a previously dispatched request.
        /// </summary>
        /// <param name="requestId">Id of the message which originated the request.</param>
        /// <param name="timeoutMs">How long to wait for the response before timing out.</param>
        /// <returns></returns>
        Task<BaseResponse> WaitForResponseAsync(string requestId, int timeoutMs = 28_800_000);  // 8 hour timeout
    }
}
