/*
 * Defines a custom load context whose Load returns null, so each name it is asked to resolve falls
 * back to the default context.
 */
using System.Reflection;
using System.Runtime.Loader;

namespace Autodesk.DataExchange.Extensions.Loader
{
    internal class DXSDKAssemblyLoadContext : AssemblyLoadContext
    {
        public DXSDKAssemblyLoadContext()
        {
        }

        protected override Assembly? Load(AssemblyName assemblyName)
        {
            return null;
        }
    }
}
