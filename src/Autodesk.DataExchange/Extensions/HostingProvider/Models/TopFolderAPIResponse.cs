/*
 * Binds exactly the ProjectFolderAPIResponse shape: jsonapi header, links and folder list.
 */
namespace Autodesk.DataExchange.Extensions.HostingProvider.Models
{
    class TopFolderAPIResponse : ProjectFolderAPIResponse
    {
    }
}
