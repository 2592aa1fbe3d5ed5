/*
 * Declares the contract for turning an exchange item into a data exchange identifier.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;

namespace FDXApiService.Interfaces
{
    public interface IFDXApiServices
    {
        DataExchangeIdentifier CreateExchangeIdentifier(ExchangeItem exchangeItem);
    }
}
