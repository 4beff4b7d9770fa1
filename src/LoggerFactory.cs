/*
 * Hands out one shared ILog per logger name, created on first request and cached in a static
 * dictionary under a lock. Creating a new name first loads the log4net XML configuration from the
 * given file or from a default App_Data path.
 */
using log4net;
using System;
using System.Collections.Generic;

namespace LogServer
{
    class LoggerFactory
    {
        /// <summary>
        /// 唯一对象ILog对象的容器
        /// </summary>
        static Dictionary<string, ILog> dicLog = new Dictionary<string, ILog>();

        public static ILog CreateInstance(string loggerName)
        {
            return CreateInstance(loggerName, null);
        }
        public static ILog CreateInstance(string loggerName, string configFilename)
        {
            // Locking the dictionary keeps two threads from both missing the key and calling Add
            // for the same name, which would throw.
            lock (dicLog)
            {
                if (!dicLog.ContainsKey(loggerName))
                {
                    if (string.IsNullOrWhiteSpace(configFilename))
                    {
                        // Default path is App_Data\configs\log4net.config under the base directory.
                        // For example, a base of C:\site\ gives
                        // C:\site\App_Data\configs\log4net.config.
                        // On Linux, a base of /site/ gives /site/App_Data/configs/log4net.config.
                        configFilename = System.IO.Path.Combine(System.IO.Directory.GetParent(System.AppDomain.CurrentDomain.BaseDirectory).FullName, "App_Data", "configs", "log4net.config");
                    }
                    // Configuration is loaded again for every new name, and a configFilename given
                    // for a name that is already cached is ignored.
                    log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(configFilename));
                    ILog log = LogManager.GetLogger(loggerName);
                    dicLog.Add(loggerName, log);
                    return log;
                }
                else {
                    return dicLog[loggerName];
                }
            }
         
        }
    }
    public enum Log4NetType
    {
        GeneralOperation,
        Exception,
        ImportantOperating,
        Info
    }
}
