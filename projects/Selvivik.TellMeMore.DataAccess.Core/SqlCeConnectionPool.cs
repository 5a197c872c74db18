using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using System.Web;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// This Class is designed to take care about the Connection Pool for the Data Access when the
    /// database is Sql Ce. This class is specific to this type of database. This is required when
    /// using a Web Application while not confusing the Visit instances. Basically we change
    /// the way to handle the connection to allow multiple user to be connected to
    /// the web application at the same time.
    /// </summary>
    public static class SqlCeConnectionPool
    {
        /// <summary>
        /// Open a Sql Ce Database connection. Each user will have a distinct connection in the 
        /// HttpContext.Items[].
        /// Please note that when opening a connection it must always be closed to prevent 
        /// any concurrency issue or a random shutdown of the SqlCe Application under high load.
        /// </summary>
        /// <returns>The instance of the connection.</returns>
        public static DbConnection OpenConnection()
        {
            DbConnection cnx = null;

            try
            {
                // For any database other than SqlCE nothing is created, and the method returns
                // null.
                if (DaTool.DatabaseType == Selvivik.TellMeMore.DataAccess.Core.DataType.SelvivikDatabaseType.SqlCE)
                {
                    // In a web request there is one open connection per request, stored in
                    // HttpContext.Items["SqlCE"]. Every call in the same request gets that same
                    // instance back.
                    if (HttpContext.Current != null)
                    {
                        // HTTP CONTEXT CONNECTION POOL

                        // is there an HttpContext Available for the Connection pool?
                        if (HttpContext.Current.Items["SqlCE"] != null)
                        {
                            LogDAFactory.Current.Debug("Get the Connection Pool from the httpContext");

                            // a pool exist
                            cnx = (DbConnection)HttpContext.Current.Items["SqlCE"];
                        }
                        else
                        {
                            LogDAFactory.Current.Debug("Connection Pool is not yet in httpContext");

                            // the pool will be created in the HttpContext
                            cnx = new SqlCeConnection(DaTool.SetConnectionString());

                            LogDAFactory.Current.Debug("Opening the SqlCe Connection in the Connection Pool.");

                            // open the connection. Please make sure to close it afterward.
                            cnx.Open();

                            LogDAFactory.Current.Debug("the SqlCe Connection in the Connection Pool is opened.");

                            // and keep it in the pool.
                            HttpContext.Current.Items["SqlCE"] = cnx;

                            LogDAFactory.Current.Debug("Connection Pool is now in the httpContext");
                        }
                    }
                    else
                    {
                        // THERE IS NO HTTP CONTEXT

                        LogDAFactory.Current.Debug("There is not HttpContext for the Connection Pool.");

                        // Without a request, the ProductGeneration setting lets one singleton
                        // connection be shared across calls.
                        if (CanKeepConnection())
                        {
                            // product Generation mode
                            LogDAFactory.Current.Debug("Connection Pool can be kept !");

                            if (SqlCeDatabase.Instance.ConnectionOpened)
                            {
                                // Product Generation
                                LogDAFactory.Current.Debug("Connection is open");

                                cnx = SqlCeDatabase.Instance.Connection;
                            }
                            else
                            {
                                // Product Generation
                                LogDAFactory.Current.Debug("Connection is not open");

                                // This connection is stored but not opened here, so the caller
                                // must open it. Later calls reuse it once it is open.
                                SqlCeDatabase.Instance.Connection = new SqlCeConnection(DaTool.SetConnectionString());

                                // just return the connection in the singleton for the next method to open it.
                                cnx = SqlCeDatabase.Instance.Connection;
                            }
                        }
                        else
                        {
                            // Design Time, we just return a connection
                            LogDAFactory.Current.Debug("Connection cannot be kept. Opening connection");

                            // Outside generation mode each call gets a new, unopened connection,
                            // and the caller owns it.
                            cnx = new SqlCeConnection(DaTool.SetConnectionString());
                        }
                    }
                }
            }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                // Unexpected errors are wrapped in DataAccessException, and the inner message is
                // added to the text.
                throw new DataAccessException("Error in the SqlCeConnectionPool while opening the connection. " + ex.Message, ex);
            }

            return cnx;
        }

        /// <summary>
        /// This method is designed to Close the database connection when using a Sql Ce Database.
        /// This method has to be apply to all DataAccess classes that feed the user interface by using
        /// DataSets or DataReader.
        /// </summary>
        /// <param name="forcingDisconnection">Flag to indicate that we need to close now a connection that was keeped
        /// for a previous use.</param>
        public static void CloseConnection(bool forcingDisconnection)
        {
            // overloaded version to be ensured that we are forcing the connection to be closed
            // this case happen when we need to end the generation.
            if (forcingDisconnection)
            {
                // A forced close only affects the generation singleton. The per-request connection
                // is left untouched.
                SqlCeDatabase.Instance.CloseConnection();
            }
            else
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// This method is designed to Close the database connection when using a Sql Ce Database.
        /// This method has to be apply to all DataAccess classes that feed the user interface by using
        /// DataSets or DataReader.
        /// </summary>
        public static void CloseConnection()
        {
            // close the connection if it exists in the HttpContext.Items[]

            try
            {
                // check if we use an http application by checking if the connection is
                // in the pool. If it's not then we have created a connection for nothing.
                if (SqlCeConnectionPool.ConnectionStoredInContext())
                {
                    // The connection is closed but stays in Items. A later OpenConnection in the
                    // same request gets it back closed.
                    DbConnection cnx = (DbConnection)HttpContext.Current.Items["SqlCE"];

                    if (cnx != null)
                    {
                        LogDAFactory.Current.Debug("Closing the SqlCe Connection in the Connection Pool.");

                        // Closing anything other than an open connection only logs a warning and
                        // does not throw.
                        if (cnx.State == System.Data.ConnectionState.Open)
                        {
                            // close the connection if possible
                            cnx.Close();

                            LogDAFactory.Current.Debug("the SqlCe Connection in the Connection Pool is closed.");
                        }
                        else
                        {
                            LogDAFactory.Current.Warning("the SqlCe Connection in the Connection Pool could not be closed because the object is not open ["
                                + cnx.State + "].");
                        }
                    }
                    else
                    {
                        LogDAFactory.Current.Warning("the SqlCe Connection in the Connection Pool could not be closed because the object is empty.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while closing, including a logging failure, is wrapped in
                // DataAccessException.
                throw new DataAccessException("Could not close Sql Ce connection in the Connection Pool. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Is the Connection Pool object for SqlCE stored in the HttpContext ?
        /// </summary>
        /// <returns></returns>
        public static bool ConnectionStoredInContext()
        {
            bool retour = false;

            // True only for SqlCE, inside a request, when a connection has already been stored by
            // OpenConnection.
            if ((DaTool.DatabaseType == Selvivik.TellMeMore.DataAccess.Core.DataType.SelvivikDatabaseType.SqlCE)
                && (HttpContext.Current != null) && (HttpContext.Current.Items["SqlCE"] != null))
            {
                retour = true;
            }

            return retour;
        }

        /// <summary>
        /// Tells you if the Connection Pool can be keeped. This method returns false if the process is not  Sql Ce
        /// and not Product Generation.
        /// </summary>
        /// <returns></returns>
        public static bool CanKeepConnection()
        {
            bool retour = false;

            // Requires SqlCE and the appSetting "ApplicationExecution" to equal
            // "ProductGeneration" exactly, with case and spaces counting.
            if ((DaTool.DatabaseType == Selvivik.TellMeMore.DataAccess.Core.DataType.SelvivikDatabaseType.SqlCE)
                && (ConfigurationManager.AppSettings["ApplicationExecution"] != null)
                && (ConfigurationManager.AppSettings["ApplicationExecution"].ToString() == "ProductGeneration"))
            {
                retour = true;
            }

            return retour;
        }
    }

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="Used as a Singleton, needed by design")]
    class SqlCeDatabase
    {
        // this is the Singleton object as we have only one database connection use at the same time.
        // We don't need to open multiple connections for Design Time and Product Generation
        // As this time there is no generation done in External Tools. This singleton object will never
        // be instantied when using External Tools.
        SqlCeConnection _cnx;

        private SqlCeDatabase() { }

        /// <summary>
        /// One shared instance per process, obtained through Singleton&lt;SqlCeDatabase&gt;.
        /// </summary>
        public static SqlCeDatabase Instance
        {
            get { return Singleton<SqlCeDatabase>.Instance; }
        }

        public SqlCeConnection Connection
        {
            get { return _cnx; }
            set { _cnx = value; }
        }
       
        /// <summary>
        /// False when no connection has been assigned or it is in any state other than Open.
        /// </summary>
        public bool ConnectionOpened
        {
            get
            {
                bool retour = false;

                if ((_cnx != null) && (_cnx.State == ConnectionState.Open))
                {
                    retour = true;
                }

                return retour;
            }
        }

        /// <summary>
        /// The reference is dropped even when the connection was not open, so the next
        /// OpenConnection builds a new connection.
        /// </summary>
        public void CloseConnection()
        {
            // close the connection
            if (ConnectionOpened)
            {
                try
                {
                    // method to close the connection as soon as possible.
                    // for SqlCe and ProductGeneration mode.
                    LogDAFactory.Current.Debug("Closing the SqlCe Connection in the Connection Pool in ProductGeneration Mode.");
                    _cnx.Close();
                    LogDAFactory.Current.Debug("Closed the SqlCe Connection in the Connection Pool in ProductGeneration Mode.");
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Could not close Sql Ce connection in ProductGeneration Mode. " + ex.Message, ex);
                }
            }

            // resetting is important when restarting the generation or working on the Design Time.
            _cnx = null;
        }
    }
}
