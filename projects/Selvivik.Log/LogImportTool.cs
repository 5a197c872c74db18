namespace Selvivik.Log
{
    /// <summary>
    /// Singleton class of <see cref="LogTool"/> with ImportTool for log.
    /// </summary>
    public sealed class LogImportTool : LogTool
    {
        /// <summary>Instance variable</summary>
        private static volatile LogTool _current = null;
        /// <summary>Object for lock the class for singleton</summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogImportTool" /> class.
        /// </summary>
        /// <param name="logType">Logger name</param>
        private LogImportTool(string logType)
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
                // The volatile field and the second check inside the lock make sure only one
                // instance is ever created across threads.
                if (_current == null)
                {
                    lock (syncRoot)
                    {
                        if (_current == null)
                        {
                            // "LoggingImportTool" maps to the "ImportTool" module in GetModule,
                            // and must match the log4net configuration.
                            _current = new LogImportTool("LoggingImportTool");
                        }
                    }
                }

                return _current;
            }
        }
    }
}
