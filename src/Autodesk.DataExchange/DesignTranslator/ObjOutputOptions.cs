/*
 * Supplies OBJ consumer options for the design translator, copying only the output folder and
 * validating each newly built options object.
 */
using Autodesk.DataExchange.Interface.DesignTranslator;
using Autodesk.DesignTranslator;

namespace Autodesk.DataExchange.DesignTranslator
{
    internal class ObjOutputOptions : IOBJOutputOptions
    {
        public string OutputFolder { get; set; }

        public Options GetOptions()
        {
            OBJConsumerOptions options = new OBJConsumerOptions()
            {
                OutputFolder = OutputFolder
            };
            options.Validate();
            return options;
        }

        /// <summary>
        /// Returns true unless validation in GetOptions or here throws.
        /// </summary>
        public bool Validate()
        {
            GetOptions().Validate();
            return true;
        }
    }
}
