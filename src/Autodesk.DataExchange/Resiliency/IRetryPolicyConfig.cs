/*
 * Settings that CustomPolicy and RetryInspection read for retry counts and waits.
 */
using System;

namespace Autodesk.DataExchange.Resiliency
{
  public interface IRetryPolicyConfig
  {
    int Retries { get; }

    TimeSpan MedianFirstWait { get; }

    TimeSpan MedianRetryAfterWait { get; }

    TimeSpan MaximumRetryAfterWait { get; }
  }
}
