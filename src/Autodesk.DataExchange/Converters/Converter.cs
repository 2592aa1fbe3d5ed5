/*
 * Base for converters that fetch their collaborators from a shared service provider when needed,
 * rather than taking them as constructor arguments.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Autodesk.DataExchange.Converters
{
    internal abstract class Converter
    {
        internal readonly IServiceProvider ServiceProvider;

        protected Converter(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        protected T GetService<T>()
        {
            return ServiceProvider.GetService<T>();
        }
    }
}
