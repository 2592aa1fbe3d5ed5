/*
 * Writes log messages to a text file through Serilog and passes errors and skipped-element records
 * to a shared session manager. A constructor picks the log directory (the application data folder,
 * or a path the caller gives), creates it, builds the Serilog logger and points the session
 * manager's skipped-element reports at that directory. Each logging method formats the text with
 * the calling member's name before writing. One level switch starts at Information;
 * SetDebugLogLevel lowers it to Debug, creates a RequestLogs subfolder and rebuilds the logger.
 */
using System;
using System.IO;
using Autodesk.DataExchange.Core.Interface;
using Serilog.Events;
using Serilog;
using System.Runtime.CompilerServices;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Core.Enums;  

namespace Autodesk.DataExchange.Extensions.Logging.File
{
    public class Log : Autodesk.DataExchange.Core.Interface.ILogger
    {
        private Serilog.Core.Logger logger;
        public string LogPath { get; private set; }
        public string RequestLogPath { get; private set; }
        /// <summary>
        /// Shared by every logger that LoggerConfiguration builds, so changing MinimumLevel here
        /// filters output without rebuilding; at Information, Debug and Verbose calls write
        /// nothing.
        /// </summary>
        private Serilog.Core.LoggingLevelSwitch loggingLevelSwitch = new Serilog.Core.LoggingLevelSwitch(Serilog.Events.LogEventLevel.Information);
        /// <summary>
        /// Both constructors set this to false, so after construction the guard at the top of each
        /// logging method does not rebuild the logger.
        /// </summary>
        private bool canCreateDefaultLogFolder = true;
        private SessionManager sessionManager;
        
        public Log()
        {
            LogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            CreateDefaultLogFolder();
            // The session manager comes from GetInstance, so skipped elements and errors reach
            // whatever that call returns, not a store owned by this logger.
            sessionManager = SessionManager.GetInstance();
            sessionManager.SetSkippedElementReportDirectory(LogPath);
        }
        
        public Log(string logPath)
        {
            this.LogPath = logPath;
            SetBaseLogPath();
            sessionManager = SessionManager.GetInstance();
            sessionManager.SetSkippedElementReportDirectory(logPath);
        }
        
        private void CreateDefaultLogFolder()
        {
            CreateLogDirectories();
            LoggerConfiguration();
            canCreateDefaultLogFolder = false;
        }
        
        private void LoggerConfiguration()
        {
            // Disposing the previous logger closes its file sink before a new logger opens the
            // same file.
            if (logger != null)
            {
                logger.Dispose();
            }
            // The name carries the local date in yyyyMMdd form, read when the logger is built, so
            // one logger keeps one file even across midnight; the size limit 1073741824 is 1024 ×
            // 1024 × 1024 bytes, one GiB.
            logger = new LoggerConfiguration()
              .WriteTo.File(Path.Combine(LogPath, "dexclog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"),
              Serilog.Events.LogEventLevel.Verbose,
              outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
              rollingInterval: RollingInterval.Infinite, retainedFileCountLimit: 31, fileSizeLimitBytes: 1073741824)
              .MinimumLevel.ControlledBy(this.loggingLevelSwitch)
              .CreateLogger();
        }
        
        private void CreateLogDirectories()
        {
            try
            {
                if (!System.IO.Directory.Exists(this.LogPath))
                {
                    System.IO.Directory.CreateDirectory(this.LogPath);
                }
                LoggerConfiguration();
            }
            catch (Exception ex)
            {
                // The logger is built even when the directory step throws, so the failure itself
                // can be written.
                LoggerConfiguration();
                if (logger != null)
                {
                    logger.Error("Failed to create log directories: " + ex.Message);
                    logger.Error($"Exception details: {ex}");
                }
            }
        }
        
        private void SetBaseLogPath()
        {
            CreateLogDirectories();
            LoggerConfiguration();
            canCreateDefaultLogFolder = false;
        }

        public void SetDebugLogLevel()
        {
            this.loggingLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Debug;
            
            string requestLogsPath = Path.Combine(LogPath, "RequestLogs");
            if (!System.IO.Directory.Exists(requestLogsPath))
            {
                System.IO.Directory.CreateDirectory(requestLogsPath);
            }
            
            // RequestLogPath stays null until this method runs.
            RequestLogPath = requestLogsPath;
            
            LoggerConfiguration();
        }

        public void LogSkippedElement(SkippedElementType type, string element, string level0 = null, string level1 = null)
        {
            // Both null and an empty string are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(element))
            {
                throw new ArgumentNullException(nameof(element));
            }

            sessionManager.LogSkippedElement(new Metrics.SkippedElements.SkippedElement(type, element, level0, level1));
        }

        public void Fatal(Exception exception)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            // A null exception still writes a line instead of throwing, and it is not sent to the
            // session manager.
            if (exception == null)
            {
                logger.Fatal("Null exception was passed to Fatal method");
                return;
            }
            logger.Fatal(exception.Message ?? exception.InnerException?.Message ?? "Unknown fatal error");
            logger.Fatal("Call Stack:" + exception.StackTrace);
        }

        public void Error(Exception exception)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            if (exception == null)
            {
                logger.Error("Null exception was passed to Error method");
                return;
            }

            // The marker in exception.Data makes a repeat call with the same exception a no-op, so
            // it is neither logged nor sent to the session manager twice; the check also stops
            // Data.Add from throwing on a duplicate key.
            if (exception.Data.Contains("AlreadyLogged")) return;

            exception.Data.Add("AlreadyLogged", true);

            sessionManager.LogError(exception);

            logger.Error(exception.Message ?? exception.InnerException?.Message ?? "Unknown error");
            logger.Error("Call Stack:" + exception.StackTrace);
        }

        public void Warning(string message, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

           
            logger.Warning(GetMessageFormat(message, caller));
        }

        /// <summary>
        /// For message "done" and caller "Save" the result is "Methodname: Save Message: done";
        /// with no caller it is "Message: done".
        /// </summary>
        private string GetMessageFormat(string message, string caller = null)
        {
            if (string.IsNullOrEmpty(caller))
            {
                return "Message: " + message;
            }
            return "Methodname: " + caller + " Message: " + message;
        }

        public void Error(string message, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            // Unlike Warning, Information and the Fatal overloads, string errors are also recorded
            // in the session manager.
            sessionManager.LogError(message, caller);
            logger.Error(GetMessageFormat(message, caller));
        }

        public void Fatal(string message, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            logger.Fatal(GetMessageFormat(message, caller));
        }

        public void Information(string message, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            logger.Information(GetMessageFormat(message, caller));
        }

        public void Verbose(string message, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            logger.Verbose(GetMessageFormat(message, caller));
        }

        public void Debug(string message, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            logger.Debug(GetMessageFormat(message, caller));
        }

        public void Debug(object logobject, [CallerMemberName] string caller = null)
        {
            if (canCreateDefaultLogFolder)
                CreateDefaultLogFolder();

            // Ignoring reference loops lets an object graph with cycles serialize instead of
            // throwing; the string is built even when Debug level is filtered out.
            var strObject = Newtonsoft.Json.JsonConvert.SerializeObject(logobject, new Newtonsoft.Json.JsonSerializerSettings
            {
                ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
            });

            logger.Debug(GetMessageFormat(strObject, caller));
        }
    }
}
