/*
 * Picks a loader by runtime: a process on .NET Framework gets the Net48 loader, and any other
 * runtime gets the NetCore one.
 */
using System.Runtime.InteropServices;

namespace Autodesk.DataExchange.Extensions.Loader
{
    public class AssemblyLoaderFactory
    {
        public static IAssemblyLoader CreateAssemblyLoader()
        {
            if (RuntimeInformation.FrameworkDescription.StartsWith(".NET Framework"))
            {
                return new Net48AssemblyLoader();
            }

            return new NetCoreAssemblyLoader();
        }
    }
}
