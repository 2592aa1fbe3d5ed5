/*
 * Contract for the loaders the factory returns: one call loads the configured assemblies.
 */
namespace Autodesk.DataExchange.Extensions.Loader
{
    public interface IAssemblyLoader
    {
        void LoadAssemblies();
    }
}
