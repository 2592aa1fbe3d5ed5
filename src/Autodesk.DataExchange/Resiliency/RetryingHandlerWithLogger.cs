/*
 * Sends each request through the same retry policy as RetryingHandler_, and around it writes the
 * request and response bodies to JSON files in the log folder. It also times the call through
 * Metrics and passes a short summary to the caller's callback. Because this wraps base.SendAsync,
 * the files and timing cover the whole retry sequence and record only the final response.
 */
using Autodesk.DataExchange.Insights;
using Microsoft.Extensions.Http;
using System.Text;

namespace Autodesk.DataExchange.Resiliency
{
  // Insights.Metrics, not the namespace Autodesk.DataExchange.Metrics.
  using Metrics = Autodesk.DataExchange.Insights.Metrics;

  internal class RetryingHandlerWithLogger_ : PolicyHttpMessageHandler
  {
    private LoggingDetails loggingDetails;

    public RetryingHandlerWithLogger_(LoggingDetails loggingDetails, IRetryPolicyConfig config, Microsoft.Extensions.Logging.ILogger<RetryingHandler_> logger) : base(CustomPolicy.StandardRetry(config, logger))
    {
      this.loggingDetails = loggingDetails;
      // Creating the folder once here lets each later WriteAllText call assume it exists.
      CreateLogFolder(this.loggingDetails.HttpLogPath);
    }


    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
      var guid = Guid.NewGuid();
      StringBuilder httpMessageLog = new StringBuilder("Diagnostic HTTP Message Logs");
      var timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff"); 
      // The HTTP method plus the last path segment, with colons replaced so the name suits a file.
      // For example, POST /v1/items:batch gives POST-items-batch.
      string apiName = request.Method.Method + "-" + request.RequestUri.AbsolutePath.Substring(request.RequestUri.AbsolutePath.LastIndexOf("/") + 1);
        apiName=apiName.Replace(":", "-");
      
     httpMessageLog.AppendLine($"Request: {request.RequestUri}");
      if (request.Content != null)
      {
        string requestBody = await request.Content.ReadAsStringAsync().ConfigureAwait(false);
        httpMessageLog.AppendLine($"Logging request to {guid}-request.json");
        File.WriteAllText($"{loggingDetails.HttpLogPath}/{timeStamp}-{apiName}-{guid}-request.json", requestBody);
      }
      
      // Segments keep their trailing slashes, so GET /a/projects/42 yields "API Call: GET
      // projects/42". The same identifier and timestamp pair the start and stop calls.
      string requestIdentifier= "API Call: "+request.Method?.ToString() + " " + request.RequestUri.Segments[request.RequestUri.Segments.Length - 2] + request.RequestUri.Segments[request.RequestUri.Segments.Length - 1];
      Metrics.StartTracking(requestIdentifier, timeStamp);
      var response = await base.SendAsync(request, cancellationToken);
      Metrics.StopTracking(requestIdentifier, timeStamp);

      if (response.Content != null)
      {
        string responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        httpMessageLog.AppendLine($"Logging response to {guid}-response.json");
        File.WriteAllText($"{loggingDetails.HttpLogPath}/{timeStamp}-{apiName}-{guid}-response.json", responseBody);
      }

      if (loggingDetails.Logger != null)
      {
        // The summary holds only the request URI and the names of the files written; the bodies
        // themselves go only to those files.
        loggingDetails.Logger(httpMessageLog.ToString(), string.Empty);
      }

      return response;
    }

    private void CreateLogFolder(string loggingPath)
    {
      if (!string.IsNullOrEmpty(loggingPath) && !Directory.Exists(loggingPath))
      {
        Directory.CreateDirectory(loggingPath);
      }
    }
  }
}
