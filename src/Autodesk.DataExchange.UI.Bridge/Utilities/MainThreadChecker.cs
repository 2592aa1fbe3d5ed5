/*
 * Tests whether the main thread responds by asking the invoker to run a trivial task, giving false
 * on a five-second timeout or any exception.
 */
using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Utilities
{
    internal class MainThreadChecker
    {
        internal static async Task<bool> CheckAvailability(IMainThreadInvoker invoker)
        {
            try
            {
                var operationTask = invoker.InvokeAsync(() => Task.FromResult(true));

                var timeoutTask = Task.Delay(5000).ContinueWith(_ => false); // Timeout = 5s

                // WhenAny yields whichever task finishes first and the second await takes its
                // bool; a faulted invoke rethrows here and is caught.
                return await await Task.WhenAny(operationTask, timeoutTask);
            }
            catch (Exception ex)
            {
                // Log any error
                Console.WriteLine($"Error checking main thread availability: {ex.Message}");
                return false;
            }
        }
    }
}
