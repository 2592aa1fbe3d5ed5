/*
 * Hands out HttpClient instances whose requests pass through a retry handler and then a
 * decompressing, proxy-aware primary handler. The first GetInstance call runs Init, which builds a
 * private service container holding logging, the retry settings, the chosen retry handler and a
 * named client. Later calls reuse that container's IHttpClientFactory. Whether the retry handler
 * also writes bodies to files depends on the LoggingDetails built in the constructor.
 */
using Autodesk.DataExchange.Insights;
using Microsoft.Extensions.DependencyInjection;
using System.Net;
using System.Net.Http.Headers;

namespace Autodesk.DataExchange.Resiliency
{
  public class CustomHttpClient
  {
    /// <summary>
    /// Init registers this same instance as a transient service, so every
    /// RetryingHandlerWithLogger_ the factory builds sees the path and callback given to the
    /// constructor.
    /// </summary>
    internal LoggingDetails loggingDetails;
    
    public CustomHttpClient(string httpLogPath = "", Action<string, string>? logger = null)
    {
      loggingDetails = new LoggingDetails
      {
        Logger = logger,
        HttpLogPath = httpLogPath
      };
    }

    private IServiceCollection ServiceCollections { get; set; }

    private IServiceProvider ServiceProvider { get; set; }

    /// <summary>
    /// The container is built only while ServiceProvider is null. After that, each call just asks
    /// the factory for a new client under the name registered in Init.
    /// </summary>
    public HttpClient GetInstance()
    {
      if (ServiceProvider == null)
      {
        Init();
      }
      return ServiceProvider.GetRequiredService<IHttpClientFactory>()
          .CreateClient("myClient");
    }

    /// <summary>
    /// This is the bottom of the handler chain. It decompresses gzip and deflate bodies and allows
    /// up to 100 concurrent connections to one server. When SystemProxyResolver finds a proxy, it
    /// routes through it with the process's default credentials.
    /// </summary>
    private static HttpClientHandler CreateHandler()
    {
      var handler = new HttpClientHandler
      {
        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
        MaxConnectionsPerServer = 100,
      };
      var proxy = SystemProxyResolver.GetProxy();
      if (proxy != null)
      {
        handler.Proxy = proxy;
        handler.UseProxy = true;
        handler.UseDefaultCredentials = true;
      }
      return handler;
    }

    private void Init()
    {
      //Microsoft recommends to create an instance of httpclient and let the Factory handle the client
      //https://learn.microsoft.com/en-us/aspnet/core/fundamentals/http-requests?view=aspnetcore-8.0#when-to-use-httpclient-with-using-and-when-not-to
      //Due to the DNS issues, we are making use of the DefaultHttpClientFactory method.

      ServiceCollections = new ServiceCollection();

      // AddLogging supplies the ILogger<T> that each retry handler's constructor requests, which
      // the policies use to record every retry.
      ServiceCollections.AddLogging();

      // .Net Framework product based appication uses ServicePointManager
      // Which has default protocl Tls.
      // https://endjin.com/blog/2023/06/dotnet-tls-support
      // Allow Tls handshake to be completed with Tls 1.2/1.3 when defined as a required protocol by ALB
      ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12
                                        | SecurityProtocolType.Tls13;
      // The |= above keeps any protocols already enabled and changes a process-wide setting. Both
      // branches register three retries, with the other values at RetryPolicyConfig defaults, and
      // the same client headers and primary handler. They differ only in the delegating handler,
      // and the logging one is used only when both a log path and a callback were given.
      if (loggingDetails.IsLoggerEnabled)
      {
        ServiceCollections
        .AddSingleton<IRetryPolicyConfig>(new RetryPolicyConfig { Retries = 3 })
        .AddTransient(log => loggingDetails).AddTransient<RetryingHandlerWithLogger_>();

        ServiceCollections.AddHttpClient("myClient", c =>
        {
          c.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
          c.DefaultRequestHeaders.Connection.Add("keep-alive");
        }).ConfigurePrimaryHttpMessageHandler(() =>
        {
          return CreateHandler();
        })
        .AddHttpMessageHandler<RetryingHandlerWithLogger_>();
      }
      else
      {
        ServiceCollections
        .AddSingleton<IRetryPolicyConfig>(new RetryPolicyConfig { Retries = 3 })
        .AddTransient<RetryingHandler_>();

        ServiceCollections.AddHttpClient("myClient", c =>
        {
          c.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
          c.DefaultRequestHeaders.Connection.Add("keep-alive");
        }).ConfigurePrimaryHttpMessageHandler(() =>
        {
          return CreateHandler();
        })
        .AddHttpMessageHandler<RetryingHandler_>();
      }

      // The provider is assigned only after every registration is in place. Its being non-null is
      // what makes later GetInstance calls skip Init.
      ServiceProvider = ServiceCollections.BuildServiceProvider();
    }
  }
}
