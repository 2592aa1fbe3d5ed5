/*
 * Checks CustomPolicy.StandardRetry with two retries and 1 ms waits by feeding it a queue of
 * canned responses or exceptions and counting attempts. Run takes one step from the queue per
 * attempt, so calls shows how often the policy executed and any steps left over show where it
 * stopped. xUnit builds a new instance per test, so calls starts at zero in each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Autodesk.DataExchange.Resiliency;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace DataExchange.Tests.Sdk
{
    public class RetryPolicyTests
    {
        /// <summary>
        /// Retries = 2 allows at most three attempts; the 1 ms median waits keep the tests fast,
        /// and the one-minute maximum sets how long a Retry-After may be.
        /// </summary>
        private static readonly RetryPolicyConfig Config = new RetryPolicyConfig
        {
            Retries = 2,
            MedianFirstWait = TimeSpan.FromMilliseconds(1),
            MedianRetryAfterWait = TimeSpan.FromMilliseconds(1),
            MaximumRetryAfterWait = TimeSpan.FromMinutes(1),
        };

        private int calls;

        private static HttpResponseMessage Response(int status, TimeSpan? retryAfter = null)
        {
            var response = new HttpResponseMessage((HttpStatusCode)status)
            {
                RequestMessage = new HttpRequestMessage(HttpMethod.Get, "http://localhost/exchange"),
            };
            if (retryAfter != null)
            {
                // Retry-After is sent as a delay counted from the response.
                response.Headers.RetryAfter = new RetryConditionHeaderValue(retryAfter.Value);
            }
            return response;
        }

        private Task<HttpResponseMessage> Run(params Func<HttpResponseMessage>[] steps)
        {
            var queue = new Queue<Func<HttpResponseMessage>>(steps);
            return CustomPolicy.StandardRetry(Config, NullLogger.Instance)
                .ExecuteAsync(() =>
                {
                    calls++;
                    // Dequeue throws if the policy makes more attempts than there are steps, and a
                    // step may itself throw to stand for a failed send.
                    return Task.FromResult(queue.Dequeue()());
                });
        }

        [Fact]
        public async Task ServerErrorsAreRetriedUntilSuccess()
        {
            // 503 and 502 are both retried, and the third attempt returns 200.
            var result = await Run(() => Response(503), () => Response(502), () => Response(200));

            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal(3, calls);
        }

        [Fact]
        public async Task RetriesStopAfterTheConfiguredCount()
        {
            // Example: three 500s use the first attempt and both retries, so the last 500 is
            // returned and the queued 200 is never reached.
            var result = await Run(() => Response(500), () => Response(500), () => Response(500), () => Response(200));

            Assert.Equal(HttpStatusCode.InternalServerError, result.StatusCode);
            Assert.Equal(3, calls);
        }

        [Fact]
        public async Task ClientErrorsAreNotRetried()
        {
            // A 404 is returned at once without a retry.
            var result = await Run(() => Response(404), () => Response(200));

            Assert.Equal(HttpStatusCode.NotFound, result.StatusCode);
            Assert.Equal(1, calls);
        }

        [Fact]
        public async Task TooManyRequestsWithRetryAfterIsRetried()
        {
            // A 429 whose Retry-After is zero is retried once and then succeeds.
            var result = await Run(() => Response(429, TimeSpan.Zero), () => Response(200));

            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal(2, calls);
        }

        [Fact]
        public async Task RetryAfterLongerThanTheMaximumWaitIsNotRetried()
        {
            // Ten minutes is more than the one-minute MaximumRetryAfterWait, so the 429 is
            // returned without a retry.
            var result = await Run(() => Response(429, TimeSpan.FromMinutes(10)), () => Response(200));

            Assert.Equal((HttpStatusCode)429, result.StatusCode);
            Assert.Equal(1, calls);
        }

        [Fact]
        public async Task DroppedConnectionIsRetriedButOtherRequestErrorsAreNot()
        {
            // An HttpRequestException wrapping an IOException counts as a dropped connection and
            // is retried.
            var result = await Run(() => throw new HttpRequestException("send failed", new IOException("connection closed")), () => Response(200));
            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal(2, calls);

            // calls is reset because this test calls Run twice.
            calls = 0;
            // Without an inner IOException the exception is not retried and reaches the caller
            // after one attempt.
            await Assert.ThrowsAsync<HttpRequestException>(() => Run(() => throw new HttpRequestException("name not resolved"), () => Response(200)));
            Assert.Equal(1, calls);
        }
    }
}
