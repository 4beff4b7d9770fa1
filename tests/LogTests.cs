/*
 * Checks the logging helpers through the files they produce in App_Data/logs. It also checks
 * ExceptionLayout directly, and checks that creating loggers for the first time from many threads
 * raises no log4net internal faults. The log files persist and grow across tests and runs, so each
 * test tags its text with a new Guid and searches for it instead of comparing whole files. Every
 * file-based check reads the log back through ReadLog right after writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LogServer;
using log4net.Core;
using log4net.Util;
using Xunit;

namespace LogServer.Tests
{
    /// <summary>
    /// All log tests stay in this one class, so xunit runs them one after another: LoggerFactory
    /// reloads the shipped config, reopening the appenders, the first time each logger name is used.
    /// </summary>
    public class LogTests
    {
        static string ReadLog(string fileName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "App_Data", "logs", fileName);
            // FileShare.ReadWrite lets this open succeed while another handle still has the file
            // open for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void PlainTextIsWrittenToInfoLogAtInfo()
        {
            // A fresh Guid keeps this text distinct from lines left by earlier tests or runs.
            string logText = "log " + Guid.NewGuid();
            string debugText = "debug " + Guid.NewGuid();

            Log4NetHelper.Log(logText);
            Log4NetHelper.Debug(debugText);

            string log = ReadLog("info.log");
            // The level is padded to five characters, hence two spaces after INFO. The trailing
            // newline stops a longer line that starts with the same text from matching.
            Assert.Contains(" INFO  " + logText + Environment.NewLine, log);
            // Debug text is expected at INFO level too, not DEBUG.
            Assert.Contains(" INFO  " + debugText + Environment.NewLine, log);
        }

        [Fact]
        public void ErrorIsWrittenToInfoLogAtErrorWithItsException()
        {
            string logText = "log " + Guid.NewGuid();
            string debugText = "debug " + Guid.NewGuid();

            Log4NetHelper.Log(logText, new InvalidOperationException("log failure"));
            Log4NetHelper.Debug(debugText, new ArgumentException("debug failure"));

            string log = ReadLog("info.log");
            // The exception's ToString output is expected to start on the line right after the
            // message.
            Assert.Contains(" ERROR " + logText + Environment.NewLine + "System.InvalidOperationException: log failure", log);
            Assert.Contains(" ERROR " + debugText + Environment.NewLine + "System.ArgumentException: debug failure", log);
        }

        [Fact]
        public void ExceptionReportIsWrittenToExceptionLogByExceptionLayout()
        {
            string id = Guid.NewGuid().ToString();
            var message = new ExceptionLogMessage
            {
                ActionName = "Save " + id,
                Operationer = "alice " + id,
                IP = "ip " + id,
                Header = "header " + id,
                Url = "/orders/" + id,
                exception = new InvalidOperationException("report failure " + id)
            };
            ExceptionLogHelper.Log(message);

            string log = ReadLog("exception.log");
            // Each search starts where the previous value was found, so the values must occur in
            // this order. If Url came before Header, the search for Url would begin past it and
            // return -1.
            int at = 0;
            foreach (string value in new[] { message.ActionName, message.Operationer, message.IP, message.Header, message.Url, message.exception.ToString() })
            {
                at = log.IndexOf(value, at, StringComparison.Ordinal);
                Assert.True(at >= 0, value + " is missing or out of the pattern's order");
            }

            // The exception passed beside the message is not %exceptionMessage: the appender writes
            // it after the line.
            message.Url = "/orders/passed/" + id;
            // With no exception on the message, %exceptionMessage renders empty, so the label is
            // followed directly by the newline and then the passed exception.
            message.exception = null;
            var passed = new ArgumentException("passed failure " + id);
            ExceptionLogHelper.Log(message, passed);

            log = ReadLog("exception.log");
            Assert.Contains(message.Url + " 错误信息：" + Environment.NewLine + passed + Environment.NewLine, log);
        }

        [Fact]
        public void ExceptionLayoutWritesNothingForAPlainStringMessage()
        {
            var layout = new ExceptionLayout { ConversionPattern = "[%ActionName|%Operationer|%IP|%Header|%Url|%exceptionMessage]" };
            layout.ActivateOptions();
            // The message object is a plain string, not an ExceptionLogMessage. The exception
            // rides on the event itself.
            var plain = new LoggingEvent(typeof(LogTests), null, "Exception", Level.Error, "plain text", new InvalidOperationException("not on the message"));

            // Every converter renders empty, leaving only the separators, and %exceptionMessage
            // does not pick up the event's exception.
            Assert.Equal("[|||||]", layout.Format(plain));
        }

        [Fact]
        public void LoggersAskedForAtOnceLoadTheConfigWithoutFaults()
        {
            // Eight request threads log for the first time at once, under one new name or under
            // eight; log4net reports any fault it meets while loading the config.
            var faults = new List<LogLog>();
            // The adapter collects log4net's internal messages only while it is undisposed.
            using (new LogLog.LogReceivedAdapter(faults))
            {
                for (int round = 0; round < 10; round++)
                {
                    string name = "Concurrent " + Guid.NewGuid();
                    // Even rounds have all eight threads share one name; odd rounds give each
                    // thread its own name.
                    bool sameName = round % 2 == 0;
                    // The barrier releases all eight threads together so their first calls
                    // overlap.
                    var start = new Barrier(8);
                    // LongRunning asks for dedicated threads, so all eight can reach the barrier
                    // at once without waiting for pool threads.
                    Task.WaitAll(Enumerable.Range(0, 8).Select(thread => Task.Factory.StartNew(() =>
                    {
                        start.SignalAndWait();
                        LoggerFactory.CreateInstance(sameName ? name : name + thread);
                    }, TaskCreationOptions.LongRunning)).ToArray());
                }
            }
            Assert.Empty(faults);
        }
    }
}
