/*
 * Holds the JSON-supplied input: credentials, web UI address, window position, selections and
 * connector names. ReadParameters rebuilds it and yields null instead of throwing when parsing
 * fails.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.WebUI
{
    /// <summary>
    /// Proxy communication Input data
    /// </summary>
    class Parameters
    {
        public string Key { get; set; }
        public string UserId { get; set; }
        public string Token { get; set; }
        public string WebUIUrl { get; set; }
        public List<string> GrayoutExchangeURNs { get; set; }
        public bool EnableAdvancedLoad { get; set; }

        public double WindowLocationTop { get; set; }
        public double WindowLocationLeft { get; set; }
        public string SelectedProject { get; set; }

        public string SelectedFolders { get; set; }

        public string ConnectorName { get; set; }

        public string ConnectionName { get; set; }

        public int ProcessId { get; set; }

        /// <summary>
        /// True when any of Key, UserId, Token or WebUIUrl is null or empty, and false only when
        /// all four are set.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(UserId) || string.IsNullOrEmpty(Token) || string.IsNullOrEmpty(WebUIUrl);
        }

        public static Parameters ReadParameters(String parameterJson)
        {
            try
            {
                return JsonConvert.DeserializeObject<Parameters>(parameterJson);
            }
            catch (Exception e)
            {
                // Malformed JSON is written to the console and swallowed, so this method returns
                // null and callers must check for it.
                Console.Write(e);
            }
            return null;
        }
    }
}
