using Autodesk.DataExchange.UI.Core.Interfaces;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace InventorConnector.Common
{
    /// <summary>
    /// Class for handling invokation on main thread
    /// </summary>
    internal class MainThreadInvoker : IMainThreadInvoker
    {
        private readonly Dispatcher dispatcher;
        /// <summary>
        /// To initiate main thread implementation
        /// </summary>
        /// <param name="dispatcher">dispatcher object</param>
        public MainThreadInvoker(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// To invoke task on UI/main thread
        /// </summary>
        /// <param name="func">function to be executed</param>
        /// <returns></returns>
        public async Task<T> InvokeAsync<T>(Func<Task<T>> func)
        {
            // The caller is already on the dispatcher thread, so the function runs inline without
            // queueing.
            if (dispatcher.CheckAccess())
            {
                return await func();
            }
            else
            {
                // Mono's Dispatcher has no generic InvokeAsync<T> (and throws in BeginInvoke(Delegate, object[])): BeginInvoke(priority, delegate) completes the task.
                var mainThreadResult = new TaskCompletionSource<Task<T>>();
                // Exceptions are traced and turned into default(T); callers of the cross-thread
                // path never see them.
                Func<Task<T>> onMainThread = async () =>
                {
                    try
                    {
                        return await func();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Error in MainThreadInvoker: " + ex.Message);
                        return default(T);
                    }
                };
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => mainThreadResult.SetResult(onMainThread())));
                Task<Task<T>> taskOnMainThread = mainThreadResult.Task;
                // The outer await waits until the dispatcher has started func and stored its task.
                // The inner await waits for that task to finish.
                return await await taskOnMainThread;
            }
        }
    }
}
