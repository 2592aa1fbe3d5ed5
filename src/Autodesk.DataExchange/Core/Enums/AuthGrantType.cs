using System;

namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Enum to define Authorization Grant Type which would be used by the connector library
    /// </summary>
    public enum AuthGrantType
    {
        /// <summary>
        /// Authorization Grant Type not defined
        /// </summary>
        None,
        /// <summary>
        /// Authentication through OAuth 2.0 Authorization Code Grant Type
        /// </summary>
        AuthorizationCode,
        /// <summary>
        /// Authentication through OAuth 2.0 PKCE(Proof Key for Code Exchange) Grant Type
        /// </summary>
        PKCE
    }
}
