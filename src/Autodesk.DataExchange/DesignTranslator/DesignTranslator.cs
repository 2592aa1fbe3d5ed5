/*
 * Runs a design translation by taking producer options from the input side and consumer options
 * from the output side, then passing both to a Translator. Run stores the two option sets and
 * checks that each yields the expected options type and validates it. It then builds both option
 * sets again for the Translator, so each side's GetOptions runs twice per Run.
 */
using Autodesk.DataExchange.Interface.DesignTranslator;
using Autodesk.DesignTranslator;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.DesignTranslator
{
    internal class DesignTranslator : IDesignTranslator
    {
        /// <summary>
        /// Passed to the Translator as its log file and left null unless a caller sets it.
        /// </summary>
        public string TranslatorLog { get; set; }
        public IInputOptions InputOptions { get; private set; }
        public IOutputOptions OutputOptions { get; private set; }

        /// <summary>
        /// Validate before running translator
        /// </summary>
        private void Validate()
        {
            // The as cast yields null for any options that are not producer options, so a wrong
            // input type raises an ArgumentException here.
            var producerOptions = InputOptions.GetOptions() as ProducerOptions;
            if (producerOptions == null)
            {
                throw new System.ArgumentException("ProducerOptions not found.");
            }
            producerOptions.Validate();

            var consumerOptions = OutputOptions.GetOptions() as ConsumerOptions;
            if (consumerOptions == null)
            {
                throw new System.ArgumentException("ConsumerOptions not found.");
            }
            consumerOptions.Validate();
        }

        /// <summary>
        /// Run the translator
        /// </summary>
        /// <param name="inputOptions">Valid input options.</param>
        /// <param name="outputOptions">Valid output options.</param>
        /// <returns>Success of run.</returns>
        public bool Run(IInputOptions inputOptions, IOutputOptions outputOptions)
        {
            if (inputOptions == null)
            {
                throw new System.ArgumentNullException("inputOptions");
            }
            if (outputOptions == null)
            {
                throw new System.ArgumentNullException("outputOptions");
            }

            // Validate reads these properties rather than taking parameters, so they must be set
            // first. They remain set even if validation throws.
            this.InputOptions = inputOptions;
            this.OutputOptions = outputOptions;
            this.Validate();

            var producerOptions = InputOptions.GetOptions() as ProducerOptions;
            var consumerOptions = OutputOptions.GetOptions() as ConsumerOptions;
            Translator translator = new Translator
            {
                ProducerOptions = producerOptions,
                ConsumerOptions = consumerOptions,
                LogFile = TranslatorLog,
            };
            // Run reports true whenever translator.Run returns normally. Any failure reaches the
            // caller only as an exception.
            translator.Run(false);
            return true;
        }
    }
}
