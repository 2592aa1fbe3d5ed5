using Autodesk.DataExchange.UI.Core.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Autodesk.DataExchange.UI.Core
{
    /// <summary>
    /// provides a basic implementation for the service registry 
    /// relying on <see cref="IServiceCollection"/> in mind.
    /// </summary>
    internal class ApplicationRegistry : IApplicationRegistry
    {
        #region Private members
        private IServiceCollection collection = new ServiceCollection();

        private IServiceProvider  container;
        #endregion Private members

        /// <summary>
        /// Registers an instance of type T to the application service registry.
        /// </summary>
        public void AddSingleton<T>(T implementation) where T : class
        {
            // Registrations added after BuildServiceProvider are not visible to an already built
            // provider; call BuildServiceProvider again to include them.
            ServiceCollectionServiceExtensions.AddSingleton<T>(collection, implementation);
        }

        /// <summary>
        /// Builds the service provider to be used by the <see cref="GetService{T}"/> and <see cref="GetRequiredService{T}"/> methods.
        /// </summary>
        public void BuildServiceProvider()
        {
            // Each call replaces the provider with a new one built from every registration made so
            // far.
            this.container = ServiceCollectionContainerBuilderExtensions.BuildServiceProvider(collection);
        }

        /// <summary>
        /// Returns a boolean indicating if the service registry has a registration for type T.
        /// </summary>
        public bool HasService<T>()
        {
            // Throws before the provider is built. Otherwise false both for an unregistered T and
            // for a registration that resolves to null.
            return GetService<T>() != null;
        }

        /// <summary>
        /// Returns a registered service of type T, if available in the application registry.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public T GetService<T>()
        {
            // Without this check the null provider would reach the extension method, which fails
            // with a less specific exception.
            if (this.container == null)
            {
                throw new InvalidOperationException("ServiceProvider is not built");
            }

            return ServiceProviderServiceExtensions.GetService<T>(container);
        }

        /// <summary>
        /// Returns a registered service of type T, based on the <see cref="IServiceProvider"/> implementation.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public T GetRequiredService<T>()
        {
            if (this.container == null)
            {
                throw new InvalidOperationException("ServiceProvider is not built");
            }

            // Unlike GetService, this throws InvalidOperationException when T has no registration
            // instead of returning null.
            return ServiceProviderServiceExtensions.GetRequiredService<T>(this.container);
        }
    }
}
