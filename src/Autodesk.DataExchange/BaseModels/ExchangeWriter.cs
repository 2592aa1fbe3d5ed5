/*
 * Creates data exchanges through the client and turns the service reply into a DataExchange model.
 * CreateExchangeAsync merges platform attributes into the caller's input and raises
 * BeforeCreateExchange. It then builds the request with GetExchangeRequest, sends it and throws on
 * failure. After that it fills in a missing project name from the hosting provider and raises
 * AfterCreateExchange with the finished model. The shared SDK options come from the concrete
 * Client at construction or from SetSDKOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.Resources.Properties;

namespace Autodesk.DataExchange.BaseModels
{
    internal class ExchangeWriter : IExchangeWriter
    {
        /// <summary>
        /// Logging calls use the null-conditional operator, so they are skipped while this is null.
        /// </summary>
        protected SDKOptions _sDKOptions;
        protected internal IClient Client { get; }

        public event EventHandler<BeforeCreateExchangeEventArgs> BeforeCreateExchange;
        public event EventHandler<AfterCreateExchangeEventArgs> AfterCreateExchange;
        public event EventHandler ViewableGenerationCompleted;
        public event EventHandler ViewableGenerationStarted;


        /// <summary>
        /// Replaces the options taken from the client, so later calls use the new logger and
        /// hosting provider.
        /// </summary>
        internal void SetSDKOptions(SDKOptions sdkOptions)
        {
            _sDKOptions = sdkOptions;
        }
        internal ExchangeWriter(IClient client)
        {
            Client = client;
            // The as-cast yields null for any other IClient implementation, which leaves the
            // options unset until SetSDKOptions is called.
            _sDKOptions = (Client as Client)?.SDKOptions;
        }

        public async Task<Core.Models.DataExchange> CreateExchangeAsync(ExchangeInput exchange, CancellationToken cancellationToken = default)
        {
            var projectName = exchange.ProjectName;
            _sDKOptions?.Logger.Debug($"Starting Exchange Creation.");
            var platformAttributes = (Client as Client)?.PlatformAttributes;
            if (platformAttributes != null)
            {
                // The attributes are added to the caller's own ExchangeInput, so they stay on it
                // after the call and GetExchangeRequest carries them into the request.
                foreach (var attribute in platformAttributes())
                {
                    exchange.Attributes.Add(attribute.Key,attribute.Value);
                }
            }
            var bevent = new BeforeCreateExchangeEventArgs() { ExchangeInput = exchange };
            // Handlers run after the merge and before the request is built, so any edits they make
            // to ExchangeInput reach the service.
            BeforeCreateExchange?.Invoke(this, bevent);
            var exchangeRequest = GetExchangeRequest(exchange);
            var result = await Client?.CreateExchangeAsync(exchangeRequest, cancellationToken)!;

            if (result.IsFailed)
            {
                // The first error wins: its exception is rethrown if it has one, otherwise its
                // message is wrapped. A failure with no errors gets a generic resource message.
                if (result.Errors.Any())
                {
                    var error = result.Errors.FirstOrDefault();
                    throw error.Exception ?? new Exception(error.Message);
                }

                throw new Exception(Resources.Properties.Resources.DataExchangeCreationFailedUnknownError);
            }

            result.ValidateResponseForOperationCanceled();

            var exchangeDetails = result.Value;
            // The hosting provider is asked for the project name only when the caller supplied
            // none, and a null result becomes an empty string.
            if (string.IsNullOrEmpty(projectName))
            {
                var projectInfo = await _sDKOptions?.HostingProvider.GetProjectInformationAsync(exchange.HubId, exchange.ProjectID)!;
                projectName = projectInfo?.ProjectName ?? string.Empty;
            }

            _sDKOptions?.Logger.Debug($"Exchange Creation Success.");

            // Most fields come from the service response, but HubId and HubRegion come from the
            // input.
            var dataExchange = new Core.Models.DataExchange()
            {
                ExchangeID = exchangeDetails.ExchangeID,
                CollectionID = exchangeDetails.CollectionID,
                ExchangeTitle = exchangeDetails.DisplayName,
                Updated = exchangeDetails.LastModifiedTime,
                FileURN = exchangeDetails.FileUrn,
                FileVersionId = exchangeDetails.FileVersionUrn,
                FolderURN = exchangeDetails.FolderUrn,
                ProjectURN = exchangeDetails.ProjectUrn,
                CreateTime = exchangeDetails.CreatedTime,
                IsValid = true,
                ProjectName = projectName ?? string.Empty,
                Attributes = exchangeDetails.Attributes.ToDictionary(n => n.Key, n => n.Value),
                FolderPath = exchangeDetails.FolderPath,
                SchemaNamespace = exchangeDetails.SchemaNamespace,
                CreatedBy = exchangeDetails.CreatedBy,
                UpdatedBy = exchangeDetails.LastModifiedBy,
                HubId = exchange.HubId,
                HubRegion = exchange.HubRegion,
                ProjectType = exchangeDetails.ProjectType
            };
            var event1 = new AfterCreateExchangeEventArgs()
            {
                DataExchange = dataExchange
            };
            // Handlers receive the same instance that is returned, so changes they make show up in
            // the caller's result.
            AfterCreateExchange?.Invoke(this, event1);
            return dataExchange;
        }

        /// <summary>
        /// The exchange title is sent as FileName and FolderID as ACCFolderURN. ToDictionary gives
        /// the request its own attribute copy and throws on a duplicate key.
        /// </summary>
        internal ExchangeCreateRequestACC GetExchangeRequest(ExchangeInput exchange)
        {
            var exchangeRequest = new ExchangeCreateRequestACC()
            {
                Host = _sDKOptions?.HostingProvider,
                Description = exchange.ExchangeDescription,
                Attributes = exchange.Attributes.ToDictionary(n => n.Key, n => n.Value),
                FolderPath = exchange.FolderPath,
                FileName = exchange.ExchangeTitle,
                Region = exchange.HubRegion,
                HubId = exchange.HubId,
                ACCFolderURN = exchange.FolderID,
                ProjectId = exchange.ProjectID,
            };

            // ProjectType is set only when the input has a value; otherwise the request keeps its
            // default.
            if (exchange.ProjectType != null)
            {
                exchangeRequest.ProjectType = exchange.ProjectType.Value;
            }

            return exchangeRequest;
        }

        public virtual Task<bool> DeleteExchangeAsync(ExchangeItem exchangeItem)
        {
            return Task.FromResult(true);
        }

        public virtual Task UpdateExchangeAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// An empty sequence means no validation messages, and derived writers override this to add
        /// checks.
        /// </summary>
        public virtual Task<IEnumerable<string>> ValidateCanCreateExchangeAsync()
        {
            return Task.FromResult(Array.Empty<string>().AsEnumerable());
        }

        public virtual Task<IEnumerable<string>> ValidateCanUpdateExchangeAsync(Dictionary<string, object> parameters)
        {
            return Task.FromResult(Array.Empty<string>().AsEnumerable());
        }
    }
}
