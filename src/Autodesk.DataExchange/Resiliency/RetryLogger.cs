/*
 * Writes one informational entry per retry inside a logging scope. The scope carries the Polly
 * correlation id, operation and policy keys, the retry number and the wait, so a request's retries
 * can be grouped.
 */
using Microsoft.Extensions.Logging;
using Polly;

namespace Autodesk.DataExchange.Resiliency
{
  internal static class RetryLoggerExtensions
  {
    public static void LogRetry(this Microsoft.Extensions.Logging.ILogger logger, HttpResponseMessage response, Exception exception, TimeSpan span, int retryCount, Context context)
    {
      if (logger == null)
      {
        return;
      }

      var loggerState = new Dictionary<string, object>
            {
                { "PollyCorrelationId", context.CorrelationId },
                { "PollyOperationKey", context.OperationKey },
                { "PollyPolicyKey", context.PolicyKey },
                { "PollyPolicyWrapKey", context.PolicyWrapKey },
                { "RetryCount", retryCount },
                { "RetryTimeSpan", span },
            };

      // An exception takes precedence over a response, and nothing is logged when both are null.
      // The timeout and connection policies always pass a null response.
      if (exception != null)
      {
        using (logger.BeginScope(loggerState))
        {
          logger.LogInformation(exception, "Got exception. Retrying call.");
        }
      }
      else if (response != null)
      {
        using (logger.BeginScope(loggerState))
        {
          logger.LogInformation(
              "Got error response: Request URI: {RetryRequestUri}, Response Status Code: {RetryResponseStatusCode}. Retrying call.",
              response.RequestMessage.RequestUri,
              response.StatusCode);
        }
      }
    }
  }
}
