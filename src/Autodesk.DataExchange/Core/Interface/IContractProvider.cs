namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Defines the abstraction for creating different contracts based on the contract type.
    /// </summary>
    public interface IContractProvider
    {
        /// <summary>
        /// Provides a concrete instance of the contract.
        /// </summary>
        /// <returns> Returns an instance of the contract.</returns>
        object GetObject();

        /// <summary>
        /// Provides unique ID for an instance.
        /// </summary>
        /// <returns>Returns unique ID for an instance.</returns>
        string GetId();
    }
}
