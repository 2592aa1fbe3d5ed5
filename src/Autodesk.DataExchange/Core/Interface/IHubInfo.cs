/*
 * Describes a hub by its ID, name, region and link.
 */
namespace Autodesk.DataExchange.Core.Interface
{
    public interface IHubInfo
    {
        string HubId { get; set; }
        string HubName { get; set; }
        string HubRegion { get; set; }
        string Link { get; set; }
    }
}
