// Not a stand-in: the log line writer shared by the GUSDK, ConversionAPI and DesignTranslator stand-ins
// (each decides for itself whether to log and whether to echo).
using System;
using System.IO;

namespace GeometryStandIn
{
    internal static class StandInLog
    {
        /// <summary>Stamps the message with the time and its source, appends it to logFile (if set) and, with echo, writes it to the console.</summary>
        internal static void Write(string logFile, bool echo, string source, string message)
        {
            var line = $"{DateTime.Now:O} {source} {message}";
            if (!string.IsNullOrEmpty(logFile))
            {
                File.AppendAllText(logFile, line + Environment.NewLine);
            }
            if (echo)
            {
                Console.WriteLine(line);
            }
        }
    }
}
