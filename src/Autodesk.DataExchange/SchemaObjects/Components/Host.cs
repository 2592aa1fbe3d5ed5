/*
 * Component holding string identifiers and the name of an exchange file, plus its folder, project
 * and hub.
 */
using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    internal class Host : BaseComponent
    {
        /// <summary>
        /// Each property has no initializer, so it stays null until assigned.
        /// </summary>
        public string ExchangeFileVersionUrn { get; set; }
        public string ExchangeFileUrn { get; set; }
        public string ExchangeFileName { get; set; }
        public string ExchangeFileFolderUrn { get; set; }
        public string ExchangeFileProjectUrn { get; set; }
        public string HubId { get; set; }
    }
}
