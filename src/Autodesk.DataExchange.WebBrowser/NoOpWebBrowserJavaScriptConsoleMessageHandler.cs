using CefSharp;

namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// A console message handler that does not provide any action implementation for the messages.
    /// </summary>
    public class NoOpWebBrowserJavaScriptConsoleMessageHandler : IWebBrowserJavaScriptConsoleMessageEvents
    {
        /// <summary>
        /// Called when a javascript console.log message is sent.
        /// </summary>
        /// <param name="level">represents webkits levelMap</param>
        /// <param name="message">is the console error message</param>
        /// <param name="source">is its source file</param>
        /// <param name="line"> prints the line number of the source file where the error occured</param>
        /// <seealso cref="T:CefSharp.IWebBrowser" />
        public virtual  void OnJavaScriptConsoleMessage(LogSeverity level, string message, string source, int line)
        {
        }
    }
}
