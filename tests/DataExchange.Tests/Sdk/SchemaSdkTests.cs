/*
 * Tests schema handling in the SDK: parsing schema JSON passed in directly, fetching one schema
 * over HTTP and caching it in file storage, batch download that drops entries with errors, and
 * rejecting an empty token. NewSdk builds each SDK on an HttpClient whose handler records every
 * request in the shared requests list and answers 200 with JSON from the given function. Tests can
 * therefore check each request's URL, method and header and how many calls were made. All SDKs in
 * one test share storageFolder, which is how a second SDK finds the first one's cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Extensions.Storage.File;
using Autodesk.DataExchange.Schemas;
using Xunit;

namespace DataExchange.Tests.Sdk
{
    public class SchemaSdkTests
    {
        /// <summary>
        /// One property-set schema used by several tests; its typeid is also the id the tests
        /// request.
        /// </summary>
        private const string LengthSchema =
            "{\"typeid\":\"autodesk.spec.aec:length-2.0.0\",\"inherits\":[\"autodesk.spec:base-1.0.0\"]," +
            "\"constants\":[{\"id\":\"unit\",\"value\":\"cm\",\"typeid\":\"String\"}]," +
            "\"properties\":[{\"id\":\"value\",\"typeid\":\"Float64\",\"annotation\":{\"description\":\"Length value\"}}]}";

        /// <summary>
        /// A new folder per test instance, so cached schemas never carry over between tests.
        /// </summary>
        private readonly string storageFolder = Path.Combine(Path.GetTempPath(), "dx-schemas-" + Guid.NewGuid().ToString("N"));

        private readonly List<HttpRequestMessage> requests = new List<HttpRequestMessage>();

        private sealed class SchemaService : HttpMessageHandler
        {
            private readonly Func<HttpRequestMessage, string> answer;
            private readonly List<HttpRequestMessage> requests;

            public SchemaService(List<HttpRequestMessage> requests, Func<HttpRequestMessage, string> answer)
            {
                this.requests = requests;
                this.answer = answer;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Each request is recorded before the answer function runs, so a call whose answer
                // throws still shows up in the list.
                requests.Add(request);
                // Every answer has status 200, with the function's string as UTF-8 JSON content.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer(request), Encoding.UTF8, "application/json") });
            }
        }

        private SDK NewSdk(Func<HttpRequestMessage, string> answer, string token = "token")
        {
            var client = new HttpClientWrapper(new HttpClient(new SchemaService(requests, answer)));
            // The SDK gets test auth with the given token, file storage in storageFolder and the
            // recording HTTP client.
            return new SDK(new TestAuth(token), new Storage(storageFolder), null, client);
        }

        [Fact]
        public void SchemaJsonIsParsed()
        {
            // GetSchema parses the JSON it is given for the named schema.
            var schema = NewSdk(_ => "{}").GetSchema("autodesk.spec.aec:length-2.0.0", LengthSchema);

            Assert.Equal("autodesk.spec.aec:length-2.0.0", schema.typeid);
            Assert.Equal(new[] { "autodesk.spec:base-1.0.0" }, schema.inherits);
            Assert.Equal("cm", schema.constants.Single().value);
            Assert.Equal("Length value", schema.properties.Single().annotation.description);
        }

        [Fact]
        public async Task SchemaFetchedFromTheServiceIsCachedInStorage()
        {
            // The single-schema endpoint wraps the schema under a "schema" key.
            var schema = await NewSdk(_ => "{\"schema\":" + LengthSchema + "}").GetSchemaAsync("autodesk.spec.aec:length-2.0.0");
            Assert.Equal("autodesk.spec.aec:length-2.0.0", schema.typeid);
            // The path ends with propertySets: followed by the schema id.
            Assert.EndsWith("/schemas/propertySets:autodesk.spec.aec:length-2.0.0", requests.Single().RequestUri.AbsolutePath);
            // The token from the auth provider is sent as a Bearer header.
            Assert.Equal("Bearer token", requests.Single().Headers.Authorization.ToString());

            // This SDK's handler would throw on any call, yet the schema is still returned, read
            // from the storage the first call saved.
            var cached = await NewSdk(_ => throw new InvalidOperationException("no call expected")).GetSchemaAsync("autodesk.spec.aec:length-2.0.0");
            Assert.Equal("Float64", cached.properties.Single().typeid);
            // The list still holds one request, so the second lookup made no HTTP call.
            Assert.Single(requests);
        }

        [Fact]
        public async Task BatchDownloadKeepsSchemasAndSkipsErrors()
        {
            // The batch answer is an array whose second entry carries an errors list instead of a
            // schema.
            var schemas = await NewSdk(_ => "[{\"schema\":" + LengthSchema + "},{\"id\":\"x:missing-1.0.0\",\"errors\":[{\"code\":\"404\"}]}]")
                .GetSchemasAsync(new HashSet<string> { "autodesk.spec.aec:length-2.0.0", "x:missing-1.0.0" });

            // Only the entry without errors comes back, keyed by its typeid.
            Assert.Equal(new[] { "autodesk.spec.aec:length-2.0.0" }, schemas.Keys);
            Assert.EndsWith("schemas:batch-get", requests.Single().RequestUri.AbsolutePath);
            // The whole batch is fetched with one POST to schemas:batch-get.
            Assert.Equal(HttpMethod.Post, requests.Single().Method);
        }

        [Fact]
        public void EmptyTokenIsRejected()
        {
            // Building an SDK with an empty token throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => NewSdk(_ => "{}", token: string.Empty));
        }
    }
}
