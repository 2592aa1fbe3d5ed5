using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// A response from the SDK: the value of the request, or the errors that made it fail.
    /// </summary>
    /// <typeparam name="TValue">Type of the value</typeparam>
    public class Response<TValue> : IResponse<TValue>
    {
        private readonly TValue value;
        private readonly List<IError> errors = new List<IError>();
        private readonly List<ISuccess> successes = new List<ISuccess>();

        /// <summary>
        /// A null value still makes a successful response, because success means only that no error
        /// was recorded.
        /// </summary>
        internal Response(TValue value)
        {
            this.value = value;
        }

        /// <summary>
        /// A failed response starts with exactly one error, and its value stays default(TValue),
        /// which ValueOrDefault returns.
        /// </summary>
        internal Response(IError error)
        {
            errors.Add(error);
        }

        /// <inheritdoc/>
        public bool IsFailed => errors.Count > 0;

        /// <inheritdoc/>
        public bool IsSuccess => !IsFailed;

        /// <inheritdoc/>
        public IReadOnlyCollection<IError> Errors => errors;

        /// <inheritdoc/>
        public IReadOnlyCollection<ISuccess> Successes => successes;

        /// <inheritdoc/>
        /// <exception cref="InvalidOperationException">Thrown when the response has failed.</exception>
        public TValue Value
        {
            get
            {
                if (IsFailed)
                {
                    // Every error message goes into the text, but only the first error's exception
                    // is chained as the inner exception.
                    throw new InvalidOperationException("The response has failed: " + string.Join("; ", errors.Select(error => error.Message)), errors[0].Exception);
                }

                return value;
            }
        }

        /// <inheritdoc/>
        public TValue ValueOrDefault => value;
    }

    /// <summary>
    /// Runs the work of a request and wraps its result or its exception in a <see cref="IResponse{TValue}"/>.
    /// </summary>
    public static class Response
    {
        /// <summary>
        /// Runs the action and returns its value, or the error made from the exception it has thrown.
        /// </summary>
        /// <param name="action">Work of the request</param>
        /// <param name="catchHandler">Optional, makes the error from the exception (default: <see cref="Error"/>)</param>
        public static IResponse<TValue> Try<TValue>(Func<TValue> action, Func<Exception, IError> catchHandler = null)
        {
            try
            {
                return new Response<TValue>(action());
            }
            catch (Exception ex)
            {
                // Every exception is caught here, cancellation included, so callers detect
                // cancellation through ValidateResponseForOperationCanceled. An exception thrown
                // by catchHandler itself escapes.
                return new Response<TValue>((catchHandler ?? DefaultCatchHandler)(ex));
            }
        }

        /// <summary>
        /// Runs the asynchronous action and returns its value, or the error made from the exception it has thrown.
        /// </summary>
        /// <param name="action">Work of the request</param>
        /// <param name="catchHandler">Optional, makes the error from the exception (default: <see cref="Error"/>)</param>
        public static async Task<IResponse<TValue>> Try<TValue>(Func<Task<TValue>> action, Func<Exception, IError> catchHandler = null)
        {
            try
            {
                // Exceptions that action() throws before returning its task are caught too.
                // ConfigureAwait(false) keeps the continuation off the caller's synchronization
                // context.
                return new Response<TValue>(await action().ConfigureAwait(false));
            }
            catch (Exception ex)
            {
                return new Response<TValue>((catchHandler ?? DefaultCatchHandler)(ex));
            }
        }

        private static IError DefaultCatchHandler(Exception exception)
        {
            return new Error(exception);
        }
    }

    /// <summary>
    /// Checks on responses of the SDK.
    /// </summary>
    public static class ResponseExtensions
    {
        /// <summary>
        /// Throws the <see cref="OperationCanceledException"/> that made the response fail, if any.
        /// </summary>
        /// <param name="response">Response of the SDK</param>
        /// <exception cref="OperationCanceledException">Thrown when the request was canceled.</exception>
        public static void ValidateResponseForOperationCanceled(this IResponseBase response)
        {
            // A null response or null Errors throws nothing. Only the first cancellation among the
            // errors is rethrown.
            var canceled = response?.Errors?.Select(error => error.Exception).OfType<OperationCanceledException>().FirstOrDefault();
            if (canceled != null)
            {
                // A new exception is thrown rather than a rethrow, keeping the original as its
                // inner exception along with its token so callers can tell which token fired.
                throw new OperationCanceledException(canceled.Message, canceled, canceled.CancellationToken);
            }
        }
    }
}
