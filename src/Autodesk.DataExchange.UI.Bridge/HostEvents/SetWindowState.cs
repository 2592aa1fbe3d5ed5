/*
 * Event carrying a requested window state under the message type "SetWindowState".
 */
using System;
using Autodesk.DataExchange.UI.HostEvents;
using Autodesk.DataExchange.UI.Messages;
using Autodesk.DataExchange.UI.Core.Enums;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class SetWindowState : BaseEvent
    {
        public SetWindowState(WindowState windowState) : base("SetWindowState")
        {
            // The enum name is lowercased before sending, so the event holds a lowercase string,
            // not the enum value.
            WindowState = windowState.ToString().ToLower();
        }

        public string? WindowState { get; private set; }
    }
}
