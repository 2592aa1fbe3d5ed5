/*
 * Pairs a hub id with a region string, both set through the constructor.
 */
namespace Autodesk.DataExchange
{
    public class HubIdRegion
    {
        public HubIdRegion(string hubId, string region)
        {
            HubId = hubId;
            Region = region;
        }

        public string HubId {get;set;}

        public string Region {get;set;}
    }
}
