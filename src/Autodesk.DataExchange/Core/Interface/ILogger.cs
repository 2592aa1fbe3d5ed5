/*
 * Logging contract with a string method for each LogLevel; exceptions can be logged only at Error
 * or Fatal, and skipped elements are recorded with a SkippedElementType reason. It also exposes
 * the paths of the general log and the request log.
 */
using Autodesk.DataExchange.Core.Enums;
using System;
using System.Runtime.CompilerServices;

namespace Autodesk.DataExchange.Core.Interface
{
    public interface ILogger
    {
        string LogPath { get; }
        string RequestLogPath { get; }

        void SetDebugLogLevel();

        void LogSkippedElement(SkippedElementType type, string element, string level0 = null, string level1 = null);
        void Fatal(Exception exception);
        void Error(Exception exception);
        /// <summary>
        /// CallerMemberName makes the compiler fill caller with the calling member's name when the
        /// argument is omitted.
        /// </summary>
        void Warning(string message, [CallerMemberName] string caller = null);
        void Error(string message, [CallerMemberName] string caller = null);
        void Fatal(string message, [CallerMemberName] string caller = null);
        void Information(string message, [CallerMemberName] string caller = null);
        void Verbose(string message, [CallerMemberName] string caller = null);
        void Debug(string message, [CallerMemberName] string caller = null);
        void Debug(object logobject, [CallerMemberName] string caller = null);
    }
}
