using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Autodesk.DataExchange.UI.ViewModels.Models
{
    /// <summary>
    /// Parameter model
    /// </summary>
    class Parameters
    {
        /// <summary>
        /// key
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// userid
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// token
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// web url
        /// </summary>
        public string WebUIUrl { get; set; }
        public IEnumerable<string> GrayoutExchangeURNs { get; set; }
        public bool EnableAdvancedLoad { get; set; }
        /// <summary>
        /// top position of parent window
        /// </summary>
        public double WindowLocationTop { get; set; }
        /// <summary>
        /// left position of parent window
        /// </summary>
        public double WindowLocationLeft { get; set; }
        /// <summary>
        /// selected folders
        /// </summary>
        public string SelectedFolders { get; set; }

        /// <summary>
        /// selected project
        /// </summary>
        public string SelectedProject { get; set; }

        /// <summary>
        /// connector name
        /// </summary>
        public string ConnectorName { get; set; }

        /// <summary>
        /// connection name
        /// </summary>
        public string ConnectionName { get; set; }

        /// <summary>
        /// Process Id
        /// </summary>
        public int ProcessId { get; set; }
        /// <summary>
        /// this method will return true is any parameter is empty
        /// </summary>
        public bool IsValid()
        {
            // Returns true when any of the four required values is null or empty, so a true result
            // means the parameters cannot be used.
            return string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(UserId) || string.IsNullOrEmpty(Token) || string.IsNullOrEmpty(WebUIUrl);
        }

        /// <summary>
        /// Reads the console parameter string and assigns to Parameter class members.
        /// </summary>
        /// <param name="parameterJson">parameter string</param>
        /// <returns>Paramaeter class object</returns>
        public Parameters ReadParameters(string parameterJson)
        {
            // A parse failure is written to the console and yields null, so callers must check for
            // null before reading any field.
            try
            {
                // Builds a fresh object and leaves this instance untouched. Absent fields stay
                // null, false or 0, and an absent GrayoutExchangeURNs stays null rather than
                // empty.
                return JsonConvert.DeserializeObject<Parameters>(parameterJson);
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
            return null;
        }
    }
}
