// Stand-in for CefSharp.Cef, CefSettingsBase, CefSharp.Wpf.CefSettings, CefCustomScheme and LogSeverity (CefSharp):
// the process-wide browser environment and its settings. No Chromium runtime is started; Initialize only freezes the settings.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized)
                throw new InvalidOperationException("Cef can only be initialized once per process.");
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
            IsInitialized = true;
            return true;
        }
    }

    public abstract class CefSettingsBase
    {
        public LogSeverity LogSeverity { get; set; }
        public string CachePath { get; set; }
        public string Locale { get; set; }
        public int RemoteDebuggingPort { get; set; }
        public CommandLineArgDictionary CefCommandLineArgs { get; } = new CommandLineArgDictionary();

        public void RegisterScheme(CefCustomScheme scheme)
        {
        }
    }

    /// <summary>Chromium command-line switches: name, and value or empty for a switch without one.</summary>
    public class CommandLineArgDictionary : Dictionary<string, string>
    {
        public void Add(string name)
        {
            Add(name, string.Empty);
        }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public bool IsStandard { get; set; }
        public bool IsCorsEnabled { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public enum LogSeverity
    {
        Default,
        Verbose,
        Info,
        Warning,
        Error,
        Disable
    }
}

namespace CefSharp.Wpf
{
    public class CefSettings : CefSettingsBase
    {
    }
}
