#region Namespaces

using System;
using System.Net.Http;
using System.Collections.Generic;

#endregion

namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Structure to hold API request details
    /// </summary>
    internal class APIRequest
    {
        /// <summary>
        /// Define Constructor
        /// </summary>
        public APIRequest()
        {
            // Headers starts empty so callers can add entries without a null check.
            Headers = new Dictionary<string, string>();
            // GET is the default; only other verbs need to be set explicitly.
            Type = HttpMethod.Get;
        }
        /// <summary>
        /// Header
        /// </summary>
        public Dictionary<string, string> Headers { get; set; }
        /// <summary>
        /// APIURL
        /// </summary>
        public string APIURL { get; set; }
        /// <summary>
        /// InputObject
        /// </summary>
        public Object InputObject { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        public HttpMethod Type { get; set; }
    }
}
