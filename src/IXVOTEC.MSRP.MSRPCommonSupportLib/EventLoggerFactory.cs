/*
 * Gives the process one shared EventLogger, created lazily under a lock, that writes to
 * MSRPEvent.log in the application's base directory. Callers reach it through
 * GetLoggerFactory().FirstEventLogger.LogEvent. Each entry is sent to Trace first and then
 * appended to the file, and a failed file write is swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace IXVOTEC.MSRP.MSRPCommonSupportLib
{
    /// <summary>
    /// 事件日志工厂:提供系统的(第一个)事件记录器
    /// </summary>
    public class EventLoggerFactory
    {
        #region 成员变量
        private static readonly object m_SyncRoot = new object();
        private static EventLoggerFactory m_LoggerFactory = null;
        private readonly EventLogger m_FirstEventLogger;
        #endregion

        private EventLoggerFactory()
        {
            // The path is fixed when the factory is constructed: the base directory plus
            // CLogFileName.
            m_FirstEventLogger = new EventLogger(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EventLogger.CLogFileName));
        }

        public static EventLoggerFactory GetLoggerFactory()
        {
            // The lock ensures that concurrent first calls still create only one factory.
            lock (m_SyncRoot)
            {
                if (m_LoggerFactory == null)
                    m_LoggerFactory = new EventLoggerFactory();
                return m_LoggerFactory;
            }
        }

        /// <summary>
        /// 第一个(默认的)事件记录器
        /// </summary>
        public EventLogger FirstEventLogger
        {
            get { return m_FirstEventLogger; }
        }
    }

    /// <summary>
    /// 事件记录器:把异常(含内部异常)写入程序目录下的日志文件,并输出到Trace
    /// </summary>
    public class EventLogger
    {
        public const string CLogFileName = "MSRPEvent.log";
        private readonly string m_LogFileName;

        public EventLogger(string LogFileName)
        {
            m_LogFileName = LogFileName;
        }

        public void LogEvent(Exception ex)
        {
            // A null exception writes nothing.
            if (ex == null) return;
            StringBuilder sb = new StringBuilder();
            // An entry looks like "[yyyy-MM-dd HH:mm:ss] System.IO.IOException: message", followed
            // by one indented line for each inner exception, outermost first, and then only the
            // outer exception's stack trace.
            sb.AppendLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " + ex.GetType().FullName + ": " + ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                sb.AppendLine("  内部异常 " + inner.GetType().FullName + ": " + inner.Message);
            if (ex.StackTrace != null)
                sb.AppendLine(ex.StackTrace);
            string text = sb.ToString();

            // The entry is written to Trace outside the lock, so it is emitted even if the file
            // append below fails.
            Trace.Write(text);
            // The lock serializes appends only through this instance; the factory hands out a
            // single instance.
            lock (this)
            {
                try
                {
                    File.AppendAllText(m_LogFileName, text, Encoding.UTF8);
                }
                catch (Exception)
                {
                    //日志写不进去时不能再抛出异常
                }
            }
        }
    }
}
