namespace Selvivik.Log
{
    /// <summary>
    /// Singleton class of <see cref="LogTool"/> with UserStateStorage for log.
    /// </summary>
    public sealed class LogUserStateStorageFactory : LogTool
    {
        /// <summary>Instance variable</summary>
        private static volatile LogTool _current = null;
        /// <summary>Object for lock the class for singleton</summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogUserStateStorageFactory" /> class.
        /// </summary>
        /// <param name="logType">Logger name</param>
        private LogUserStateStorageFactory(string logType)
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
                            // "LoggingUserStateStorage" maps to the "UserStateStorage" module in
                            // GetModule, and must match the log4net configuration.
                            _current = new LogUserStateStorageFactory("LoggingUserStateStorage");
                        }
                    }
                }

                return _current;
            }
        }
    }
}
