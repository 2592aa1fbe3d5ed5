/*
 * Public contract for a named render style with RGBA colour and transparency.
 */
using Autodesk.DataExchange.DataModels;

namespace Autodesk.DataExchange.Interface
{
    public interface IRenderStyle
    {
        string Id { get; }
        string Name { get; set; }
        RGBA RGBA { get; set; }
        double Transparency { get; set; }
    }
}
