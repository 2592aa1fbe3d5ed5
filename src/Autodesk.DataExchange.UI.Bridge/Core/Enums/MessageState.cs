/*
 * Names the states a message can be in: none, received or processed.
 */
namespace Autodesk.DataExchange.UI.Core.Enums
{
    public enum MessageState
    {
        None,
        Received,
        Processed,
    }
}
