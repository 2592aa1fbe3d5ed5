/*
 * Links the host and the UI over the transport. Outgoing calls wrap a message in a MessageBundle
 * and send it on a worker thread. Incoming bytes are deserialized, matched to a registered handler
 * by message type, and run either on the host's main thread or on the thread pool. Bad payloads,
 * unknown types, non-request messages, a busy host and handler exceptions all go back to the UI as
 * an ExceptionThrownResponse instead of being thrown here. MessageReceived and MessageProcessed
 * fire around each handler call.
 */
using System.Collections.Concurrent;
using Autodesk.DataExchange.UI.Core.EventArgs;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.HostEvents;
using Autodesk.DataExchange.UI.Messages;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;
using ExecutionContext = Autodesk.DataExchange.UI.Messages.ExecutionContext;

namespace Autodesk.DataExchange.UI.Core
{
  /// <inheritdoc/>
  internal class ServiceRequestHandler : IServiceRequestHandler
  {
    private readonly IMainThreadInvoker invoker;
    private readonly ITransportServer transport;
    /// <summary>
    /// Keyed by message type string, so each type has at most one handler.
    /// </summary>
    private readonly ConcurrentDictionary<string, IMessageHandler> handlers;

    /// <inheritdoc/>
    public event EventHandler<MessageEventArgs> MessageReceived;

    /// <inheritdoc/>
    public event EventHandler<MessageEventArgs> MessageProcessed;

    internal ServiceRequestHandler(IMainThreadInvoker invoker, ITransportServer transport)
    {
      this.invoker = invoker ?? throw new ArgumentNullException(nameof(invoker));
      this.transport = transport ?? throw new ArgumentNullException(nameof(transport));
      // Subscribing in the constructor means incoming messages are dispatched as soon as the
      // object exists, including before any handler is registered.
      this.transport.MessageReceived += HandleMessageReceived;
      this.handlers = new ConcurrentDictionary<string, IMessageHandler>();
    }

    /// <inheritdoc/>
    public void MarkExchangesAsUpdated(IEnumerable<string> exchangeIds)
    {
      var ev = new MarkExchangesAsUpdated(exchangeIds);
      SendMessage(ev);
    }

    /// <inheritdoc/>
    public void RefreshExchangeList()
    {
      var ev = new RefreshExchangeList();
      SendMessage(ev);
    }

    /// <inheritdoc/>
    public void SetWindowState(WindowState windowState)
    {
      var ev = new SetWindowState(windowState);
      SendMessage(ev);
    }

    /// <inheritdoc/>
    public void SetDocumentName(string documentName)
    {
      var ev = new SetDocumentName(documentName);
      SendMessage(ev);
    }

    /// <inheritdoc/>
    public void SetExchangeName(string exchangeName)
    {
      var ev = new SetExchangeName(exchangeName);
      SendMessage(ev);
    }

    /// <inheritdoc/>
    public void SendNotification(string message, Severity severity, int timeoutMs = 5000, string? link = null, string? linkText = null)
    {      
      var ev = new SendNotification(message, severity, timeoutMs, link, linkText);
      SendMessage(ev);
    }

    /// <inheritdoc/>
    public void RegisterMessageHandler(IMessageHandler handler)
    {
      // TryAdd keeps the first handler for a type; registering another handler for the same
      // MessageType has no effect and reports nothing.
      this.handlers.TryAdd(handler.MessageType, handler);
    }

    /// <inheritdoc/>
    public void InvalidateCustomForm(string formId)
    {
      InvalidateCustomForm ev = new InvalidateCustomForm(formId);
      SendMessage(ev);
    }

    /// <inheritdoc />
    public void UpdateProgressStep(string stepId, double percentage)
    {
      UpdateProgressStep ev = new UpdateProgressStep(stepId, percentage);
      SendMessage(ev);
    }

