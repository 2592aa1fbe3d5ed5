namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Defines the abstraction for creating different source objects based on the source type.
    /// </summary>
    public interface ISourceProvider
    {
        /// <summary>
        /// Get a source object.
        /// </summary>
        /// <returns> Returns a source object. </returns>
        object GetObject();

        /// <summary>
        /// Provides the unique ID for a source instance.
        /// </summary>
        /// <returns> Returns unique ID for a source instance. </returns>
        string GetId();
    }
}
