/*
 * Internal shape of a fulfillment result: identifier, status text, creation time and collected
 * errors.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Interface
{
    internal interface IFulfillmentResponse
    {
        DateTimeOffset CreatedDate { get; set; }
        ICollection<Error> Errors { get; set; }
        string Id { get; set; }
        string Status { get; set; }
    }
}
