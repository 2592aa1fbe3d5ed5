/*
 * Delegating handler that sends each request through the wrapped retry policy from CustomPolicy,
 * with no file logging.
 */
using Microsoft.Extensions.Http;

namespace Autodesk.DataExchange.Resiliency
{
  internal class RetryingHandler_ : PolicyHttpMessageHandler
  {
    public RetryingHandler_(IRetryPolicyConfig config, Microsoft.Extensions.Logging.ILogger<RetryingHandler_> logger) : base(CustomPolicy.StandardRetry(config, logger))
    {
    }

  }
}
