/*
 * Flattens an exception and its chain of inner exceptions into one string of messages and stack
 * traces, outermost first.
 */
namespace Autodesk.DataExchange.UI.Utilities;

internal static class ExceptionExtensions
{
    internal static string Consolidate(this Exception exception)
    {
        return GetStackTrace(exception);
    }
    
    private static string GetStackTrace(this Exception? exception)
    {
        // Recursion stops at a null inner exception, which adds an empty string.
        if (exception == null)
        {
            return string.Empty;
        }
        var stackTrace = exception.Message + "\n\n" + exception.StackTrace + "\n\n\n";
        var innerStackTrace = GetStackTrace(exception.InnerException);
        return stackTrace + innerStackTrace;
    }
}
