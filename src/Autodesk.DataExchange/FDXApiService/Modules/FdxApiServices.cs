/*
 * Maps an exchange item onto the identifier that addresses its exchange. It also fetches curve
 * geometry for a set of elements from an element data model and keeps only the elements whose
 * geometry includes a primitive. The fetched results are copied into a fresh dictionary, so
 * elements without primitive geometry are left out rather than returned with empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using FDXApiService.Interfaces;

namespace FDXApiService.Modules
{
    public class FdxApiServices : IFDXApiServices
    {
        public DataExchangeIdentifier CreateExchangeIdentifier(ExchangeItem exchangeItem)
        {
            // The container ID becomes the collection ID, and the exchange and hub IDs carry over
            // unchanged.
            return new DataExchangeIdentifier
            {
                CollectionId = exchangeItem.ContainerID,
                ExchangeId = exchangeItem.ExchangeID,
                HubId = exchangeItem.HubId
            };
        }
        public static async Task<Dictionary<Element, IEnumerable<ElementGeometry>>> GetGeometriesAsync(List<Element> allElements, ElementDataModel currentElementDataModel, System.Threading.CancellationToken cancellationToken)
        {
            Dictionary<Element, IEnumerable<ElementGeometry>> geomtris = new Dictionary<Element, IEnumerable<ElementGeometry>>();
            Dictionary<Element, IEnumerable<ElementGeometry>> elementGeometriesList = new Dictionary<Element, IEnumerable<ElementGeometry>>();

            try
            {
                // Only curve geometry is requested, so the primitive check below runs on curve
                // results alone.
                elementGeometriesList = await currentElementDataModel.GetElementGeometriesAsync(allElements, cancellationToken, new GeometryOutputOptions { GeometryFilters = GeometryFilters.Curve });
                // If cancellation was requested while the fetch ran, this stops before any
                // filtering.
                cancellationToken.ThrowIfCancellationRequested();

                for (int i = 0; i < elementGeometriesList.Count; i++)
                {
                    // One primitive anywhere in an element's list keeps the whole list, including
                    // any non-primitive entries.
                    if (elementGeometriesList.ElementAt(i).Value.Any(s => s is PrimitiveGeometry))
                    {
                        geomtris.Add(elementGeometriesList.ElementAt(i).Key, elementGeometriesList.ElementAt(i).Value);
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions, including cancellation, reach the caller unchanged.
                throw;
            }

            return geomtris;
        }
    }
}
