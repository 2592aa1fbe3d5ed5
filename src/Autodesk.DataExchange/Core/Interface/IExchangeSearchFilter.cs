/*
 * Narrows an exchange search by collection, exchange name, folder URN or project URN.
 */
namespace Autodesk.DataExchange.Core.Interface
{
    public interface IExchangeSearchFilter
    {
        string CollectionId { get; set; }
        string ExchangeName { get; set; }
        string FolderUrn { get; set; }
        string ProjectUrn { get; set; }
    }
}
