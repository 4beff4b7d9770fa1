/*
 * Writes plain string messages through the logger named Info. Each method fetches the cached
 * logger from LoggerFactory and checks that Info is enabled before writing. The overloads without
 * an exception write at Info level, and those with one write at Error level with the exception
 * attached.
 */
using System;
using log4net;


namespace LogServer
{
    public class Log4NetHelper
    {
        public static void Log(string logMessage)
        {
            ILog logger = LoggerFactory.CreateInstance(Log4NetType.Info.ToString());
            if (logger.IsInfoEnabled)
            {
                // Log and Debug(string) take the same path, so their output cannot be told apart
                // by logger name or level.
                logger.Info(logMessage);
            }
        }
        /// <summary>
        /// 调试LOG
        /// </summary>
        /// <param name="logMessage"></param>
        public static void Debug(string logMessage)
        {
            ILog logger = LoggerFactory.CreateInstance(Log4NetType.Info.ToString());
            if (logger.IsInfoEnabled)
            {
                logger.Info(logMessage);
            }
        }


        /// <summary>
        ///  调试LOG
        /// </summary>
        /// <param name="logMessage"></param>
        /// <param name="ex"></param>
        public static void Debug(string logMessage, Exception ex)
        {
            ILog logger = LoggerFactory.CreateInstance(Log4NetType.Info.ToString());
            if (logger.IsInfoEnabled)
            {
                logger.Error(logMessage, ex);
            }
        }

        public static void Log(string logMessage, Exception ex)
        {
            ILog logger = LoggerFactory.CreateInstance(Log4NetType.Info.ToString());
            if (logger.IsInfoEnabled)
            {
                logger.Error(logMessage, ex);
            }
        }
    }

}
