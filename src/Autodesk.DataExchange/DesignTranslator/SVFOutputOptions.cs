/*
 * Supplies SVF consumer options for the design translator from an output folder, validating each
 * newly built options object.
 */
using Autodesk.DataExchange.Interface.DesignTranslator;
using Autodesk.DesignTranslator;

namespace Autodesk.DataExchange.DesignTranslator
{
    internal class SVFOutputOptions : ISVFOutputOptions
    {
        public string OutputFolder { get; set; }

        public float[] ViewData { get; set; }

        public SVFOutputOptions()
        {
            // Every new instance starts with this nine-element ViewData array. GetOptions copies
            // only OutputFolder into the consumer options.
            ViewData = new float[] { 0.0f, 0.0f, 1.0f, 0.0f, -1.0f, 0.0f, 0.0f, 1.0f, 0.0f };
        }

        public Options GetOptions()
        {
            SVFConsumerOptions options = new SVFConsumerOptions()
            {
                OutputFolder = OutputFolder,
            };
            options.Validate();
            return options;
        }

        /// <summary>
        /// Returns true unless validation throws.
        /// </summary>
        public bool Validate()
        {
            GetOptions().Validate();
            return true;
        }
    }
}
