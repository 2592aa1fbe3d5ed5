using System.Collections.Generic;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Represents a response from the SDK without Typed Value
    /// </summary>
    public interface IResponseBase
    {       
        /// <summary>
        /// Returns the boolean value whether the request successful or failed
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Returns the boolean value whether the request is successful
        /// </summary>
        bool IsSuccess { get; }

        /// <summary>
        /// Represents the failures associated with response
        /// </summary>
        IReadOnlyCollection<IError> Errors { get; }

        /// <summary>
        /// Represents the successes associated with response
        /// </summary>
        IReadOnlyCollection<ISuccess> Successes { get; }
    }
  
    /// <summary>
    /// Represents a response from the SDK with Typed Value
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public interface IResponse<out TValue> : IResponseBase
    {
        /// <summary>
        /// Returns the value of the request if succeed
        /// </summary>
        TValue Value { get; }

        /// <summary>
        /// Returns the value of the request or default if failed
        /// </summary>
        TValue ValueOrDefault { get; }
    }
}
