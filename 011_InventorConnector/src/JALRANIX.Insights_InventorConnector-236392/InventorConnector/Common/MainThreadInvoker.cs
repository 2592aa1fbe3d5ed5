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
            if (dispatcher.CheckAccess())
            {
                return await func();
            }
            else
            {
                Task<Task<T>> taskOnMainThread = dispatcher.InvokeAsync<Task<T>>(async () =>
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
                }).Task;
                return await await taskOnMainThread;
            }
        }
    }
}
