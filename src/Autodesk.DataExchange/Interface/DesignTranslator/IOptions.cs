using Autodesk.DesignTranslator;

namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Shared by input and output options: GetOptions yields the translator Options, and Validate
    /// reports whether they are valid.
    /// </summary>
    internal interface IOptions
    {
        /// <summary>
        /// Get options.
        /// </summary>
        /// <returns>A <see cref="Autodesk.DesignTranslator.Options"/>.</returns>
        public Options GetOptions();

        /// <summary>
        /// Validate the options.
        /// </summary>
        /// <returns>True if the options valid.</returns>
        public bool Validate();
    }
}
