/*
 * Abstract geometry base; every subclass must supply its own TypeId.
 */
namespace Autodesk.DataExchange.SchemaObjects.Base
{
    internal abstract class BaseGeometry
    {
        public abstract string TypeId { get; }
    }

}
