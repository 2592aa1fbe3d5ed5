/*
 * Adapts Data Exchange calls for the connector. It builds an exchange identifier from an exchange
 * item and fetches element geometries, keeping only the elements that carry primitive geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.Services;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using System.Threading;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange;
using InventorConnector.FDXApiService.Interfaces;

namespace InventorConnector.FDXApiService.Models
{
    public class FdxApiServices : IFDXApiServices
    {
        #region Public Methods

        /// <summary>
        /// Copies the item's container, exchange and hub ids into the identifier; the container id
        /// becomes the CollectionId.
        /// </summary>
        public DataExchangeIdentifier CreateExchangeIdentifier(ExchangeItem exchangeItem)
        {
            DataExchangeIdentifier dataExchangeIdentifier = new()
            {
                CollectionId = exchangeItem.ContainerID,
                ExchangeId = exchangeItem.ExchangeID,
                HubId = exchangeItem.HubId
            };
            return dataExchangeIdentifier;
        }

        public static async Task<Dictionary<Element, IEnumerable<ElementGeometry>>> GetGeometriesAsync(List<Element> allElements, ElementDataModel currentElementDataModel, CancellationToken cancellationToken)
        {
            Dictionary<Element, IEnumerable<ElementGeometry>> geomtris = [];
            Dictionary<Element, IEnumerable<ElementGeometry>> elementGeometriesAsync = [];

            try
            {
               

                 // Asks the data model for the geometries of all given elements, filtered to
                 // primitives, and passes the token so the call can be cancelled.
                 elementGeometriesAsync = await currentElementDataModel.GetElementGeometriesAsync(allElements, cancellationToken, new GeometryOutputOptions()
                 {
                     GeometryFilters = GeometryFilters.Primitive
                 });

                // Stops here if cancellation was requested during the fetch, before any filtering
                // is done.
                cancellationToken.ThrowIfCancellationRequested();


                for (int i = 0; i < elementGeometriesAsync.Count; i++)
                {
                    // An element is kept only when at least one of its geometries is a
                    // PrimitiveGeometry, and its whole geometry list is then copied unchanged.
                    // Elements without one are dropped, so the result may be empty.
                    if(elementGeometriesAsync.ElementAt(i).Value.Any(s => s is PrimitiveGeometry))
                        geomtris.Add(elementGeometriesAsync.ElementAt(i).Key, elementGeometriesAsync.ElementAt(i).Value);   
                }
            }
            catch
            {
                throw;
            }
            return geomtris;
        }

        #endregion
    }
}
