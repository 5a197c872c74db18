namespace Selvivik.Log
{
    /// <summary>
    /// Singleton class of <see cref="LogTool"/> with DataAccesLayer for log.
    /// </summary>
    public sealed class LogDAFactory : LogTool
    {
        /// <summary>Instance variable</summary>
        private static volatile LogTool _current = null;
        /// <summary>Object for lock the class for singleton</summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogDAFactory" /> class.
        /// </summary>
        /// <param name="logType">Logger name</param>
        private LogDAFactory(string logType)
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
                            // "LoggingDataAccess" maps to the "DataAccessLayer" module in
                            // GetModule, and must match the log4net configuration.
                            _current = new LogDAFactory("LoggingDataAccess");
                        }
                    }
                }

                return _current;
            }
        }
    }
}
