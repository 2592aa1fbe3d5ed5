/*
 * Does the same work as the .NET Framework loader. It finds assemblies.json beside the executing
 * assembly, deserializes it and loads every listed file relative to that folder. Missing files and
 * assemblies whose full name is already loaded are passed over. A config failure ends the run with
 * one console message, while a failure on one entry is logged and the loop goes on.
 */
using System.Reflection;

namespace Autodesk.DataExchange.Extensions.Loader
{
    internal class NetCoreAssemblyLoader : IAssemblyLoader
    {
        public void LoadAssemblies()
        {
            // The Uri conversion turns Location into a local path, and the directory of that path
            // anchors both the config file and the entries.
            var installationPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().Location).LocalPath);
            var configFilePath = Path.Combine(installationPath, AssemblyConfig.ConfigFilePath);
            if(!File.Exists(Path.Combine(configFilePath)))
            {
                Console.WriteLine("Configuration file not found: " + configFilePath);
                return;
            }
            try
            {
                var configJson = File.ReadAllText(configFilePath);
                // Handlers of the config-loaded event run inside this call and can rewrite the
                // list before loading starts.
                var config = AssemblyConfig.DeserializeConfig(configJson);
                LoadAssembliesInternal(installationPath, config);
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error loading assemblies configuration: {e.Message}");
            }
        }

        private static void LoadAssembliesInternal(string installationPath, AssemblyConfig config)
        {
            foreach (var assemblyPath in config?.Assemblies ?? Array.Empty<string>())
            {
                try
                {
                    var path = Path.Combine(installationPath, assemblyPath);
                    if (!File.Exists(path))
                    {
                        Console.WriteLine("Assembly file not found: " + path);
                        continue; // Skip to the next file
                    }

                    // Reading the name from the file does not load it, so the check below can run
                    // first.
                    var assemblyName = AssemblyName.GetAssemblyName(path).FullName;
                    var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    var isAlreadyLoaded = assemblies.Any(a => a.FullName == assemblyName);

                    if (!isAlreadyLoaded)
                    {
                        Assembly.LoadFrom(path);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
        }
    }
}
