using Selvivik.Types;

namespace Selvivik.Log
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Define functions to record logs depending of the application/layer needs.
    /// We use <see href="http://logging.apache.org/log4net/">log4net</see> for logging each layer.
    /// </summary>
    public class LogTool
    {
        /// <summary>
        /// Log4net instance
        /// </summary>
        private log4net.ILog log;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogTool" /> class, 
        /// based on the type of log you require.
        /// </summary>
        /// <param name="logType"><see cref="string"/> type of the Logger</param>
        internal LogTool(string logType)
        {
            // The logger name chosen here is what GetModule later matches, so it must be one of
            // the names listed there or the module column stays empty.
            this.log = log4net.LogManager.GetLogger(logType);
        }

        /// <summary>
        /// Log information <see cref="string"/> message.
        /// </summary>
        /// <param name="message">The <see cref="string"/> of the message to show in the log.</param>
        public void Info(string message)
        {
            // The level check comes first so the message is only formatted when log4net will
            // actually write it.
            if (this.log.IsInfoEnabled)
            {
                // Five bracketed columns keep the same shape as error entries: id, module, method,
                // type and message; plain messages fill only module and message.
                string text = string.Format(CultureInfo.InvariantCulture, "[{0}] [{1}] [{2}] [{3}] [{4}]", 
                    string.Empty, 
                    this.GetModule(), 
                    string.Empty, 
                    string.Empty, 
                    message);

                this.log.Info(text);
            }
        }

        /// <summary>
        /// Log debugging <see cref="string"/> message.
        /// </summary>
        /// <param name="message">The <see cref="string"/> of the message to show in the log.</param>
        public void Debug(string message)
        {
            if (this.log.IsDebugEnabled)
            {
                string text = string.Format(CultureInfo.InvariantCulture, "[{0}] [{1}] [{2}] [{3}] [{4}]", 
                    string.Empty, 
                    this.GetModule(), 
                    string.Empty,
                    string.Empty,
                    message);

                this.log.Debug(text);
            }
        }

        /// <summary>
        /// Log warning <see cref="string"/> message.
        /// </summary>
        /// <param name="message">The <see cref="string"/> of the message to show in the log.</param>
        public void Warning(string message)
        {
            if (this.log.IsWarnEnabled)
            {
                string text = string.Format(CultureInfo.InvariantCulture, "[{0}] [{1}] [{2}] [{3}] [{4}]", 
                    string.Empty,
                    this.GetModule(), 
                    string.Empty,
                    string.Empty,
                    message);

                this.log.Warn(text);
            }
        }

        /// <summary>
        /// Log error <see cref="Exception"/>.
        /// </summary>
        /// <param name="exception">The <see cref="Exception"/> which thrown a error.</param>
        /// <param name="logInner">Log inner exceptions <see cref="bool"/>.</param>
        public void Error(Exception exception, bool logInner)
        {
            if (this.log.IsErrorEnabled)
            {
                // One id is shared by the outer error and every inner error, so all entries of one
                // chain can be matched in the log.
                Guid Id;
                string module = this.GetModule();

                // A SelvivikException keeps its own id, so an id already carried by the exception
                // reappears in the log; any other exception gets a fresh id per call.
                SelvivikException auraEx = exception as SelvivikException;
                if (auraEx != null)
                {
                    Id = auraEx.Id;
                }
                else
                {
                    Id = Guid.NewGuid();
                }

                // With inner logging, the innermost error is written first and the outer one last,
                // because InnerError recurses before writing.
                if (logInner == true)
                {
                    if (exception.InnerException != null)
                    {
                        this.InnerError(exception.InnerException, module, Id);
                    }

                    this.log.Error(FormatMessage(exception, module, Id));
                }
                else
                {
                    this.log.Error(FormatMessage(exception, module, Id));          
                }
            }
        }

        /// <summary>
        /// Create and logs an SelvivikException.
        /// </summary>
        /// <param name="msg"><see cref="string"/> with a descriptive message about the exception.</param>
        /// <param name="exception">The inner <see cref="Exception"/> and generator of the event.</param>
        public void Error(string msg, Exception exception)
        {
            // The message is wrapped in a new SelvivikException whose inner exception is the given
            // one, and inner errors are always logged for it.
            SelvivikException auraEx = new SelvivikException(msg, exception);
            this.Error(auraEx, true);
        }

        /// <summary>
        /// Log a standard exception error.
        /// </summary>
        /// <param name="exception">An instance of an <see cref="Exception"/></param>
        public void Error(Exception exception)
        {
            Error(exception, true);
        }

        /// <summary>
        /// Log inner exceptions
        /// </summary>
        /// <param name="exception">Inner <see cref="Exception"/></param>
        /// <param name="module">Module where the error was triggered</param>
        /// <param name="id">Unique identifier of the event <see cref="Guid"/></param>
        private void InnerError(Exception exception, string module, Guid id)
        {
            // Recursing before writing reverses the chain: for A wrapping B wrapping C, the lines
            // come out C, B, then A.
            if (exception.InnerException != null)
            {
                this.InnerError(exception.InnerException, module, id);
            }

            this.log.Error(FormatMessage(exception, module, id));
        }

        /// <summary>
        /// Log fatal <see cref="Exception"/>.
        /// </summary>
        /// <param name="exception">The <see cref="Exception"/> which thrown a fatal error.</param>
        /// <param name="logInner">Log inner exceptions <see cref="bool"/>.</param>
        public void Fatal(Exception exception, bool logInner)
        {
            // Mirrors Error, but at the fatal level and with the fatal level check.
            if (this.log.IsFatalEnabled)
            {
                Guid Id;
                string module = this.GetModule();

                SelvivikException auraEx = exception as SelvivikException;
                if (auraEx != null)
                {
                    Id = auraEx.Id;
                }
                else
                {
                    Id = Guid.NewGuid();
                }

                // Inner exceptions are written innermost first, followed by the outer one, all
                // under the same id.
                if (logInner == true)
                {
                    if (exception.InnerException != null)
                    {
                        this.InnerFatal(exception.InnerException, module, Id);
                    }

                    this.log.Fatal(FormatMessage(exception, module, Id));
                }
                else
                {
                    this.log.Fatal(FormatMessage(exception, module, Id));
                }
            }
        }

        /// <summary>
        /// Create and logs an SelvivikException fatal error.
        /// </summary>
        /// <param name="msg"><see cref="string"/> with a descriptive message about the exception.</param>
        /// <param name="exception">The inner <see cref="Exception"/> and generator of the event.</param>
        public void Fatal(string msg, Exception exception)
        {
            SelvivikException auraEx = new SelvivikException(msg, exception);
            this.Fatal(auraEx, true);
        }

        /// <summary>
        /// Log fatal inner <see cref="Exception"/>.
        /// </summary>
        /// <param name="exception">The inner <see cref="Exception"/> which thrown a fatal error.</param>
        /// <param name="module">Descriptive <see cref="string"/> explaining the module where the error was triggered.</param>
        /// <param name="id">Unique identifier of the event <see cref="Guid"/></param>
        private void InnerFatal(Exception exception, string module, Guid id)
        {
            // Same ordering as InnerError: the deepest exception is written first.
            if (exception.InnerException != null)
            {
                this.InnerFatal(exception.InnerException, module, id);
            }

            this.log.Fatal(FormatMessage(exception, module, id));
        }

        /// <summary>
        /// Format the exception into a <see cref="string"/>.
        /// </summary>
        /// <param name="ex">The <see cref="Exception"/> that is going to be log.</param>
        /// <param name="module">Descriptive <see cref="string"/> explaining the module.</param>
        /// <param name="id">Generator unique identifier <see cref="Guid"/></param>
        /// <returns>
        /// <see cref="string"/> with a well formated message.
        /// </returns>
        private static string FormatMessage(Exception ex, string module, Guid id)
        {
            string method = String.Empty;

            // we get which method was the source of the error
            if (ex.TargetSite != null)
            {
                // TargetSite is set only for an exception that has been thrown, so a newly built
                // exception such as the wrapper in Error(string, Exception) falls through to the
                // stack walk.
                method = ex.TargetSite.DeclaringType.FullName + " " + ex.TargetSite.Name;
            }
            else
            {
                // Frame 0 is this method and frame 1 is its caller, so the search starts at frame
                // 2 and skips further frames whose declaring type name contains "LogTool" or
                // "Exception", to reach the code that asked for the log.
                int i = 2;
                StackTrace st = new StackTrace();

                while (st.FrameCount > i &&
                    (st.GetFrame(i).GetMethod().DeclaringType.FullName.Contains("LogTool") ||
                     st.GetFrame(i).GetMethod().DeclaringType.FullName.Contains("Exception")))
                {
                    i++;
                }

                // If every frame was skipped, the method column stays empty.
                if (st.FrameCount > i)
                {
                    method = st.GetFrame(i).GetMethod().DeclaringType.FullName + " " + st.GetFrame(i).GetMethod().Name;
                }
            }
                        
            string text = string.Format(
                CultureInfo.InvariantCulture, 
                "[{0}] [{1}] [{2}] [{3}] [{4}]", 
                id.ToString(), 
                module, 
                method, 
                ex.GetType().ToString(), 
                ex.Message);
            return text;
        }

        /// <summary>
        /// Gets the module which is throwing the exception or log a message, based on the logger name.
        /// </summary>
        /// <returns><see cref="string"/> with the name.</returns>
        private string GetModule()
        {
            // The logger name given to the constructor decides the module column; an unknown name
            // gives an empty module.
            switch (this.log.Logger.Name)
            {
                case "LoggingDataAccess":
                    return "DataAccessLayer";
                case "LoggingUserInterface":
                    return "PresentationLayer";
                case "LoggingBusinessProcesses":
                    return "BusinessLayer";
                case "LoggingImportTool":
                    return "ImportTool";
                case "LoggingSecurityLayer":
                    return "SecurityLayer";
                case "LoggingServices":
                    return "ServicesLayer";
                case "LoggingUserStateStorage":
                    return "UserStateStorage";
                case "LoggingCache":
                    return "Cache";
                case "LoggingTrace":
                    return "Trace";
                default:
                    return string.Empty;
            }
        }
    }
}
