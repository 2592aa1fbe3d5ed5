/*
 * Answers whether a named feature flag is on for a given region.
 */
using System.Net.Http;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface IFeatureFlagController
    {
        bool GetFlagStatus(string flagName, string region);
    }
}
