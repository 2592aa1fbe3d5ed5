/*
 * Holds a group name, which defaults to "Other" when never set.
 */
namespace Autodesk.DataExchange.SchemaObjects.Base
{
    internal class BaseGroup
    {
        public string Name { get; set; } = "Other";
    }
}
