using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Request to retrieve DXUI access token for the current project that can then be use to initialize a IAccount.
/// The host responds with an GetAccessTokenResponse.
/// </summary>
internal class GetAccessTokenRequest : BaseRequest
{
    /// <summary>
    /// Same as the class name, which is the messageType string MessageConverter switches on.
    /// Renaming the class breaks that match.
    /// </summary>
    internal const string GetAccessTokenRequestStr = nameof(GetAccessTokenRequest);
    // Need this constructor here so our custom JSonSerializer can work properly
    public GetAccessTokenRequest() : base() { }
}
