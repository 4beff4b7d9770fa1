/*
 * Extends log4net's pattern layout with named tokens that each print one field of an
 * ExceptionLogMessage. The layout constructor registers six converters under pattern names. When
 * an event is formatted, each converter casts the event's message object and writes one property.
 * Events whose message is anything else, such as the plain strings from Log4NetHelper, produce
 * empty text for these tokens.
 */
using System;

namespace LogServer
{
    //用于你的配置文件中的日志布局
    public class ExceptionLayout : log4net.Layout.PatternLayout
    {
        public ExceptionLayout()
        {
            // These registrations are made in the constructor, before configuration sets and
            // activates the pattern, so a pattern such as %ActionName or %exceptionMessage
            // resolves to the converters below.
            this.AddConverter("exceptionMessage", typeof(ExceptionPatternConverter));
            this.AddConverter("ActionName", typeof(ActionNameExceptionPatternConverter));
            this.AddConverter("Operationer", typeof(OperationerExceptionPatternConverter));
            this.AddConverter("IP", typeof(IPExceptionPatternConverter));
            this.AddConverter("Header", typeof(HeaderExceptionPatternConverter));
            this.AddConverter("Url", typeof(UrlExceptionPatternConverter));
        }
    }

    /// <summary>
    /// Prints the ActionName field; the sibling converters below follow the same cast-and-write
    /// steps for one property each.
    /// </summary>
    internal sealed class ActionNameExceptionPatternConverter : log4net.Layout.Pattern.PatternLayoutConverter
    {
        protected override void Convert(System.IO.TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            // The as-cast yields null for any message that is not an ExceptionLogMessage, so the
            // write is skipped instead of throwing; a null property writes nothing.
            ExceptionLogMessage logMessage = loggingEvent.MessageObject as ExceptionLogMessage;
            if (logMessage != null)
                writer.Write(logMessage.ActionName);
        }
    }
    internal sealed class OperationerExceptionPatternConverter : log4net.Layout.Pattern.PatternLayoutConverter
    {
        protected override void Convert(System.IO.TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            ExceptionLogMessage logMessage = loggingEvent.MessageObject as ExceptionLogMessage;
            if (logMessage != null)
                writer.Write(logMessage.Operationer);
        }
    }
    internal sealed class IPExceptionPatternConverter : log4net.Layout.Pattern.PatternLayoutConverter
    {
        protected override void Convert(System.IO.TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            ExceptionLogMessage logMessage = loggingEvent.MessageObject as ExceptionLogMessage;
            if (logMessage != null)
                writer.Write(logMessage.IP);
        }
    }
    internal sealed class HeaderExceptionPatternConverter : log4net.Layout.Pattern.PatternLayoutConverter
    {
        protected override void Convert(System.IO.TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            ExceptionLogMessage logMessage = loggingEvent.MessageObject as ExceptionLogMessage;
            if (logMessage != null)
                writer.Write(logMessage.Header);
        }
    }
    internal sealed class UrlExceptionPatternConverter : log4net.Layout.Pattern.PatternLayoutConverter
    {
        protected override void Convert(System.IO.TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            ExceptionLogMessage logMessage = loggingEvent.MessageObject as ExceptionLogMessage;
            if (logMessage != null)
                writer.Write(logMessage.Url);
        }
    }
    internal sealed class ExceptionPatternConverter : log4net.Layout.Pattern.PatternLayoutConverter
    {
        protected override void Convert(System.IO.TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            // With no exception set, the null-conditional gives null and the token renders empty;
            // this reads the message's own property, not the exception passed to log4net.
            ExceptionLogMessage logMessage = loggingEvent.MessageObject as ExceptionLogMessage;
            if (logMessage != null)
                writer.Write(logMessage.exception?.ToString());
        }
    }
}
