/*
 * Read-only contract exposing a design's name and identifier to callers.
 */
namespace Autodesk.DataExchange.Interface
{
    public interface IDesign
    {
        string Name { get; }

        string ID { get; }
    }
}
