/*
 * Sends ExceptionLogMessage objects to the logger named Exception at Error level, with or without
 * a separate exception. The message object itself is passed rather than a string, so the layout
 * converters can read its fields.
 */
using System;
using log4net;

namespace LogServer
{
    /// <summary>
    /// 异常记录LOG
    /// </summary>
    public class ExceptionLogHelper
    {
        /// <summary>
        /// 不带error
        /// </summary>
        /// <param name="logMessage"></param>
        public static void Log(ExceptionLogMessage logMessage)
        {
            ILog logger = LoggerFactory.CreateInstance(Log4NetType.Exception.ToString());
            if (logger.IsErrorEnabled)
            {
                logger.Error(logMessage);
            }
        }
        /// <summary>
        /// 带error
        /// </summary>
        /// <param name="logMessage"></param>
        /// <param name="exception"></param>
        public static void Log(ExceptionLogMessage logMessage, Exception exception)
        {
            ILog logger = LoggerFactory.CreateInstance(Log4NetType.Exception.ToString());
            if (logger.IsErrorEnabled)
            {
                // The exception argument becomes log4net's event exception, separate from the
                // message object's own exception property.
                logger.Error(logMessage, exception);
            }
        }
    }

}
