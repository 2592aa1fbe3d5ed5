/*
 * Exposes the few Process members needed to start a process and observe its exit.
 */
using System;
using System.Diagnostics;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    internal interface IProcess
    {
        int Id { get; }

        event EventHandler Exited;

        bool Start();

        ProcessStartInfo StartInfo { get; set; }
        void EnableRaisingEvents(bool enable);
    }
}
