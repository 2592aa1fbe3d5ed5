/*
 * Builds the retry pipeline used by both retrying handlers: four independent Polly retry policies
 * wrapped with NormalRetry outermost and ConnectionRetry innermost. Server error responses without
 * Retry-After, responses whose Retry-After is below the configured maximum, TimeoutException and
 * transient connection failures are each retried up to config.Retries times. Every retry is logged
 * through LogRetry. Waits grow exponentially with crypto-random jitter produced by
 * GetSleepDurations.
 */
using Polly;
using Polly.Extensions.Http;
using System.Security.Cryptography;

namespace Autodesk.DataExchange.Resiliency
{
  internal static class CustomPolicy
  {
    private const string DefaultPolicyKey = "ForgeDefaultRetryPolicy";
    private const string TimeoutPolicyKey = "ForgeTimeoutRetryPolicy";
    private const string HeaderPolicyKey = "ForgeHeaderRetryPolicy";
    private const string ConnectionPolicyKey = "ForgeConnectionRetryPolicy";
    private const string WrappedPolicyKey = "ForgeWrappedRetryPolicy";

    /// <summary>
    /// An exception that an inner policy does not handle, or that it stops retrying, passes out
    /// through the outer ones. Each policy keeps its own retry count, so a request can be retried
    /// by more than one of them.
    /// </summary>
    public static IAsyncPolicy<HttpResponseMessage> StandardRetry(IRetryPolicyConfig config, Microsoft.Extensions.Logging.ILogger logger)
    {
      if (config == null)
      {
        throw new ArgumentNullException("config");
      }

      return Policy.WrapAsync(
        NormalRetry(config, logger),
        RetryAfter(config, logger),
        TimeoutRetry(config, logger),
        ConnectionRetry(config, logger))
        .WithPolicyKey(WrappedPolicyKey);
    }

    /// <summary>
    /// Waits the server's requested delay plus a freshly jittered pad. With the default
    /// MedianRetryAfterWait of 1 s and a Retry-After of 10 s, a retry waits between 10.5 and 11.5
    /// s.
    /// </summary>
    private static IAsyncPolicy<HttpResponseMessage> RetryAfter(
        IRetryPolicyConfig config,
        Microsoft.Extensions.Logging.ILogger logger) =>
        Policy.HandleResult<HttpResponseMessage>(r => RetryInspection.IsRetryAfterResponse(config, r))
            .WaitAndRetryAsync(
                config.Retries,
                (retryCount, result, context) =>
                {
                  var retryAfter = RetryInspection.GetRetryAfter(result?.Result);
                  if (!retryAfter.HasValue)
                  {
                    throw new InvalidOperationException("Retry-After header is missing");
                  }
                  return retryAfter.Value + GetSleepDurations(config.MedianRetryAfterWait, 1).Single();
                },
                (result, timeSpan, retryCount, context) =>
                {
                  logger.LogRetry(result.Result, result.Exception, timeSpan, retryCount, context);
                  return Task.CompletedTask;
                })
            .WithPolicyKey(HeaderPolicyKey);

    /// <summary>
    /// The delay list is computed once, when the policy is built, so every request through this
    /// policy instance sees the same jittered waits.
    /// </summary>
    private static IAsyncPolicy<HttpResponseMessage> NormalRetry(
        IRetryPolicyConfig config,
        Microsoft.Extensions.Logging.ILogger logger) =>
        Policy.HandleResult<HttpResponseMessage>(RetryInspection.IsTransientHttpError)
            .WaitAndRetryAsync(
                GetSleepDurations(config.MedianFirstWait, config.Retries),
                (result, span, retryCount, context) =>
                {
                  logger.LogRetry(result.Result, result.Exception, span, retryCount, context);
                })
            .WithPolicyKey(DefaultPolicyKey);

    private static IAsyncPolicy<HttpResponseMessage> TimeoutRetry(
        IRetryPolicyConfig config,
        Microsoft.Extensions.Logging.ILogger logger) =>
        Policy.Handle<TimeoutException>()
            .WaitAndRetryAsync(
                GetSleepDurations(config.MedianFirstWait, config.Retries),
                (exception, span, retryCount, context) => logger.LogRetry(null, exception, span, retryCount, context))
            .AsAsyncPolicy<HttpResponseMessage>()
            .WithPolicyKey(TimeoutPolicyKey);

    private static IAsyncPolicy<HttpResponseMessage> ConnectionRetry(
        IRetryPolicyConfig config,
        Microsoft.Extensions.Logging.ILogger logger) =>
        Policy.Handle<HttpRequestException>(RetryInspection.IsTransientConnectionError)
            .WaitAndRetryAsync(
                GetSleepDurations(config.MedianFirstWait, config.Retries),
                (exception, span, retryCount, context) => logger.LogRetry(null, exception, span, retryCount, context))
            .AsAsyncPolicy<HttpResponseMessage>()
            .WithPolicyKey(ConnectionPolicyKey);

    /// <summary>
    /// Delay i is medianFirstWait × 2^i, moved by a random amount within ±50%. For 1 s and 3
    /// retries the bases are 1, 2 and 4 s, giving ranges of 0.5–1.5, 1–3 and 2–6 s.
    /// </summary>
    private static IEnumerable<TimeSpan> GetSleepDurations(TimeSpan medianFirstWait, int retries)
    {
      List<TimeSpan> delays = [];
      for (int i = 0; i < retries; i++)
      {
        TimeSpan exponentialDelay = TimeSpan.FromMilliseconds(medianFirstWait.TotalMilliseconds * Math.Pow(2, i));
        double jitterRange = exponentialDelay.TotalMilliseconds * 0.5;

        using (var rng = RandomNumberGenerator.Create())
        {
          byte[] buffer = new byte[4];
          rng.GetBytes(buffer);
          // The uint divided by its maximum lies in 0..1. Subtracting 0.5 and doubling gives
          // −1..1, which is then scaled by jitterRange.
          double randomJitter = ((BitConverter.ToUInt32(buffer, 0) / (double)uint.MaxValue) - 0.5) * 2 * jitterRange;

          TimeSpan delay = TimeSpan.FromMilliseconds(Math.Max(0, exponentialDelay.TotalMilliseconds + randomJitter));
          delays.Add(delay);
        }
      }
      return delays;
    }
  }
}
