using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.EventArgs;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.TestHarness
{
    using Core = Autodesk.DataExchange.Core;

    /// <summary>
    /// Represents an in-process ready to use wrapper implementation of the Connector API service interface.
    /// </summary>
    internal class WrapperConnectorAPI : IWrapperConnectorAPI
    {
        private readonly IInteropBridge bridge;

        /// <summary>
        /// These stay null when no registry is passed and the bridge is not an InteropBridge.
        /// GetDataExchangeAsync and SendRequestAsync use them with !, so they need a registry.
        /// </summary>
        private readonly IExchange? exchange;
        private readonly IExchangeReader? exchangeReader;

        private readonly ITransportServer? transportServer;

        /// <summary>
        /// Event triggered when the hosting control is closed.
        /// </summary>
        public event EventHandler? ConnectorClosed;

        /// <summary>
        /// Event triggered when exchanges are loaded.
        /// </summary>
        internal event EventHandler<ExchangesLoadedEventArgs>? ExchangesLoaded;

        /// <summary>
        /// Constructs a wrapper to avoid dependency on a parent process and test UI.
        /// </summary>
        public WrapperConnectorAPI(IInteropBridge bridge, IApplicationRegistry? registry = null)
        {
            this.bridge = bridge;
            this.bridge.ClientStateChanged += ClientStateChanged;

            // Falls back to the registry of a concrete InteropBridge; any other bridge type yields
            // null here.
            registry ??= (bridge as InteropBridge)?.GetApplicationRegistry();

            exchange = registry?.GetRequiredService<IExchange>();
            exchangeReader = registry?.GetRequiredService<IExchangeReader>();

            transportServer = registry?.GetRequiredService<ITransportServer>();
        }

        private void ClientStateChanged(object? sender, ClientStateChangedEventArgs e)
        {
            // Only a disconnect raises ConnectorClosed; a state change to connected is ignored.
            if (!e.IsConnected)
            {
                var eventArgument = new System.EventArgs();
                ConnectorClosed?.Invoke(this, eventArgument);
            }
        }

        /// <summary>
        /// Creates a new Exchange.
        /// </summary>
        /// <param name="name">The name of the Exchange.</param>
        /// <param name="folderId">The folder ID where the Exchange will be created.</param>
        /// <param name="projectId">The project ID associated with the Exchange.</param>
        /// <param name="hubId">The hub ID associated with the Exchange.</param>
        /// <returns>The created Exchange item.</returns>
        public async Task<Core.ExchangeItem> CreateExchangeAsync(string name, string folderId, string projectId, string hubId)
        {
            bridge.SendNotification($"Creating exchange '{name}'...", Severity.Info);
            // The form is fetched and committed before the create request, so the host has cached
            // the advanced create options by the time it handles the create.
            await InjectCustomFormRequestsAsync(CustomFormId.AdvancedCreateOptions);
            var createExchangeRequest = new CreateExchangeRequest()
            {
                Params = new CreateExchangeParams()
                {
                    ExchangeName = name,
                    FolderId = folderId,
                    ProjectId = projectId,
                    HubId = hubId
                }
            };
            var response = await SendRequestAsync<CreateExchangeResponse>(createExchangeRequest);
            var item = ToExchangeItem(response.Exchange!);
            // The success notice and list refresh run only after the host returned the expected
            // response type; any error throws before this point.
            NotifyAndRefreshExchangeList($"Exchange '{name}' created successfully.");
            return item;
        }

        /// <summary>
        /// Updates the exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange to update.</param>
        /// <returns>The updated exchange item.</returns>
        public async Task<Core.ExchangeItem?> UpdateExchangeAsync(string name)
        {
            bridge.SendNotification($"Updating exchange '{name}'...", Severity.Info);
            var exchangeParams = await GetDataExchangeAsync(name);
            // The lookup is by exact title. When nothing matches, the method throws before
            // anything is sent to the host.
            if (exchangeParams == null)
            {
                throw new Exception("Exchange not found");
            }
            var updateExchangeRequest = new UpdateExchangeRequest()
            {
                Params = exchangeParams
            };
            var response = await SendRequestAsync<UpdateExchangeResponse>(updateExchangeRequest);
            var item = ToExchangeItem(response.Exchange!);
            NotifyAndRefreshExchangeList($"Exchange '{name}' updated successfully.");
            return item;
        }

        /// <summary>
        /// Deletes an exchange asynchronously.
        /// </summary>
        /// <param name="name">The name of the Exchange Item to be deleted.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task DeleteExchangeAsync(string name)
        {
            bridge.SendNotification($"Deleting exchange '{name}'...", Severity.Info);
            var exchangeParams = await GetDataExchangeAsync(name);
            if (exchangeParams == null)
            {
                throw new Exception("Exchange not found");
            }
            var deleteExchangesRequest = new DeleteExchangesRequest()
            {
                Params = [exchangeParams]
            };
            _ = await SendRequestAsync<SimpleBooleanResponse>(deleteExchangesRequest);
            NotifyAndRefreshExchangeList($"Exchange '{name}' deleted successfully.");
        }

        /// <summary>
        /// Loads an exchange with the specified identifier.
        /// </summary>
        /// <param name="identifier">The identifier of the exchange.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task LoadExchangeAsync(DataExchangeIdentifier identifier)
        {
            bridge.SendNotification($"Loading exchange '{identifier.ExchangeId}'...", Severity.Info);
            await InjectCustomFormRequestsAsync(CustomFormId.AdvancedLoadOptions);
            var request = new LoadExchangeRequest()
            {
                Identifier = identifier
            };
            // Falls back to the exchange id for the notice when the response carries no title.
            var name = (await SendRequestAsync<LoadExchangeResponse>(request))?.Exchange?.ExchangeTitle ?? identifier.ExchangeId;
            NotifyAndRefreshExchangeList($"Exchange '{name}' loaded successfully.");
        }

        /// <summary>
        /// Loads the latest exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        public async Task LoadLatestExchangeAsync(string name)
        {
            bridge.SendNotification($"Loading latest exchange '{name}'...", Severity.Info);
            var exchange = await GetDataExchangeAsync(name);
            var request = new GetLatestExchangeRequest { Params = exchange };
            _ = await SendRequestAsync<GetLatestExchangeResponse>(request);
            NotifyAndRefreshExchangeList($"Latest exchange '{name}' loaded successfully.");
        }

        /// <summary>
        /// Unloads an exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        public async Task UnloadExchangeAsync(string name)
        {
            var exchange = await GetDataExchangeAsync(name);
            var request = new UnloadExchangesRequest()
            {
                Params = [exchange]
            };
            _ = await SendRequestAsync<UnloadExchangesResponse>(request);
            NotifyAndRefreshExchangeList($"Exchange '{name}' unloaded successfully.");
        }

        /// <summary>
        /// Performs the selection of elements based on the specified exchange names.
        /// </summary>
        /// <param name="exchangeNames">The list of exchange names.</param>
        public async Task SelectElementsAsync(List<string> exchangeNames)
        {
            var items = await GetDataExchangesAsync();
            // Case-sensitive exact title match. Names with no exchange are dropped, and a repeated
            // title selects every exchange that shares it. An empty result still sends a request
            // with no ids.
            var nameIds = items.Where(e => exchangeNames.Contains(e.ExchangeTitle)).Select(e => e.ExchangeID).ToList();
            var simpleBooleanRequest = new SelectElementsRequest
            {
                ExchangeIds = nameIds
            };
            _ = await SendRequestAsync<SimpleBooleanResponse>(simpleBooleanRequest);
        }

        /// <summary>
        /// Copies the exchange link asynchronously.
        /// </summary>
        /// <param name="name">The name of the <see cref="Core.ExchangeItem"/>.</param>
        public async Task CopyExchangeLinkAsync(string name)
        {
            var exchange = await GetDataExchangeAsync(name);
            // When no exchange has this name, nothing is sent and the call completes without
            // error.
            if (exchange != null)
            {
                var request = new GetExchangeLinkRequest()
                {
                    Params = exchange
                };
                _ = await SendRequestAsync<GetExchangeLinkResponse>(request);
            }
        }

        /// <summary>
        /// Asynchronously views the exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the Exchange item to view.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task ViewExchangeAsync(string name)
        {
            var exchange = await GetDataExchangeAsync(name);
            if (exchange != null)
            {
                var viewExchangeRequest = new ViewExchangeOnWebRequest()
                {
                    Params = exchange
                };
                _ = await SendRequestAsync<SimpleBooleanResponse>(viewExchangeRequest);
            }
        }

        /// <summary>
        /// Retrieves the notifications asynchronously.
        /// </summary>
        /// <returns>An enumerable collection of NotificationInfo objects representing the notifications.</returns>
        public Task<IEnumerable<NotificationInfo>?> GetNotificationsAsync()
        {
            return Task.FromResult<IEnumerable<NotificationInfo>?>(Enumerable.Empty<NotificationInfo>());
        }

        /// <summary>
        /// Retrieves the exchange item asynchronously based on the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange item.</param>
        /// <returns>The exchange item with the specified name, or null if not found.</returns>
        public async Task<Core.ExchangeItem?> GetExchangeItemAsync(string name)
        {
            var result = await GetDataExchangeAsync(name);
            return result != null ? ToExchangeItem(result) : null;
        }

        /// <summary>
        /// Retrieves a collection of exchange items asynchronously.
        /// </summary>
        /// <returns>An enumerable collection of exchange items.</returns>
        public async Task<IEnumerable<Core.ExchangeItem>?> GetExchangesAsync()
        {
            var request = new GetExchangesRequest
            {
                Filter = new ExchangeSearchFilter()
            };
            var response = await SendRequestAsync<GetExchangesResponse>(request);
            // Materialized into a list, so enumerating the result later does not repeat the
            // conversion.
            return response.Exchanges.Select(ToExchangeItem).ToList();
        }

        /// <summary>
        /// Closes the connector asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task CloseConnectorAsync()
        {
            // ConnectorClosed is not raised here; it comes only from a client disconnect.
            bridge.SetWindowState(WindowState.Close);
            return Task.CompletedTask;
        }

        private async Task<Core.Models.DataExchange?> GetDataExchangeAsync(string name)
        {
            var filter = new ExchangeSearchFilter { ExchangeName = name };
            // The filter narrows by name, but the exact title check below decides the result. When
            // titles repeat, the first match wins.
            var result = await exchange!.GetExchangesAsync(filter);
            return result?.FirstOrDefault(e => e.ExchangeTitle == name);
        }

        private async Task<IEnumerable<Core.Models.DataExchange>> GetDataExchangesAsync()
        {
            var filter = new ExchangeSearchFilter();
            return await exchange!.GetExchangesAsync(filter);
        }

        private static Core.ExchangeItem ToExchangeItem(Core.Models.DataExchange exchange)
        {
            var item = new Core.ExchangeItem();
            item.FromDataExchange(exchange);
            return item;
        }

        private void NotifyAndRefreshExchangeList(string message)
        {
            bridge.SendNotification(message, Severity.Success);
            bridge.RefreshExchangeList();
        }

        /// <summary>
        /// Drives the host's custom form as a user would: fetch the form, fetch image content if it
        /// has an image viewer, then commit. A response with a null form is still committed.
        /// </summary>
        private async Task InjectCustomFormRequestsAsync(string customFormId)
        {
            var getCustomFormRequest = new GetCustomFormRequest
            {
                FormId = customFormId
            };
            var result = await SendRequestAsync<GetCustomFormResponse>(getCustomFormRequest);
            if (result == null)
            {
                return; // something went wrong
            }
            var form = result.Form;
            // Content is requested only for the first ImageViewer input.
            if (form?.InputDescriptors?.FirstOrDefault(i => i.InputType == InputType.ImageViewer) is ImageViewerDescriptor imageViewer)
            {
                _ = await SendRequestAsync<GetCustomInputContentResponse>(
                    new GetCustomInputContentRequest
                    {
                        FormId = customFormId,
                        InputId = imageViewer.Id
                    });
            }

            _ = await SendRequestAsync<SimpleBooleanResponse>(
                    new HandleFormSubmissionRequest
                    {
                        FormId = customFormId,
                        Commit = true
                    });
        }

        private async Task<TResponse> SendRequestAsync<TResponse>(BaseRequest request) where TResponse : BaseResponse
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // Every send gets a fresh id, and the response is matched on that id alone.
            request.MessageId = Guid.NewGuid().ToString();
            // The runtime class name becomes the wire message type, matching each request's
            // GetMessageType.
            request.MessageType = request.GetType().Name;

            // Dispatch comes before the wait, which is keyed on the id assigned above.
            await transportServer!.DispatchRequestAsync(request);

            var response = await transportServer.WaitForResponseAsync(request.MessageId, 28800000);

            if (response == null)
                throw new Exception("No response received for request " + request.MessageId);

            // Any other response type counts as an error. An ExceptionThrownResponse contributes
            // its message and anything else a generic one; the stack trace and exception name are
            // not passed on.
            if (response is not TResponse typedResponse)
                throw new Exception((response as ExceptionThrownResponse)?.Message ?? "Unknown error occurred.");

            return typedResponse;
        }
    }
}
