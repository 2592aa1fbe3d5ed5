namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Run takes the input and output options as arguments, but the InputOptions and OutputOptions
    /// properties are get-only, so callers cannot replace them through this interface.
    /// </summary>
    internal interface IDesignTranslator
    {
        /// <summary>
        /// Translator log details.
        /// </summary>
        public string TranslatorLog { get; set; }

        /// <summary>
        /// The instance of <see cref="DesignTranslator.InputOptions"/>.
        /// </summary>
        public IInputOptions InputOptions { get; }

        /// <summary>
        /// The instance of <see cref="OutputOptions"/>.
        /// </summary>
        public IOutputOptions OutputOptions { get; }

        /// <summary>
        /// Run the design translator with the provided input options, output options.
        /// </summary>
        /// <returns> True if the translation was successful, 
        /// false if the translation was unsuccessful.</returns>
        public bool Run(IInputOptions inputOptions, IOutputOptions outputOptions);
    }
}
