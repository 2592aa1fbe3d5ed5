using System.Net.WebSockets;
using Autodesk.DataExchange.UI.Core.EventArgs;

namespace Autodesk.DataExchange.UI.Core
{
  /// <summary>
  /// Represents a connection to a web socket client (single UI instance).
  /// </summary>
  internal class SocketConnection
  {
    /// <summary>
    /// A WebSocket allows only one outstanding send. This gate serializes concurrent SendAsync
    /// calls.
    /// </summary>
    private readonly SemaphoreSlim sendSemaphore = new SemaphoreSlim(1, 1);
    private readonly string connectionId = Guid.NewGuid().ToString();
    private WebSocket socket;

    /// <summary>
    /// Called when the socket client disconnects.
    /// </summary>
    public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;

    /// <summary>
    /// Called when a message is received.
    /// </summary>
    public event EventHandler<MessageReceivedEventArgs> MessageReceived;

    /// <summary>
    /// A uniq identifier for the connection.
    /// </summary>
    internal string ConnectionId => connectionId;

    private SocketConnection(WebSocket socket)
    {
      this.socket = socket;
    }

    /// <summary>
    /// Create a new instance from an http context
    /// </summary>
    internal async static Task<SocketConnection?> CreateFromContext(System.Net.HttpListenerContext context)
    {
      try
      {
        // Plain HTTP requests yield null, as do failed handshakes; callers must check.
        if (context.Request.IsWebSocketRequest)
        {
          HttpListenerWebSocketContext webSocketContext = await context.AcceptWebSocketAsync(
            subProtocol: null);
          return new SocketConnection(webSocketContext.WebSocket);
        }
        else
        {
          return null;
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine("Error creating socket connection: " + ex.Message);
        return null;
      }
    }

    /// <summary>
    /// Starts processing
    /// </summary>
    internal void BeginHandleSocket()
    {
      // Let this run asynchronously
      _ = Task.Run(async () =>
      {
        // The loop ends once the state leaves Open, for example after a close frame or after
        // DisconnectAsync clears the socket.
        while (this.socket != null && this.socket.State == WebSocketState.Open)
        {
          // Wait for a message from the socket client
          byte[]? bytes = await ReceiveSingleMessageAsync(this.socket);
          // Null means a close frame or a receive error, and empty payloads carry nothing. Neither
          // raises MessageReceived.
          if (bytes != null && bytes.Length > 0)
          {
            // A message has been received
            MessageReceived?.Invoke(this, new MessageReceivedEventArgs(bytes));
          }
        }

        // If execution as reached this point, the UI socket has disconnected.
        this.ClientDisconnected?.Invoke(this, new ClientDisconnectedEventArgs());
      });
    }

    /// <summary>
    /// Disconnect from the web socket client
    /// </summary>
    internal async Task DisconnectAsync()
    {
      if (this.socket != null)
      {
        // CloseAsync is only valid in these two states. In any other state the socket is just
        // disposed.
        if (this.socket.State == WebSocketState.Open || this.socket.State == WebSocketState.CloseReceived)
        {
          await this.socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closed by server", CancellationToken.None);
        }

        // After this the receive loop also exits and raises ClientDisconnected, so subscribers may
        // see the event twice.
        this.socket.Dispose();
        this.socket = null;
        // Notify of the disconnect
        this.ClientDisconnected?.Invoke(this, new ClientDisconnectedEventArgs());
      }
    }

    /// <summary>
    /// Writes bytes to the web socket client
    /// </summary>
    internal async Task<bool> SendAsync(byte[] data)
    {
      try
      {
        // A missing socket or empty data returns false without sending anything.
        if (this.socket != null && data != null && data.Length > 0)
        {
          ArraySegment<byte> buffer = new ArraySegment<byte>(data);
          await this.sendSemaphore.WaitAsync();
          try
          {
            // Write the entire JSON string as a single WebSocket message.
            await this.socket.SendAsync(buffer, WebSocketMessageType.Binary, endOfMessage: true, CancellationToken.None);
            return true;
          }
          finally
          {
            this.sendSemaphore.Release();
          }
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine("Error sending data: " + ex.Message);
      }

      return false;

    }

    /// <summary>
    /// Wait until the entire message is received before returning
    /// </summary>
    /// <param name="socket"></param>
    /// <returns>byte array containing a fully received message</returns>
    private static async Task<byte[]?> ReceiveSingleMessageAsync(WebSocket socket)
    {
      try
      {
        using MemoryStream stream = new MemoryStream();
        // we read in 1 MB blocks since the
        // socket does not know how large a message
        // we will receive; instead we read until
        // we receive a message end for a single message
        var buffer = new ArraySegment<byte>(new byte[1024 * 1024 * 1]);
        WebSocketReceiveResult result;
        do
        {
          result = await socket.ReceiveAsync(buffer, CancellationToken.None);
          stream.Write(buffer.Array, buffer.Offset, result.Count);
        }
        while (!result.EndOfMessage && result.CloseStatus == null);
        // On a close frame any partial data is discarded and null is returned.
        return result.CloseStatus != null ? null : stream.ToArray();
      }
      catch (Exception ex)
      {
        System.Console.WriteLine("Error receiving data: " + ex.Message);
        return null;
      }
    }
  }
}
