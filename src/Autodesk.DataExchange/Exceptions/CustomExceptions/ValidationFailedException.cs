/*
 * Pairs the failure message with the ValidationContext it arose in; there is no inner-exception
 * constructor.
 */
using System;

namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    /// <summary>
    /// Exception indicating that validation failed.
    /// </summary>
    public class ValidationFailedException : Exception
    {
        
        /// <summary>
        /// Read-only after construction; a LoadExchange value also compares equal to
        /// CustomValidation.
        /// </summary>
        public ValidationContext Context { get; }
        public ValidationFailedException(string message, ValidationContext context) : base(message)
        {
            this.Context = context;
        }
    }
}
