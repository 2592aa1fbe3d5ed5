namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    /// <summary>
    /// Container for instantiating objects and resolving dependencies.
    /// </summary>
    internal interface IApplicationRegistry
    {
        /// <summary>
        /// Registers a singleton instance.
        /// </summary>
        void AddSingleton<T>(T implementation) where T : class;

        /// <summary>
        /// Finalizes our container so we can start resolving objects.
        /// </summary>
        void BuildServiceProvider();

        /// <summary>
        /// Returns whether an object of a given type has been registered.
        /// </summary>
        bool HasService<T>();

        /// <summary>
        /// Returns an object and its dpendencies if a match for a type is found. Otherwise null is returned.
        /// </summary>
        T GetService<T>();

        /// <summary>
        /// Returns an object and its dependencies if a match for the type is found. Throws an exception is it is not.
        /// </summary>
        T GetRequiredService<T>();
    }
}
