namespace Autodesk.DataExchange.OpenAPI
{
    /// <summary>Request body of the asset closure query</summary>
    public class GetAssetsClosureRequest
    {
    }
}
