namespace Autodesk.DataExchange.Authentication
{
    /// <summary>
    /// PKCE is listed first, so default(AuthType) and unset fields mean PKCE.
    /// </summary>
    internal enum AuthType
    {
        /// <summary>
        /// 3 legged with proof key code exchange
        /// Browser interaction and http listener required
        /// </summary>
        PKCE,
        /// <summary>
        /// Prod 3 legged api
        /// Browser interaction and http listener required
        /// </summary>
        ThreeLeggedAPI
    }
}
