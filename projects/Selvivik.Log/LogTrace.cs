namespace Selvivik.Log
{
    /// <summary>
    /// Singleton class of <see cref="LogTool"/> with Trace for log.
    /// </summary>
    public sealed class LogTrace : LogTool
    {
        /// <summary>Instance variable</summary>
        private static volatile LogTool _current = null;
        /// <summary>Object for lock the class for singleton</summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogTrace" /> class.
        /// </summary>
        /// <param name="logType">Logger name</param>
        private LogTrace(string logType)
            : base(logType)
        { }

        /// <summary>
        /// Gets the instance of the <see cref="LogTool"/> singleton class.
        /// </summary>
        /// <value>
        /// The Instance of the class.
        /// </value>
        public static LogTool Current
        {
            get
            {
                // Double-checked locking: the volatile field lets the unlocked read see a fully
                // built instance, and the second check inside the lock stops two threads from each
                // creating one.
                if (_current == null)
                {
                    lock (syncRoot)
                    {
                        if (_current == null)
                        {
                            // "LoggingTrace" maps to the "Trace" module in GetModule, and must
                            // match a logger configured for log4net.
                            _current = new LogTrace("LoggingTrace");
                        }
                    }
                }

                return _current;
            }
        }
    }
}