    private void SendMessage(IMessage message)
    {
      // Use Task.Run to push this off to a worker thread and avoid blocking the caller
      _ = Task.Run(() =>
      {
        if (message != null)
        {
          MessageBundle bundle = new MessageBundle(message);
          this.transport.SendAsync(bundle);
        }
      });
    }

    private void HandleMessageReceived(object sender, MessageReceivedEventArgs e)
    {
      MessageBundle bundle = null;
      try
      {
        MessageSerializer serializer = new MessageSerializer();
        // If deserializing fails, the error response carries no request, since none could be read.
        bundle = serializer.Deserialize(e.Message);
      }
      catch (Exception ex)
      {
        ExceptionThrownResponse response =
          new ExceptionThrownResponse(ex.Message);
        response.StackTrace = ex.Consolidate();

        this.SendMessageBundle(new MessageBundle(message: response));
        return;
      }

      IMessageHandler? handler = null;
      // The lookup runs before the BaseRequest check, so an unregistered type is reported as
      // having no handler even when it is not a request.
      this.handlers.TryGetValue(bundle.Message.MessageType, out handler);

      if (handler == null)
      {
        string errorText = "No handler found for message type: " + bundle.Message.MessageType;
        this.SendErrorResponse(errorText, bundle.Message);
        return;
      }

      if (!(bundle.Message is BaseRequest request))
      {
        string errorText = "Message type " + bundle.Message.MessageType +
            " does not inherit from BaseRequest";
        this.SendErrorResponse(errorText, bundle.Message);
        return;
      }

      // ApiContext requests must run on the host's main thread. MainThreadChecker is asked first;
      // if it reports false, the UI gets a host-busy error and the request is dropped rather than
      // queued.
      if (request.Context == ExecutionContext.ApiContext)
      {        
        MainThreadChecker.CheckAvailability(this.invoker).ContinueWith(task =>
        {
          if (task.Result == true)
          {
            // We can safely do a work without blocking the start of receive
            invoker.InvokeAsync(() => HandleMessage(bundle, handler));
          }
          else
          {
            var response = new ExceptionThrownResponse("Host is busy", request);
            response.ExceptionFullName = "Autodesk.DataExchange.Exceptions.HostBusyException";
            this.SendMessageBundle(new MessageBundle(message: response));
          }
        });
      }
      else
      {
        // All other contexts run the handler on the thread pool without going through the invoker.
        _ = Task.Run(() => HandleMessage(bundle, handler));
      }
    }

    private async Task<bool> HandleMessage(MessageBundle inBundle, IMessageHandler handler)
    {
      // This event fires on whichever thread runs the handler: the main thread for ApiContext
      // requests, a pool thread otherwise.
      MessageReceived?.Invoke(this, new MessageEventArgs(inBundle.Message));

      MessageBundle result;
      try
      {
        result = await handler.HandleAsync(inBundle);
      }
      catch (Exception ex)
      {
        // A throwing handler still produces a reply, carrying the exception message, the
        // consolidated stack trace and the exception's type name, tied to the original message.
        result = new MessageBundle(message: new ExceptionThrownResponse(ex.Message, inBundle.Message)
          {
            StackTrace = ex.Consolidate(),
            ExceptionFullName = ex.GetType().FullName,
          });
      }

      // Subscribers see the outgoing reply, including an error reply, before it is sent.
      MessageProcessed?.Invoke(this, new MessageEventArgs(result.Message));

      // Returns the transport's result for sending the reply.
      return await this.SendMessageBundle(result);
    }

    private async Task<bool> SendErrorResponse(string errorMessage, IMessage message)
    {
      ExceptionThrownResponse response =
        new ExceptionThrownResponse(errorMessage, message);
      return await this.SendMessageBundle(new MessageBundle(message: response));
    }

    private async Task<bool> SendMessageBundle(MessageBundle bundle)
    {
      return await this.transport.SendAsync(bundle);
    }
  }
}
