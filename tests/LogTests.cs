using System;
using System.IO;
using LogServer;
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
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        static string LineWith(string log, string text)
        {
            foreach (string line in log.Split('\n'))
            {
                if (line.Contains(text))
                    return line;
            }
            return null;
        }

        [Fact]
        public void PlainTextIsWrittenToInfoLogAtInfo()
        {
            string logText = "log " + Guid.NewGuid();
            string debugText = "debug " + Guid.NewGuid();

            Log4NetHelper.Log(logText);
            Log4NetHelper.Debug(debugText);

            string log = ReadLog("info.log");
            Assert.Contains(" INFO  " + logText, LineWith(log, logText));
            Assert.Contains(" INFO  " + debugText, LineWith(log, debugText));
        }

        [Fact]
        public void ErrorIsWrittenToInfoLogAtErrorWithItsException()
        {
            string logText = "log " + Guid.NewGuid();
            string debugText = "debug " + Guid.NewGuid();

            Log4NetHelper.Log(logText, new InvalidOperationException("log failure"));
            Log4NetHelper.Debug(debugText, new ArgumentException("debug failure"));

            string log = ReadLog("info.log");
            Assert.Contains(" ERROR " + logText + Environment.NewLine + "System.InvalidOperationException: log failure", log);
            Assert.Contains(" ERROR " + debugText + Environment.NewLine + "System.ArgumentException: debug failure", log);
        }
    }
}
