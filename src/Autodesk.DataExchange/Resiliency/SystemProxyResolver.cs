/*
 * Finds the proxy that WinHTTP would use for the current user, so the primary HttpClientHandler
 * can route through it. The user's settings are read once per process. After that,
 * WinHttpAutoProxy answers per destination host by trying automatic detection, then the PAC script
 * URL, then the static proxy, and it caches each host's answer, including a direct result. Any
 * failure during setup leaves the process with no proxy.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;

namespace Autodesk.DataExchange.Resiliency
{
  internal static class SystemProxyResolver
  {
    /// <summary>
    /// Lazy runs CreateProxy at most once and shares its result, including null, with every handler
    /// the factory creates.
    /// </summary>
    private static readonly Lazy<IWebProxy?> CachedProxy = new(CreateProxy);

    public static IWebProxy? GetProxy()
    {
      return CachedProxy.Value;
    }

    private static IWebProxy? CreateProxy()
    {
      // Any exception, for instance the native library failing to load, yields null, and
      // CreateHandler then sets no proxy.
      try
      {
        return WinHttpAutoProxy.Create();
      }
      catch
      {
        return null;
      }
    }
  }

  internal sealed class WinHttpAutoProxy : IWebProxy
  {
    /// <summary>
    /// Marker returned by TryGetProxyForUrl and stored in the host cache for an explicit direct
    /// answer. It stays distinct from null, which means the lookup found nothing, and
    /// ResolveForHost maps it back to null.
    /// </summary>
    private const string DirectSentinel = "\rIRECT";
    private readonly bool _autoDetect;
    private readonly string? _autoConfigUrl;
    private readonly string? _staticProxy;
    /// <summary>
    /// Answers are keyed by host name, compared case-insensitively, so WinHTTP is queried once per
    /// host.
    /// </summary>
    private readonly ConcurrentDictionary<string, string?> _hostCache =
        new(StringComparer.OrdinalIgnoreCase);

    public ICredentials Credentials { get; set; } = CredentialCache.DefaultNetworkCredentials;

    private WinHttpAutoProxy(bool autoDetect, string? autoConfigUrl, string? staticProxy)
    {
      _autoDetect = autoDetect;
      _autoConfigUrl = autoConfigUrl;
      _staticProxy = staticProxy;
    }

    /// <summary>
    /// Returns null when the settings cannot be read or when none of auto-detect, a PAC URL or a
    /// static proxy is set. Native strings are copied, then freed with GlobalFree.
    /// </summary>
    public static WinHttpAutoProxy? Create()
    {
      var config = new WINHTTP_CURRENT_USER_IE_PROXY_CONFIG();
      if (!WinHttpGetIEProxyConfigForCurrentUser(ref config))
      {
        try
        {
          int win32Error = Marshal.GetLastWin32Error();
          Trace.TraceWarning("WinHttpGetIEProxyConfigForCurrentUser failed. Win32Error={0}", win32Error);
        }
        catch
        {
        }
        return null;
      }

      bool autoDetect = config.fAutoDetect;
      string? autoConfigUrl = PtrToStringAndFree(config.lpszAutoConfigUrl);
      string? staticProxy = PtrToStringAndFree(config.lpszProxy);
      // The bypass list is read only so that its memory is freed.
      PtrToStringAndFree(config.lpszProxyBypass);

      if (!autoDetect && string.IsNullOrEmpty(autoConfigUrl) && string.IsNullOrEmpty(staticProxy))
      {
        return null;
      }

      return new WinHttpAutoProxy(autoDetect, autoConfigUrl, staticProxy);
    }

    /// <summary>
    /// For a direct host, the destination itself is returned, which agrees with IsBypassed
    /// returning true.
    /// </summary>
    public Uri? GetProxy(Uri destination)
    {
      var resolved = ResolveForHost(destination);
      if (resolved == null)
      {
        return destination;
      }
      return new Uri(resolved);
    }

    public bool IsBypassed(Uri host)
    {
      return ResolveForHost(host) == null;
    }

    private string? ResolveForHost(Uri destination)
    {
      var host = destination.Host;
      // The first URL seen for a host fixes the scheme used in the lookup, and later requests to
      // that host reuse its answer.
      var cachedOrResolved = _hostCache.GetOrAdd(host, _ =>
      {
        var targetUrl = $"{destination.Scheme}://{destination.Host}/";
        return ResolveProxy(targetUrl) ?? DirectSentinel;
      });
      return cachedOrResolved == DirectSentinel ? null : cachedOrResolved;
    }

    private string? ResolveProxy(string targetUrl)
    {
      // With neither auto-detect nor a PAC URL, no WinHTTP session is opened and the static proxy
      // applies directly.
      if (!_autoDetect && string.IsNullOrEmpty(_autoConfigUrl))
      {
        return string.IsNullOrEmpty(_staticProxy) ? null : NormalizeProxyUrl(_staticProxy!);
      }

      var session = WinHttpOpen(
          "FDXResiliency/1.0",
          WINHTTP_ACCESS_TYPE_NO_PROXY,
          null,
          null,
          0);

      if (session == IntPtr.Zero)
      {
        return null;
      }

      try
      {
        string? resolved = null;

        // A DirectSentinel answer is non-null, so it skips the PAC and static fallbacks; only a
        // failed lookup falls through to them.
        if (_autoDetect)
        {
          string? dhcp = TryGetProxyForUrl(session, targetUrl, WINHTTP_AUTOPROXY_AUTO_DETECT, null);
          if (dhcp != null)
          {
            resolved = dhcp;
          }
        }

        if (resolved == null && !string.IsNullOrEmpty(_autoConfigUrl))
        {
          string? pac = TryGetProxyForUrl(session, targetUrl, WINHTTP_AUTOPROXY_CONFIG_URL, _autoConfigUrl);
          if (pac != null)
          {
            resolved = pac;
          }
        }

        if (resolved == null && !string.IsNullOrEmpty(_staticProxy))
        {
          // Apply registry ProxyEnable/ProxyServer only when DHCP and PAC attempts did not yield a mapping.
          resolved = NormalizeProxyUrl(_staticProxy!);
        }

        return resolved;
      }
      finally
      {
        WinHttpCloseHandle(session);
      }
    }

    /// <summary>
    /// Returns a normalized URL for a named-proxy answer, DirectSentinel for any other successful
    /// answer, and null when the call fails or names an empty proxy. The WinHTTP-allocated strings
    /// are freed on every path.
    /// </summary>
    private static string? TryGetProxyForUrl(
        IntPtr session,
        string targetUrl,
        int flags,
        string? autoConfigUrl)
    {
      // Detection queries both DHCP and DNS. The PAC URL is passed only for a config-URL query,
      // and fAutoLogonIfChallenged lets WinHTTP answer an authentication challenge with the user's
      // credentials.
      var options = new WINHTTP_AUTOPROXY_OPTIONS
      {
        dwFlags = flags,
        dwAutoDetectFlags = flags == WINHTTP_AUTOPROXY_AUTO_DETECT
                  ? (WINHTTP_AUTO_DETECT_TYPE_DHCP | WINHTTP_AUTO_DETECT_TYPE_DNS_A)
                  : 0,
        lpszAutoConfigUrl = flags == WINHTTP_AUTOPROXY_CONFIG_URL ? autoConfigUrl : null,
        lpvReserved = IntPtr.Zero,
        dwReserved = 0,
        fAutoLogonIfChallenged = true,
      };

      var info = new WINHTTP_PROXY_INFO();
      if (WinHttpGetProxyForUrl(session, targetUrl, ref options, ref info))
      {
        // Only named proxies are configured via registry ProxyServer. Direct access type
        // means AutoProxy explicitly resolved no proxy (e.g. ProxyOverride / <local> bypass),
        // so we must honor that rather than falling back to the registry static proxy.
        if (info.dwAccessType == WINHTTP_ACCESS_TYPE_NAMED_PROXY)
        {
          string? proxyName = PtrToStringAndFree(info.lpszProxy);
          PtrToStringAndFree(info.lpszProxyBypass);
          return string.IsNullOrEmpty(proxyName) ? null : NormalizeProxyUrl(proxyName!);
        }
        PtrToStringAndFree(info.lpszProxy);
        PtrToStringAndFree(info.lpszProxyBypass);
        return DirectSentinel;
      }
      else
      {
        PtrToStringAndFree(info.lpszProxy);
        PtrToStringAndFree(info.lpszProxyBypass);
      }
      return null;
    }

    private static string NormalizeProxyUrl(string proxy)
    {
      if (proxy.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
          proxy.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
      {
        return proxy;
      }
      return "http://" + proxy;
    }

    private static string? PtrToStringAndFree(IntPtr ptr)
    {
      if (ptr == IntPtr.Zero)
      {
        return null;
      }
      string? result = Marshal.PtrToStringUni(ptr);
      GlobalFree(ptr);
      return result;
    }

    /// <summary>
    /// These structs use sequential layout so their fields line up with the native WinHTTP
    /// structures, and their bool fields are marshaled as 4-byte Win32 BOOL values.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct WINHTTP_AUTOPROXY_OPTIONS
    {
      public int dwFlags;
      public int dwAutoDetectFlags;
      [MarshalAs(UnmanagedType.LPWStr)]
      public string? lpszAutoConfigUrl;
      public IntPtr lpvReserved;
      public int dwReserved;
      [MarshalAs(UnmanagedType.Bool)]
      public bool fAutoLogonIfChallenged;
    }

    private struct WINHTTP_CURRENT_USER_IE_PROXY_CONFIG
    {
      [MarshalAs(UnmanagedType.Bool)]
      public bool fAutoDetect;
      public IntPtr lpszAutoConfigUrl;
      public IntPtr lpszProxy;
      public IntPtr lpszProxyBypass;
    }

    private struct WINHTTP_PROXY_INFO
    {
      public int dwAccessType;
      public IntPtr lpszProxy;
      public IntPtr lpszProxyBypass;
    }

    private const int WINHTTP_ACCESS_TYPE_NO_PROXY = 1;
    private const int WINHTTP_ACCESS_TYPE_NAMED_PROXY = 3;
    private const int WINHTTP_AUTOPROXY_AUTO_DETECT = 0x00000001;
    private const int WINHTTP_AUTOPROXY_CONFIG_URL = 0x00000002;
    private const int WINHTTP_AUTO_DETECT_TYPE_DHCP = 0x00000001;
    private const int WINHTTP_AUTO_DETECT_TYPE_DNS_A = 0x00000002;

    [DllImport("winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr WinHttpOpen(
        string? pwszUserAgent,
        int dwAccessType,
        string? pwszProxyName,
        string? pwszProxyBypass,
        int dwFlags);

    [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool WinHttpGetIEProxyConfigForCurrentUser(
        ref WINHTTP_CURRENT_USER_IE_PROXY_CONFIG proxyConfig);

    [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool WinHttpGetProxyForUrl(
        IntPtr hSession,
        string lpcwszUrl,
        ref WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions,
        ref WINHTTP_PROXY_INFO pProxyInfo);

    [DllImport("winhttp.dll", SetLastError = true)]
    private static extern bool WinHttpCloseHandle(IntPtr hInternet);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalFree(IntPtr hMem);
  }
}
