/*
 * Decides which outcomes each retry policy handles and reads the server-requested delay from
 * Retry-After. A response that carries Retry-After is kept away from the plain status-code retry,
 * so it gets at most the header-based retry.
 */
using System.Net;
using System.Net.Sockets;

namespace Autodesk.DataExchange.Resiliency
{
  internal static class RetryInspection
  {
    private const HttpStatusCode TooManyRequests = (HttpStatusCode)429;

    internal static bool IsRetryAfterResponse(IRetryPolicyConfig config, HttpResponseMessage response)
    {
      var retryDelay = GetRetryAfter(response);

      // A delay at or above MaximumRetryAfterWait (5 min by default) fails this test, and
      // IsTransientHttpError also declines it. Such a response is therefore returned without a
      // retry.
      return retryDelay != null && retryDelay.Value < config.MaximumRetryAfterWait;
    }

    internal static bool IsTransientHttpError(HttpResponseMessage response)
    {
      if (GetRetryAfter(response) != null)
      {
        return false;
      }

      // The statuses covered are 500, 502, 503, 504, 408 and 429, the last only when no
      // Retry-After header is present.
      return response.StatusCode == HttpStatusCode.InternalServerError ||
             response.StatusCode == HttpStatusCode.BadGateway ||
             response.StatusCode == HttpStatusCode.ServiceUnavailable ||
             response.StatusCode == HttpStatusCode.GatewayTimeout ||
             response.StatusCode == HttpStatusCode.RequestTimeout ||
             response.StatusCode == TooManyRequests;
    }

    public static TimeSpan? GetRetryAfter(HttpResponseMessage response)
    {
      var headers = response?.Headers?.RetryAfter;
      if (headers == null)
      {
        return null;
      }

      if (headers.Date == null)
      {
        return headers.Delta;
      }

      // An absolute date becomes the time remaining from now, so a date that has already passed
      // gives a negative span.
      return headers.Date.Value - DateTime.UtcNow;
    }

    public static bool IsTransientConnectionError(HttpRequestException requestException)
    {
      // An IOException with no inner cause counts as transient. When its inner cause is a socket
      // error, only a connection reset does.
      if (requestException?.InnerException is IOException ioException)
      {
        if (ioException.InnerException == null)
        {
          return true;
        }

        if (ioException.InnerException is SocketException sockEx)
        {
          return sockEx.SocketErrorCode == SocketError.ConnectionReset;
        }
      }

      return false;
    }
  }
}
