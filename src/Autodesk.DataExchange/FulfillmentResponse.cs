/*
 * Wraps an OpenAPI fulfillment response in a client-side object, copying its id, status and
 * creation date and converting each error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.OpenAPI;

namespace Autodesk.DataExchange
{
    internal class FulfillmentResponse : IFulfillmentResponse
    {
        public string Id { get; set; }

        public string Status { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public ICollection<Error> Errors { get; set; }

        public FulfillmentResponse()
        {
        }

        internal FulfillmentResponse(OpenAPI.FulfillmentResponse fulfillmentResponse)
        {
            Id = fulfillmentResponse.Id;
            Status = fulfillmentResponse.Status;
            CreatedDate = fulfillmentResponse.CreatedDate;
            
            // When the source has no errors, Errors stays null rather than becoming an empty list.
            if (fulfillmentResponse.Errors != null)
            {
                Errors = fulfillmentResponse.Errors.Select((n) => new Error(n)).ToList();
            }
        }
    }
}
