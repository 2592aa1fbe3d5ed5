/*
 * Builds the design translator's producer options from an exchange base URL plus the collection,
 * exchange, token and proxy settings. Each GetOptions call creates and validates a new options
 * object.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Interface.DesignTranslator;
using Autodesk.DesignTranslator;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.DesignTranslator
{
    internal class DXInputOptions : IDXInputOptions
    {
        public string AccessToken { get; set; }
        public string CollectionId { get; set; }
        public string ExchangeId { get; set; }
        public string ProxyUrl { get; set; }
        private string exchangeBaseURL;

        public DXInputOptions(string exchangeBaseURL)
        {
            this.exchangeBaseURL = exchangeBaseURL;
        }

        public Options GetOptions()
        {
            // For example, base URL B with collection C and exchange E gives
            // B/v1/collections/C/exchanges/E. A null ID is concatenated as empty text.
            var options = new DXProducerOptions()
            {
                Url = exchangeBaseURL + "/v1/collections/" + CollectionId + "/exchanges/" + ExchangeId,
                AccessToken = AccessToken,
                WantExplicitlyMergeLatestDelta = true,
                ProxyUrl = ProxyUrl
            };
            options.Validate();
            return options;
        }

        /// <summary>
        /// Validation runs twice, once inside GetOptions and once here. The method returns true
        /// unless either call throws.
        /// </summary>
        public bool Validate()
        {
            GetOptions().Validate();
            return true;
        }
    }
}
