using System;
using System.Threading.Tasks;


namespace Autodesk.DataExchange.UI.Core.Interfaces
{
    /// <summary>
    /// Runs work on the main thread, directly when already there. The returned task carries the
    /// func's result.
    /// </summary>
    public interface IMainThreadInvoker
    {
        /// <summary>
        /// Inbvokes an asynchronous action on the main thread.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func"> Action to invoke</param>
        /// <returns>Result of the action.</returns>
        /// <remarks> if the we already on the main thread the action is invoked directly
        /// otherwise the action is be dispatched to the main thread.
        /// </remarks>
        Task<T> InvokeAsync<T>(Func<Task<T>> func);
    }
}
