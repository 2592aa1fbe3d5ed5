/*
 * Default settings: three retries, one-second medians for the backoff and the Retry-After pad, and
 * a five-minute ceiling on Retry-After delays that are honoured.
 */
using System;

namespace Autodesk.DataExchange.Resiliency
{
  public class RetryPolicyConfig : IRetryPolicyConfig
  {
    public int Retries { get; set; } = 3;

    public TimeSpan MedianFirstWait { get; set; } = TimeSpan.FromSeconds(1);

    public TimeSpan MedianRetryAfterWait { get; set; } = TimeSpan.FromSeconds(1);

    public TimeSpan MaximumRetryAfterWait { get; set; } = TimeSpan.FromMinutes(5);
  }
}
