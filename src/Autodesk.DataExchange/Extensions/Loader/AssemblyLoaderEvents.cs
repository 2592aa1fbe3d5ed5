/*
 * Republishes the internal config-loaded notification as a public event, so outside handlers can
 * read or edit the assembly list before it is loaded.
 */
namespace Autodesk.DataExchange.Extensions.Loader;

public static class AssemblyLoaderEvents
{
    public static event EventHandler<List<string>>? AssemblyLoaderConfigs;

    /// <summary>
    /// Runs on first use of this class, so it must be touched before a config is deserialized or
    /// that notification is missed.
    /// </summary>
    static AssemblyLoaderEvents()
    {
        AssemblyConfig.OnAssemblyConfigLoaded += AssemblyConfig_OnAssemblyConfigLoaded;
    }

    private static void AssemblyConfig_OnAssemblyConfigLoaded(List<string> configs)
    {
        AssemblyLoaderConfigs?.Invoke(null, configs);
    }
}
