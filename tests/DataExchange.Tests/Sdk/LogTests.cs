/*
 * Exercises the file Log: level tags in written lines, the debug switch, writing a repeated
 * exception once, and skipped-element reporting through the SessionManager. Each test gets its own
 * GUID folder under temp with the logs in its logs subfolder, so files from other tests never mix
 * in. ReadLogFile opens today's file with shared access, because the Log may still hold it open.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Extensions.Logging.File;
using Autodesk.DataExchange.Insights.SessionManager;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DataExchange.Tests.Sdk
{
    [Collection("SessionManager")] // the SessionManager singleton; the bridge tests' handlers start sessions too
    public class LogTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder.
        /// </summary>
        private readonly string parent = Path.Combine(Path.GetTempPath(), "dx-log-" + Guid.NewGuid().ToString("N"));

        private string LogPath => Path.Combine(parent, "logs");

        // Log writes to LogPath/dexclog_yyyyMMdd.txt.
        private string ReadLogFile()
        {
            // The file name is dexclog_ followed by the local date as eight digits.
            var file = Path.Combine(LogPath, "dexclog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            // FileShare.ReadWrite lets the file be read while the Log still has it open for
            // writing.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void InformationIsWrittenWithLevelCallerAndMessage()
        {
            var log = new Log(LogPath);

            log.Information("exchange loaded", "LoadExchange");

            // The line carries the level tag, then the caller after "Methodname:" and the text
            // after "Message:".
            Assert.Contains("[INF] Methodname: LoadExchange Message: exchange loaded", ReadLogFile());
        }

        [Fact]
        public void DebugIsWrittenOnlyAfterTheDebugLevelIsSet()
        {
            var log = new Log(LogPath);

            // Debug messages are dropped until SetDebugLogLevel has been called.
            log.Debug("before switch");
            log.SetDebugLogLevel();
            log.Debug("after switch");

            var text = ReadLogFile();
            Assert.DoesNotContain("before switch", text);
            Assert.Contains("after switch", text);
            // Switching to debug also leaves a folder at RequestLogPath.
            Assert.True(Directory.Exists(log.RequestLogPath));
        }

        [Fact]
        public void AnExceptionIsLoggedOnlyOnce()
        {
            var log = new Log(LogPath);
            var exception = new InvalidOperationException("upload failed");

            log.Error(exception);
            // The same exception object is logged twice but must yield one line.
            log.Error(exception);

            // Splitting on '\n' checks each line separately, and Single fails on zero matches as
            // well as on two.
            var lines = ReadLogFile().Split('\n');
            Assert.Single(lines, line => line.Contains("[ERR] upload failed"));
        }

        [Fact]
        public void SkippedElementsEndInTheSessionReportAndTheirHtmlReport()
        {
            var sessionManager = SessionManager.GetInstance();
            sessionManager.EnableSessionManager();
            // Session reports go under parent, beside the logs folder.
            sessionManager.SetOutputDirectory(parent);
            var log = new Log(LogPath);
            // The skipped elements logged next belong to the session opened here; StopSession then
            // writes its JSON report.
            var sessionId = sessionManager.StartSession(OperationType.LoadExchange);
            try
            {
                // Arguments are the skip type, the element name and two hierarchy levels, which
                // reappear as nested keys in the summary.
                log.LogSkippedElement(SkippedElementType.Unsupported, "Sketch1", "Sketches", "2D");
                log.LogSkippedElement(SkippedElementType.Failed, "Body<1>", "Bodies", "Solid");
                sessionManager.StopSession(sessionId);
            }
            finally
            {
                // Disabling in finally keeps the singleton from staying enabled if logging throws.
                sessionManager.DisableSessionManager();
            }

            // The report file is Session-Reports/<sessionId>.json under the output directory.
            var report = JObject.Parse(File.ReadAllText(Path.Combine(parent, "Session-Reports", sessionId + ".json")));
            // Unsupported elements are counted under warnings and failed ones under errors, each
            // message giving its count.
            Assert.Equal("1 skipped elements during the session.", (string)report["Warnings"][0]["Message"]);
            Assert.Equal("1 failed elements during the session.", (string)report["Errors"][0]["Message"]);
            var summary = report["SkippedElementsSummary"];
            Assert.Equal(1, (int)summary["UnsupportedCount"]);
            // Hierarchy nests the two levels as keys, with element names in a list at the
            // innermost level.
            Assert.Equal("Sketch1", (string)summary["Hierarchy"]["Sketches"]["2D"][0]);
            var html = File.ReadAllText((string)summary["ReportPath"]);
            // The HTML report escapes the angle brackets in the element name and marks the entry
            // with its type.
            Assert.Contains("Body&lt;1&gt; [Failed]", html);
            Assert.Equal((string)summary["ReportPath"], sessionManager.GetSkippedElementReportPath());
        }
    }
}
