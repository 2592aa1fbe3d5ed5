/*
 * Drives the interop bridge in the same process against a connector held in memory, checking both
 * ConnectorAPI calls and raw requests sent through the bridge's transport. BridgeFixture builds
 * one Client, a TestExchange holding two exchanges, and a bridge whose main-thread work runs
 * inline. xUnit shares that fixture across every test in the class, so tests that change connector
 * state compare against values read before the call. Dispose destroys the bridge and disables the
 * SessionManager once all tests in the class have run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.TestHarness;
using Xunit;

namespace DataExchange.Tests.Bridge
{
    /// <summary>A connector with a few exchanges in memory (test helper).</summary>
    public class TestExchange : BaseReadWriteExchangeModel
    {
        public List<Autodesk.DataExchange.Core.Models.DataExchange> Exchanges { get; } = new List<Autodesk.DataExchange.Core.Models.DataExchange>();
        public List<string> Selected { get; } = new List<string>();
        /// <summary>
        /// Counts GetLatestUpdatesForExchangesAsync calls and is never reset, so a test compares it
        /// before and after its own call.
        /// </summary>
        public int UpdateChecks;

        public TestExchange(IClient client) : base(client) { }

        /// <summary>
        /// A null filter or a null ExchangeName returns every exchange; otherwise only the
        /// exchanges whose title equals that name come back.
        /// </summary>
        public override Task<List<Autodesk.DataExchange.Core.Models.DataExchange>> GetExchangesAsync(ExchangeSearchFilter filter) =>
            Task.FromResult(Exchanges.Where(e => filter?.ExchangeName == null || e.ExchangeTitle == filter.ExchangeName).ToList());
        public override List<Autodesk.DataExchange.Core.Models.DataExchange> GetCachedExchanges() => Exchanges;
        public override Task<bool> SelectElementsAsync(List<string> exchangeIds)
        {
            // A name that matches no exchange ends up here as an empty list, and this message is
            // the one AFailingRequestAnswersWithTheExceptionInsteadOfHanging expects.
            if (exchangeIds.Count == 0) throw new InvalidOperationException("nothing to select");
            Selected.AddRange(exchangeIds);
            return Task.FromResult(true);
        }
        public override Task<bool> SetExchangeVisibilityAsync(List<string> exchangeIds, bool visible) => Task.FromResult(true);
        public override Task UpdateExchangeAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken = default) => Task.CompletedTask;
        /// <summary>
        /// Reports each given exchange as unloaded, by its id.
        /// </summary>
        public override Task<IEnumerable<string>> UnloadExchangesAsync(List<ExchangeItem> exchanges) => Task.FromResult(exchanges.Select(e => e.ExchangeID));
        public override Task<List<Autodesk.DataExchange.Core.Models.DataExchange>> GetLatestUpdatesForExchangesAsync(List<Autodesk.DataExchange.Core.Models.DataExchange> dataExchanges)
        {
            UpdateChecks++;
            // Returns its input unchanged, so only the counter records that the call happened.
            return Task.FromResult(dataExchanges);
        }
    }

    /// <summary>Runs main-thread work where it is asked for (test helper).</summary>
    public class InlineInvoker : IMainThreadInvoker
    {
        /// <summary>
        /// Runs the function at once on the calling thread, with no switch to another thread.
        /// </summary>
        public Task<T> InvokeAsync<T>(Func<Task<T>> func) => func();
    }

    public class BridgeFixture : IDisposable
    {
        public TestExchange Exchange { get; }
        public IInteropBridge Bridge { get; }
        public IConnectorAPI Api { get; }

        public BridgeFixture()
        {
            // ConnectorRootPath is a new GUID-named folder under temp, so runs never share files
            // on disk.
            var client = new Client(new SDKOptionsDefaultSetup
            {
                ConnectorName = "DataExchange.Tests.Bridge",
                ConnectorRootPath = Path.Combine(Path.GetTempPath(), "dx-bridge-" + Guid.NewGuid().ToString("N")),
                ConnectorVersion = "1.0.0",
                HostApplicationName = "TestHost",
                HostApplicationVersion = "1.0",
                AuthProvider = new TestAuth()
            });
            Exchange = new TestExchange(client);
            Exchange.Exchanges.Add(new Autodesk.DataExchange.Core.Models.DataExchange { ExchangeID = "ex-old", ExchangeTitle = "Old", CreateTime = new DateTime(2024, 1, 1) });
            Exchange.Exchanges.Add(new Autodesk.DataExchange.Core.Models.DataExchange { ExchangeID = "ex-new", ExchangeTitle = "New", CreateTime = new DateTime(2025, 1, 1) });

            // Options are read from the client and then given the in-memory connector and the
            // inline invoker before the bridge is created.
            var options = InteropBridgeOptions.FromClient(client);
            options.Exchange = Exchange;
            options.Invoker = new InlineInvoker();
            Bridge = InteropBridgeFactory.Create(options);
            // Blocks because a constructor cannot await; the bridge has to be initialised before
            // ConnectorAPI wraps it.
            Bridge.InitializeAsync().Wait();
            Api = new ConnectorAPI(Bridge);
        }

        internal async Task<BaseResponse> SendAsync(BaseRequest request)
        {
            // The cast to InteropBridge reaches its registry, where the transport server that
            // carries raw requests is resolved.
            var transport = ((InteropBridge)Bridge).GetApplicationRegistry().GetRequiredService<ITransportServer>();
            await transport.DispatchRequestAsync(request);
            // The response is matched by the request's MessageId, waiting at most 60000 ms.
            return await transport.WaitForResponseAsync(request.MessageId, 60_000);
        }

        public void Dispose()
        {
            Bridge.DestroyAsync().Wait();
            // Leaves the shared SessionManager disabled for later tests in the same collection.
            SessionManager.GetInstance().DisableSessionManager();
        }
    }

    [Collection("SessionManager")]
    public class InProcessBridgeTests : IClassFixture<BridgeFixture>
    {
        private readonly BridgeFixture fixture;

        public InProcessBridgeTests(BridgeFixture fixture) => this.fixture = fixture;

        [Fact]
        public async Task GetExchangesListsTheConnectorsExchangesNewestFirst()
        {
            var items = (await fixture.Api.GetExchangesAsync()).ToList();

            // Exchanges come back ordered by creation time, newest first, although the connector
            // holds them oldest first.
            Assert.Equal(new[] { "New", "Old" }, items.Select(i => i.Name));
            Assert.Equal("ex-new", items[0].ExchangeID);
        }

        [Fact]
        public async Task SelectElementsReachesTheConnectorWithTheIdsOfTheNamedExchanges()
        {
            // The API takes exchange names, and the connector receives the matching ids.
            await fixture.Api.SelectElementsAsync(new List<string> { "Old" });

            // Contains is used instead of Equal because Selected builds up across all tests that
            // share the fixture.
            Assert.Contains("ex-old", fixture.Exchange.Selected);
        }

        [Fact]
        public async Task LoadLatestAsksTheConnectorsReaderForUpdates()
        {
            var before = fixture.Exchange.UpdateChecks;

            // Loading an exchange by name ends in exactly one GetLatestUpdatesForExchangesAsync
            // call.
            await fixture.Api.LoadLatestExchangeAsync("New");

            Assert.Equal(before + 1, fixture.Exchange.UpdateChecks);
        }

        [Fact]
        public async Task AFailingRequestAnswersWithTheExceptionInsteadOfHanging()
        {
            var watch = Stopwatch.StartNew();

            // The connector's exception reaches the caller as a plain Exception that keeps the
            // original message.
            var ex = await Assert.ThrowsAsync<Exception>(() => fixture.Api.SelectElementsAsync(new List<string> { "No such exchange" }));

            Assert.Equal("nothing to select", ex.Message);
            // The time check shows the failure is answered promptly rather than after a long wait.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        }

        [Fact]
        public async Task AnErrorResponseKeepsTheRequestIdAndNamesTheException()
        {
            // No form has this id, so the handler fails.
            var request = new InvalidateFormRequest { FormId = "no-such-form" };

            // A failure comes back as ExceptionThrownResponse in place of the usual response type.
            var response = Assert.IsType<ExceptionThrownResponse>(await fixture.SendAsync(request));

            Assert.Equal(request.MessageId, response.MessageId);
            // The response gives the exception's full type name, and its message includes the
            // unknown id.
            Assert.Equal("System.ArgumentException", response.ExceptionFullName);
            Assert.Contains("no-such-form", response.Message);
        }

        [Fact]
        public async Task ProgressStepsAreListedForAnOperationNamedByItsDescription()
        {
            // The operation is named by its description text, and "Create" lists at least one
            // step.
            var response = Assert.IsType<GetProgressStepsResponse>(await fixture.SendAsync(new GetProgressStepsRequest { Operation = "Create" }));
            Assert.NotEmpty(response.Steps);

            // An operation name that matches nothing gets an exception response.
            Assert.IsType<ExceptionThrownResponse>(await fixture.SendAsync(new GetProgressStepsRequest { Operation = "Juggle" }));
        }

        [Fact]
        public async Task HostServiceRequestsAnswerFromTheConnectorsServices()
        {
            var token = Assert.IsType<GetAccessTokenResponse>(await fixture.SendAsync(new GetAccessTokenRequest()));
            // The access token comes from the auth provider that was given to the Client.
            Assert.Equal(TestAuth.Token, token.AccessToken);

            var handle = Assert.IsType<SimpleBooleanResponse>(await fixture.SendAsync(new SetUiWindowHandleRequest { UiWindowHandle = new IntPtr(42) }));
            Assert.True(handle.Success);
            // The handle set through the request can then be read from the bridge itself.
            Assert.Equal(42L, (long)fixture.Bridge.UiWindowHandle);
        }
    }
}
