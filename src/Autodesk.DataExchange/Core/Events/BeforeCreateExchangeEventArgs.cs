/*
 * Gives before-create handlers the input an exchange will be created from.
 */
using Autodesk.DataExchange.Core.Models;
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class BeforeCreateExchangeEventArgs : EventArgs
    {
        public ExchangeInput ExchangeInput { get; set; }
    }
}
