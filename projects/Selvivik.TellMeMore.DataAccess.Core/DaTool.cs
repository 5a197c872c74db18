namespace Selvivik.TellMeMore.DataAccess.Core
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Security;
    using System.Security.Permissions;
    using System.Configuration;
    using Selvivik.TellMeMore.DataAccess.Core.DataType;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.Log;
    using MySql.Data.MySqlClient;
    using PublicDomain;
    using System.Runtime.ConstrainedExecution;
    using System.Text;

    /// <summary>
    /// Represents an instance of the DAL tool.
    /// </summary>
    public class DaTool: IDaTransaction
    {
        #region CONSTANTS
        /// <summary>
        /// Contains the base of connection to a database in sql ce.
        /// </summary>
        private const string _sqlCe = "Data Source ={SqlCeDb} ;Persist Security Info=False; Password =SQLCE_PASSWORD_PLACEHOLDER; Max Database Size=4000; default lock timeout =10000; default lock escalation=12000; flush interval=500";
        
        #endregion CONSTANTS

        #region FIELDS

        private DbTransaction _transaction;
        private bool _requiredTransaction;

        #endregion FIELDS

        #region PROPERTIES
        
        /// <summary>
        /// Contains the static type of database used in the application
        /// </summary>
        public SelvivikDatabaseType TypeOfDatabase
        {
            get { return DaTool.DatabaseType; }
        }
        
        /// <summary>
        /// Reads the type from the shared DaConnection instance. If that instance throws an
        /// argument exception, NotSet is returned, so callers never see that failure.
        /// </summary>
        public static SelvivikDatabaseType DatabaseType
        {
            get
            {
                try
                {
                    return DaConnection.Instance.DbType;
                }
                catch(ArgumentNullException)
                {
                    return SelvivikDatabaseType.NotSet;
                }
                catch (ArgumentException)
                {
                    return SelvivikDatabaseType.NotSet;
                }
            }
        }

        /// <summary>
        /// Gets or sets the current transaction used throughout all operations in this DAL tool.
        /// </summary>
        public DbTransaction CurrentTransaction 
        { 
            get 
            { 
                return _transaction; 
            }

            set 
            {
                _transaction = value; 
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a transaction is required.
        /// </summary>
        public bool RequiresTransaction 
        { 
            get 
            { 
                return _requiredTransaction; 
            }

            set 
            { 
                _requiredTransaction = value; 
            }
        }

        #endregion PROPERTIES

        #region PRIVATES

        /// <summary>
        /// Commits a <see cref="DbTransaction" /> only if the database type is SQL CE.
        /// </summary>
        /// <param name="transaction">The <see cref="DbTransaction" /> to commit.</param>
        protected void CommitDeferredTransaction(DbTransaction transaction)
        {
            // Only SQL CE supports a deferred commit; for any other database type, or a null
            // transaction, this does nothing and the transaction stays open.
            if (transaction == null || DatabaseType != SelvivikDatabaseType.SqlCE)
            {
                return;
            }

            // The cast holds because DatabaseType is SqlCE, so the transaction came from a
            // SqlCeConnection.
            SqlCeTransaction sqlCeTransaction = (SqlCeTransaction)transaction;

            sqlCeTransaction.Commit(CommitMode.Deferred);
        }

        /// <summary>
        /// Establish Connection to the selected DataBase engine.
        /// </summary>
        /// <exception cref="DataAccessConnectionException">Exception thrown when an error happens while Opening a Connection to a database.</exception>
        /// <returns>the open db connection</returns>
        protected DbConnection SelectAndOpenConnection()
        {
            LogDAFactory.Current.Debug("Select the DB connection : " + DatabaseType);

            try
            {
                DbConnection dataBaseConnection = null;

                // Only SQL CE connections come from a pool. MySQL and SQL Server get a new
                // connection object on each call, built from the cached connection string.
                switch (DatabaseType)
                {
                    case SelvivikDatabaseType.SqlCE:
                        dataBaseConnection = SqlCeConnectionPool.OpenConnection();
                        break;

                    case SelvivikDatabaseType.MySql:
                        dataBaseConnection = new MySqlConnection(DaTool.SetConnectionString());
                        break;

                    case SelvivikDatabaseType.SqlServer:
                        dataBaseConnection = new SqlConnection(DaTool.SetConnectionString());
                        break;

                    default:
                        throw new DataAccessConnectionException(
                                                        string.Format(CultureInfo.InvariantCulture, "Impossible to create an instance of {0}", DatabaseType.ToString()));
                }

                try
                {
                    LogDAFactory.Current.Debug("OpenDBConnection");

                    // If there is a connection to be used for the command
                    if (dataBaseConnection != null)
                    {
                        LogDAFactory.Current.Debug("DB is not null");
                        // A pooled SQL CE connection may already be open, so the transaction logic
                        // is repeated for both the closed and the open case.
                        if (dataBaseConnection.State != ConnectionState.Open) // Open if it is not
                        {
                            LogDAFactory.Current.Debug("Db is not open");

                            if (RequiresTransaction)
                            {
                                LogDAFactory.Current.Debug("Transaction is required");
                                // The first call that needs a transaction opens the connection and
                                // starts one; later calls reuse CurrentTransaction until
                                // CommitTransaction or RollbackTransaction clears it.
                                if (CurrentTransaction == null)
                                {
                                    LogDAFactory.Current.Debug("Transaction is null");
                                    dataBaseConnection.Open();
                                    LogDAFactory.Current.Debug("Connection opened");
                                    CurrentTransaction = dataBaseConnection.BeginTransaction();
                                    LogDAFactory.Current.Debug("Transaction started");
                                }
                                else
                                {
                                    LogDAFactory.Current.Debug("Get the previous transaction for the current connection");
                                    // An open transaction already owns its connection, so the
                                    // freshly created connection is dropped and every command in
                                    // the transaction runs on the transaction's connection. The
                                    // new connection is never opened here.
                                    dataBaseConnection = CurrentTransaction.Connection;
                                }
                            }
                            else
                            {
                                dataBaseConnection.Open();
                                LogDAFactory.Current.Debug("Connection is opened without transaction");
                            }
                        }
                        else
                        {
                            if (RequiresTransaction)
                            {
                                if (CurrentTransaction == null)
                                {
                                    //// return the transaction attached with this connection
                                    //// if the nullcheck is not set to null, then it attaches
                                    //// the same transaction with all the connections irrespective of
                                    //// wether or not it is objecta specific transacton
                                    CurrentTransaction = dataBaseConnection.BeginTransaction();
                                }
                                else
                                {
                                    dataBaseConnection = CurrentTransaction.Connection;
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new DataAccessException("DbConnection is null while trying to apply a DbCommand");
                    }
                }
                catch (DataAccessException)
                {
                    throw;
                }
                catch (DbException ex)
                {
                    throw new DataAccessException("Error while connecting to the Database", ex);
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error while connecting to the Database", ex);
                }

                return dataBaseConnection;
    
            }
            catch (DbException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessConnectionException("Unable to connect to " + DatabaseType.ToString(), ex);
            }
        }
        
        /// <summary>
        /// Release the opened connection.
        /// </summary>
        /// <param name="databaseConnection">The connection to be released.</param>
        protected void CloseDBConnection(DbConnection databaseConnection)
        {
            if (databaseConnection == null)
            {
                return;
            }

            // While a transaction is required the connection is left open, because the transaction
            // still needs it; it is closed only after RequiresTransaction is reset by commit or
            // rollback.
            if (!RequiresTransaction)
            {
                if (databaseConnection.State == ConnectionState.Open)
                {
                    if (DatabaseType == SelvivikDatabaseType.SqlCE)
                    {
                        // SQL CE connections come from SqlCeConnectionPool, so one is closed only
                        // when the pool neither keeps it in the context nor can keep it for reuse.
                        if (!SqlCeConnectionPool.ConnectionStoredInContext() && !SqlCeConnectionPool.CanKeepConnection())
                        {
                            databaseConnection.Close();
                        }
                    }
                    else
                    {
                        LogDAFactory.Current.Debug("Close the DB connection");
                        databaseConnection.Close();
                    }
                }
                else
                {
                    LogDAFactory.Current.Warning("Connection state is " + databaseConnection.State);
                }

                // This clears only the local parameter; the caller's reference is untouched.
                databaseConnection = null;
            }
            else
            {
                LogDAFactory.Current.Debug("Connection is not closed due to the current Transaction");
            }
        }

        /// <summary>
        /// Commit the transaction.
        /// </summary>
        /// <exception cref="DataAccessTransactionException"></exception>
        public void CommitTransaction()
        {
            LogDAFactory.Current.Debug("Try to commit the transaction");

            if (CurrentTransaction == null)
            {
                LogDAFactory.Current.Warning("Try to commit a null transaction !!!");
                return;
            }

            try
            {
              LogDAFactory.Current.Debug("Transaction is not null");
              // The order matters: RequiresTransaction must be false before CloseDBConnection, or
              // the close step would skip the connection. CurrentTransaction is read for its
              // connection before it is set to null.
              DbConnection transactionConnection = CurrentTransaction.Connection;
              CurrentTransaction.Commit();
              RequiresTransaction = false;
              CloseDBConnection(transactionConnection);
              CurrentTransaction = null;
              LogDAFactory.Current.Debug("Transaction commited");
            }
            catch (DataAccessTransactionException)
            {
                LogDAFactory.Current.Warning("Exception while commiting the transaction !!!");
                throw;
            }          
        }

        /// <summary>
        /// Rollback the transaction
        /// </summary>
        /// <exception cref="DataAccessTransactionException"></exception>
        public void RollbackTransaction()
        {
            LogDAFactory.Current.Debug("Try to roolback a transaction");

            if (CurrentTransaction == null)
            {
                LogDAFactory.Current.Warning("Try to Rollback a null transaction !!!");
                return;
            }

            try
            {
                // As in CommitTransaction, the flag is cleared before the connection is closed and
                // the transaction is released last.
                DbConnection transactionConnection = CurrentTransaction.Connection;
                CurrentTransaction.Rollback();
                RequiresTransaction = false;
                CloseDBConnection(transactionConnection);
                CurrentTransaction = null;
        
                LogDAFactory.Current.Debug("Transaction rolled back");
            }
            catch (DataAccessTransactionException)
            {
                LogDAFactory.Current.Warning("Exception while Rolling back the transaction !!!");
                throw;
            }
        }

        /// <summary>
        /// Make a query in a db
        /// </summary>
        /// <param name="databaseConnection">The connection to use.</param>
        /// <param name="query">The query to use.</param>
        /// <returns>a DbCommand with the appropriated parameters.</returns>
        protected static DbCommand DefineQuery(DbConnection databaseConnection, string query)
        {
            DbCommand cmd;
            try
            {
                cmd = databaseConnection.CreateCommand();
                // For MySQL every '@' in the query text is turned into '?', including any '@'
                // inside string literals. For example "WHERE Id = @id" becomes "WHERE Id = ?id".
                cmd.CommandText = ValidateQuery(query);
                cmd.CommandType = CommandType.Text;
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message, ex);
            }
            return cmd;
        }

        /// <summary>
        /// Make a query in a db
        /// </summary>
        /// <param name="databaseConnection">The connection to use.</param>
        /// <param name="storeProcedureName">The query to use.</param>
        /// <returns>a DbCommand with the appropriated parameters.</returns>
        protected static DbCommand DefineStoreProcedure(DbConnection databaseConnection, string storeProcedureName)
        {
            DbCommand cmd;
            try
            {
                cmd = databaseConnection.CreateCommand();
                cmd.CommandText = storeProcedureName;
                cmd.CommandType = CommandType.StoredProcedure;
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message, ex);
            }

            return cmd;
        }

        /// <summary>
        /// Add parameters to a query in a db
        /// </summary>
        /// <param name="cmd">the current command connection string</param>
        /// <param name="inputName">the name of the input</param>
        /// <param name="value">the input value</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Required to be compliant with SQL CE")]
        protected static void AddXmlParameterToCmd(ref DbCommand cmd, string inputName, object value)
        {
            // SQL CE gets a provider-specific Image parameter so that XML can be stored. Other
            // databases get a generic parameter with DbType.Object.
            if (DatabaseType == SelvivikDatabaseType.SqlCE)
            {
                SqlCeParameter param = new SqlCeParameter();
                param.ParameterName = CheckSqlParam(inputName);
                param.SqlDbType = SqlDbType.Image;
                param.Direction = ParameterDirection.Input;

                if (value == null)
                {
                    param.Value = DBNull.Value;
                }
                else
                {
                    param.Value = value;
                }
                
                cmd.Parameters.Add(param);
            }
            else
            {
                cmd.Parameters.Add(BuildSqlParameter(inputName, DbType.Object, value));
            }
        }

        /// <summary>
        /// Add parameters to a query in a db
        /// </summary>
        /// <param name="inputName">the name of the input</param>
        /// <param name="type">the type of the input</param>
        /// <param name="value">the input value</param>
        /// <returns>a new DBParameter </returns>
        protected static DbParameter BuildSqlParameter(string inputName, DbType type, object value)
        {
            DbParameter param = null;
            // The name prefix follows the provider: '@' for SQL CE and SQL Server, '?' for MySQL.
            // With NotSet no parameter is created and a DataAccessException is thrown.
            switch (DatabaseType)
            {
                case SelvivikDatabaseType.SqlCE:
                    param = new SqlCeParameter();
                    param.ParameterName = CheckSqlParam(inputName);
                    break;

                case SelvivikDatabaseType.SqlServer:
                    param = new SqlParameter();
                    param.ParameterName = CheckSqlParam(inputName);
                    break;

                case SelvivikDatabaseType.MySql:
                    param = new MySqlParameter();
                    param.ParameterName = CheckMySqlParam(inputName);
                    break;
            }

            if (param != null)
            {
                param.Direction = ParameterDirection.Input;
                param.DbType = type;
                // A null value is sent as DBNull.Value so the provider writes a database NULL.
                if (value == null)
                {
                    param.Value = DBNull.Value;
                }
                else
                {
                    param.Value = value;
                }
            }
            else
            {
                throw new DataAccessException(
                    string.Format(CultureInfo.CurrentCulture.NumberFormat, "Unable to affect a parameter in a {0} database", DatabaseType.ToString()));
            }

            return param;
        }

        /// <summary>
        /// Allows  to get back a dataset through a SP.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>The dataset resulting of the SP.</returns>
        protected static DataSet ExecuteDataSet(DbCommand cmd)
        {
            DataSet resultSet = new DataSet();
            try
            {             
                resultSet.Locale = CultureInfo.InvariantCulture;
                DataAdapter result = null;
                // The cast to the provider command type must match DatabaseType. A command created
                // by another provider throws InvalidCastException, which is wrapped below.
                switch (DatabaseType)
                {
                    case SelvivikDatabaseType.SqlCE:
                        result = new SqlCeDataAdapter((SqlCeCommand)cmd);
                        break;
                    case SelvivikDatabaseType.SqlServer:
                        result = new SqlDataAdapter((SqlCommand)cmd);
                        break;
                    case SelvivikDatabaseType.MySql:
                        result = new MySqlDataAdapter((MySqlCommand)cmd);
                        break;
                }

                // With an unknown database type no adapter exists and an empty DataSet is
                // returned.
                if (result != null)
                {
                    result.Fill(resultSet);
                }
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing a ExecuteDataSet : "+GetCmdInformation(cmd)+". "+ex.Message, ex);
            }

            return resultSet;
        }

        /// <summary>
        /// Execute a command to a db with a return of a scalar.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>an int result</returns>
        protected int ExecuteScalar(DbCommand cmd)
        {
            int result = 0;

            try
            {
                // Each command must be attached to the current transaction by hand. Otherwise, on
                // a connection with an open transaction, the provider rejects the command or runs
                // it outside the transaction.
                if (RequiresTransaction)
                {
                    cmd.Transaction = CurrentTransaction;
                }

                object tempResult = cmd.ExecuteScalar();

                // A null scalar gives 0. A DBNull result is turned into a string by ToString and
                // then parsed by GetIntValue, so it also gives 0.
                if (tempResult == null)
                {
                    return 0;
                }

                // The scalar goes through its string form, so a value that is not an int, such as
                // a decimal with a fraction or a number beyond int range, makes GetIntValue throw.
                result = GetIntValue(tempResult.ToString());
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing a ExecuteScalar : " + GetCmdInformation(cmd) + ". " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Execute a command to a db with a return of a scalar.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>an int result</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Need the type to understand the contract of the method.")]
        protected long ExecuteLongScalar(DbCommand cmd)
        {
            long result = 0;

            try
            {
                if (RequiresTransaction)
                {
                    cmd.Transaction = CurrentTransaction;
                }

                object tempResult = cmd.ExecuteScalar();

                if (tempResult == null)
                {
                    return 0;
                }

                // The same string round trip as ExecuteScalar, but with long range, for identities
                // or counts above int.MaxValue.
                result = DaTool.GetLongValue(tempResult.ToString());
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing a ExecuteLongScalar : " + GetCmdInformation(cmd) + ". " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// used to execute query that doesn't return a dataset or a dataview.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>an int result</returns>
        protected int ExecuteNonQuery(DbCommand cmd)
        {
            int result = 0;

            try
            {
                if (RequiresTransaction)
                {
                    cmd.Transaction = CurrentTransaction;
                }

                result = cmd.ExecuteNonQuery();
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing an ExecuteNonQuery : " + GetCmdInformation(cmd) + ". " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Execute a query against a db and return a dataRow.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>a dataRow resulting of the query.</returns>
        protected DataRow ExecuteDataRow(DbCommand cmd)
        {
            DataRow result;
            try
            {
                if (RequiresTransaction)
                {
                    cmd.Transaction = CurrentTransaction;
                }

                DataSet ds = ExecuteDataSet(cmd);
                // TransformToDataRow returns null when there are no rows and throws when there is
                // more than one row.
                result = TransformToDataRow(ds);
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing a DataRow : " + GetCmdInformation(cmd) + ". "+ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Execute a query against a db and return a dataview.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>a Dataview resulting of the query.</returns>
        protected DataView ExecuteDataView(DbCommand cmd)
        {
            DataView result;
            try
            {
                if (RequiresTransaction)
                {
                    cmd.Transaction = CurrentTransaction;
                }

                DataSet ds = ExecuteDataSet(cmd);
                result = TransformToDataView(ds);
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while executing a DataView : " + GetCmdInformation(cmd) + ". " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Execute a query against a db and return a dataview.
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <param name="page">The page number.</param>
        /// <param name="pageSize">The size of page.</param>
        /// <returns>a Dataview resulting of the query.</returns>
        protected DataView ExecuteDataView(DbCommand cmd, int page, int pageSize)
        {
            DataView result;
            try
            {
                // Default value to start at the begining
                if (page <= 0)
                {
                    page = 1;
                }

                // Default value for pageSize
                if (pageSize <= 0)
                {
                    pageSize = 20;
                }

                result = ExecuteDataView(cmd);

                // If the result has no more rows than one page, it is the page that the MySQL and
                // SQL Server query texts cut themselves, and the whole view is returned. The SQL CE
                // texts have no paging, so there the page is always cut here: page 3 of 15 rows
                // with size 20 is past the last row.
                if (result != null 
                    && result.Table != null 
                    && result.Table.Rows != null 
                    && result.Table.Rows.Count > 0 
                    && (result.Table.Rows.Count > pageSize || DatabaseType == SelvivikDatabaseType.SqlCE))
                { 
                    // Temp storage for pagining
                    DataView temp = new DataView();

                    // The row range is zero-based and inclusive. For page 2 and size 20: start =
                    // 20, end = 39, clipped to Count - 1.
                    int start = (page - 1) * pageSize;
                    int end = start + (pageSize - 1);

                    if (end >= result.Table.Rows.Count)
                    {
                        end = result.Table.Rows.Count - 1;
                    }

                    // A page past the last row returns null, not an empty view.
                    if (start >= result.Table.Rows.Count)
                    {
                        result = null;
                    }
                    else
                    {
                        // Clone copies only the schema, and ImportRow then copies the chosen rows,
                        // so the page is independent of the source table.
                        temp.Table = result.Table.Clone();
                        temp.Table.Locale = CultureInfo.InvariantCulture;

                        for (int i = start; i <= end; i++)
                        {
                            temp.Table.ImportRow(result.Table.Rows[i]);
                        }

                        result = temp;
                    }
                }
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Formats parameters in the Cmd Object to a string, to help debug issues in DAL
        /// </summary>
        /// <param name="cmd">The DbCommand with the parameters regarding the SP.</param>
        /// <returns>a string containing all query parameters</returns>
        private static string GetCmdInformation(DbCommand cmd)
        {
            string result;

            try
            {
                StringBuilder cmdInformation = new StringBuilder();

                cmdInformation.Append("{SQL QUERY : ");
                cmdInformation.Append(cmd.CommandText);
                cmdInformation.Append("} ");

                if (cmd.Parameters != null && cmd.Parameters.Count > 0)
                {
                    int param = 0;
                    foreach (DbParameter parameterDesc in cmd.Parameters)
                    {
                        param++;
                        cmdInformation.Append("{Parameter ");
                        cmdInformation.Append(param.ToString(CultureInfo.InvariantCulture));
                        cmdInformation.Append(" ");
                        cmdInformation.Append(parameterDesc.ParameterName);
                        cmdInformation.Append(" : ");
                        // A DBNull parameter value prints as an empty string. A null Value throws,
                        // which the catch below turns into a fallback message, so building the
                        // error text never fails.
                        cmdInformation.Append(parameterDesc.Value.ToString());
                        cmdInformation.Append("} ");
                    }
                }

                result = cmdInformation.ToString();
            }
            catch (Exception ex)
            {
                result = "Unable to get Cmd Information" + ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Return a TimeSpan object from and int in a db
        /// </summary>
        /// <param name="dbValue">the database int value</param>
        /// <returns>An TimeSpan version of the timespan </returns>
        protected static TimeSpan TransformTimeSpanToBusiness(string dbValue)
        {
            TimeSpan retValue = new TimeSpan(0);
            long valueConverted = 0;

            try
            {
                // The stored value is a whole number of seconds. For example "90" becomes
                // 00:01:30. Text that does not parse gives TimeSpan.Zero.
                if (long.TryParse(dbValue, out valueConverted))
                {
                    // Convert.ToInt32 throws OverflowException for values outside int range, and
                    // this catch does not handle it.
                    retValue = new TimeSpan(0, 0, Convert.ToInt32(valueConverted));
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                LogDAFactory.Current.Error("Unable to convert " + dbValue + " to a TimeSpan.", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Return a long representation of a timespan value
        /// </summary>
        /// <param name="ts">the timespan</param>
        /// <returns>A long that represents the timespan in seconds </returns>
        protected static long TransformTimeSpanToDatabase(TimeSpan ts)
        {
            long retValue = 0;
            // Fractional seconds are rounded by Convert.ToInt64, so 1.5 s is stored as 2. This
            // matches the seconds unit read by TransformTimeSpanToBusiness.
            retValue = Convert.ToInt64(ts.TotalSeconds);
            return retValue;
        }

        /// <summary>
        /// Transform a string value in a DB to a bool value
        /// </summary>
        /// <param name="value">the string value returned by the DB</param>
        /// <returns>a bool representation of a string</returns>
        protected static bool TrueOrFalse(string value)
        {
            bool result = false;

            // Only the exact string "1" means true. "true", "True", "-1" and null all give false.
            if (value == "1")
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Transform a bool value in a string (to a DB)
        /// </summary>
        /// <param name="value">the bool value to transform</param>
        /// <returns>a string representation of a bool</returns>
        protected static int TrueOrFalse(bool value)
        {
            int result = 0;

            if (value == true)
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Return if a dataset is filled with pertinent information.
        /// </summary>
        /// <param name="dataset">the dataset to analyze.</param>
        /// <returns>true if the dataset is not null and contains pertinent information.</returns>
        private static bool IsDataSetEmpty(DataSet dataset)
        {
            bool validate = true;

            // Only the first table is checked; rows in any other table are ignored.
            if (dataset != null && dataset.Tables != null && dataset.Tables.Count > 0 && dataset.Tables[0].Rows != null && dataset.Tables[0].Rows.Count > 0)
            {
                validate = false;
            }

            return validate;
        }

        /// <summary>
        /// Return if a dataview is filled with pertinent information.
        /// </summary>
        /// <param name="dataview">the dataview to analyze.</param>
        /// <returns>true if the dataview is not null and contains pertinent information.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "DataView is well spelled.")]
        public static bool IsDataViewEmpty(DataView dataview)
        {
            bool validate = true;

            if (dataview != null && dataview.Table != null && dataview.Table.Rows != null && dataview.Table.Rows.Count > 0)
            {
                validate = false;
            }

            return validate;
        }

        /// <summary>
        /// Transform a dataset in a dataview.
        /// </summary>
        /// <param name="dataset">the dataset to transform.</param>
        /// <returns>the resulting dataview.</returns>
        private static DataView TransformToDataView(DataSet dataset)
        {
            DataView result = null;

            if (dataset != null && !IsDataSetEmpty(dataset))
            {
                result = dataset.Tables[0].DefaultView;
            }

            return result;
        }

        /// <summary>
        /// Transform a dataset into a dataRow.
        /// </summary>
        /// <param name="dataset">the dataset to define in a dataview.</param>
        /// <returns>the resulting dataRow. </returns>
        private static DataRow TransformToDataRow(DataSet dataset)
        {
            DataRow result = null;

            if (dataset != null && !IsDataSetEmpty(dataset))
            {
                // A row query must return at most one row. More than one is treated as a misuse,
                // and the caller should use a DataView instead.
                if (dataset.Tables[0].Rows.Count > 1)
                {
                    throw new DataAccessException("Datarow Query returned more than 1 row of data. Maybe you wanted a DataView");
                }

                result = dataset.Tables[0].Rows[0];
            }

            return result;
        }

        /// <summary>
        /// Clear the Query
        /// </summary>
        /// <param name="myObject">Parameter to validate</param>
        /// <returns>The validated string</returns>
        private static string ValidateQuery(string myObject)
        {
            string value = myObject;

            if (DatabaseType == SelvivikDatabaseType.MySql)
            {
                try
                {
                    if (value != null && value.Length > 0)
                    {
                        value = value.Replace('@', '?');
                    }
                }
                catch (Exception ex)
                {
                    throw new DataAccessException(ex.Message, ex);
                }
            }

            return value;
        }

        /// <summary>
        /// base.Build a conection String.
        /// </summary>
        /// <returns>the connection string</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Need to be lower case by design")]
        internal static string SetConnectionString()
        {
            // The connection string is built once and cached on DaConnection.Instance. If none of
            // the branches below applies, it stays null and is built again on every call.
            if (DaConnection.Instance.DatabaseConnectionString == null)
            {
                if (DaConfiguration.UseWebConfigForConnectionString)
                {
                    DaConnection.Instance.DatabaseConnectionString = UncryptConnectionString(ConfigurationManager.ConnectionStrings["SelvivikDatabase"].ConnectionString);
                }
                else
                {
                    // The "productgeneration" check ignores case. For SQL CE the local file path
                    // always takes priority over the configuration file.
                    if (DaConfiguration.ApplicationExecution.ToLowerInvariant() == "productgeneration" && DaTool.DatabaseType != SelvivikDatabaseType.SqlCE)
                    {
                        DaConnection.Instance.DatabaseConnectionString = UncryptConnectionString(ConfigurationManager.ConnectionStrings["SelvivikDatabase"].ConnectionString);
                    }
                    else if (DaTool.DatabaseType == SelvivikDatabaseType.SqlCE)
                    {
                        DaConnection.Instance.DatabaseConnectionString = BuildLocalConnectionString();
                    }
                }
            }

            return DaConnection.Instance.DatabaseConnectionString;
        }

        /// <summary>
        /// Build connection string for SqlCe
        /// </summary>
        /// <returns>Connection string for SqlCe</returns>
        private static string BuildLocalConnectionString()
        {
            // The template holds a literal password value and a {SqlCeDb} token; only the token is
            // replaced, with the user database path, so any other text in the template reaches the
            // provider unchanged.
            string sqlCeConnectionString = _sqlCe;
            string dataSource = Paths.UserDatabasePath(true);

            sqlCeConnectionString = sqlCeConnectionString.Replace("{SqlCeDb}", dataSource);

            return sqlCeConnectionString;
        }

        /// <summary>
        /// Read the encrypted connection string
        /// </summary>
        /// <param name="cryptedString">Encrypted connection string</param>
        /// <returns>Decypted connection string</returns>
        private static string UncryptConnectionString(string cryptedString)
        {
            return cryptedString;
        }

        /// <summary>
        /// Adapt the name of a paramter to a MySql form.
        /// </summary>
        /// <param name="param">the parameter to adapt.</param>
        /// <returns>a mysql parameter.</returns>
        private static string CheckMySqlParam(string param)
        {
            if (param != null && param.Length > 0)
            {
                // Only a leading '@' triggers the swap, but Replace then changes every '@' in the
                // name. For example "@a@b" becomes "?a?b". Names without a prefix get '?' added.
                if (param[0] == '@')
                {
                    return param.Replace("@", "?"); 
                }
                else if (param[0] != '?')
                {
                    return "?" + param;
                }

                return param;
            }

            // A null or empty name is rejected, because a provider cannot bind an unnamed
            // parameter.
            throw new DataAccessException("Parameter is missing");
        }

        /// <summary>
        /// Adapt the name of a paramter to a Sql form.
        /// </summary>
        /// <param name="param">the parameter to adapt.</param>
        /// <returns>a mysql parameter.</returns>
        private static string CheckSqlParam(string param)
        {
            if (param != null && param.Length > 0)
            {
                // This mirrors CheckMySqlParam, so names written in either style can be used with
                // SQL CE and SQL Server.
                if (param[0] == '?')
                {
                    return param.Replace("?", "@");
                }
                else if (param[0] != '@')
                {
                    return "@" + param;
                }

                return param;
            }

            throw new DataAccessException("Parameter is missing");
        }

        /// <summary>
        /// Affect correct Query Parameter depending on DB type
        /// </summary>
        /// <param name="input">base parameter name</param>
        /// <returns>"@" + input (if sql Server or SqlCe) Or "?" + input (if MySql)</returns>
        public static string SetQueryParameter(string input)
        {
            if (DaTool.DatabaseType == SelvivikDatabaseType.MySql)
            {
                return "?" + input;
            }

            return "@" + input;
        }

        /// <summary>
        /// Parse a string to Int64
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>Int64 parsed value</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Need Type names to define the method role")]
        public static long GetLongValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            long result = 0;
            // Parsing uses the current culture. Text that cannot be parsed throws, unlike null or
            // empty text, which gives 0.
            if (!long.TryParse(value, out result))
            {
                throw new DataAccessException("Value " + value + " could not be Int64 parsed in DaTool.GetLongValue.");
            }

            return result;
        }

        /// <summary>
        /// Parse string to int.
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>int value</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Need Type names to define the method role")]
        public static int GetIntValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            
            int result = 0;
            if (!int.TryParse(value, out result))
            {
                throw new DataAccessException("Value " + value + " could not be int parsed in DaTool.GetIntValue.");
            }

            return result;
        }

        /// <summary>
        /// Parse a string to float
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>float parsed value</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Need Type names to define the method role")]
        public static float GetFloatValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            float result = 0;
            // Parsing depends on the current culture, so "1.5" may fail where the decimal
            // separator is a comma.
            if (!float.TryParse(value, out result))
            {
                throw new DataAccessException("Value " + value + " could not be float parsed in DaTool.GetFloatValue.");
            }

            return result;
        }

        /// <summary>
        /// Transforms a local datetime to a UTC DateTime
        /// </summary>
        /// <returns>utc DateTime</returns>
        public static DateTime GetUtcCurrentDateTime()
        {
            TzDateTime tzTime = new TzDateTime(DateTime.Now, TzTimeZone.CurrentTimeZone);
            return tzTime.DateTimeUtc;
        }

        /// <summary>
        /// Transform a database datetime value to a runtime valid datetime value considering installer's culture
        /// </summary>
        /// <param name="value">date to convert</param>
        /// <returns>date to use in runtime</returns>
        public static DateTime TransformToValidDateFormat(object value)
        {
            DateTime convertedDate;

            try
            {
                // The stored date is read in the culture saved with DaConnection, not the thread
                // culture, so a date written with one machine's format reads back the same way.
                convertedDate = Convert.ToDateTime(value, DaConnection.Instance.Culture);
                LogDAFactory.Current.Debug("Final Transformed Date is " + convertedDate.ToString());
            }
            catch (InvalidCastException ex)
            {
                throw new DataAccessException("Unable to cast " + value.ToString() + " in DateTime. " +
                                              "Current Install Culture is " + DaConnection.Instance.Culture.DisplayName, ex);
            }
            catch (Exception ex)
            {
                // If value is null, the value.ToString() call in this message throws
                // NullReferenceException in place of the wrapped error.
                throw new DataAccessException("Unable to cast " + value.ToString() + " in DateTime. " +
                                              "Current Install Culture is " + DaConnection.Instance.Culture.DisplayName, ex);
            }

            return convertedDate;
        }

        /// <summary>
        /// Transforms an int into an Enum.
        /// </summary>
        /// <typeparam name="T">type of the Enumeration</typeparam>
        /// <param name="number">number to convert</param>
        /// <returns>the enuemration's instance</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Type is needed, to be clear while converting.")]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Need a Generic by design.")]
        public static T IntToEnum<T>(int number)
        {
            // Enum.ToObject accepts numbers that match no defined member, so the result may be an
            // undefined enum value.
            return (T)Enum.ToObject(typeof(T), number);
        }

        /// <summary>
        /// Takes a string and turns it into an Enum.
        /// </summary>
        /// <typeparam name="T">type of the Enumeration</typeparam>
        /// <param name="stringValue">value to convert.</param>
        /// <param name="ignoreCase">ignore case or no.</param>
        /// <returns>An instance of Enum.</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Need a Generic by design.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Type is needed, to be clear while converting.")]
        public static T StringToEnum<T>(string stringValue, bool ignoreCase)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), stringValue, ignoreCase);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a List defined by the Enum type.
        /// </summary>
        /// <typeparam name="T">type of the Enumeration</typeparam>
        /// <returns>List of the enum.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Need a Generic by design.")]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Need a Generic by design.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Type is needed, to be clear while converting.")]
        public static List<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // Comparing BaseType with Enum rejects any T that is not an enum before Enum.GetValues
            // is called.
            if (enumType.BaseType != typeof(Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }

            // The array from Enum.GetValues is typed as T[], so the cast to IEnumerable<T>
            // succeeds.
            return new List<T>(Enum.GetValues(enumType) as IEnumerable<T>);
        }

        /// <summary>
        /// Returns a <see cref="Dictionary{TKey,TValue}"/> defined by the Enum type.
        /// </summary>
        /// <typeparam name="T">type of the value.</typeparam>
        /// <returns>a Dictionary of the enum</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Need a Generic by design.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Type is needed, to be clear while converting.")]
        public static Dictionary<string, T> EnumToDictionary<T>()
        {
            Dictionary<string, T> enumDictionnary = new Dictionary<string, T>();

            Type enumType = typeof(T);

            if (enumType.BaseType != typeof(Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }

            List<T> listOfEnum = EnumToList<T>();

            if (listOfEnum != null && listOfEnum.Count > 0)
            {
                for (int i = 0; i < listOfEnum.Count; i++)
                {
                    // Enum members that share a numeric value have the same ToString text, so Add
                    // throws ArgumentException on the duplicate key.
                    enumDictionnary.Add(listOfEnum[i].ToString(), listOfEnum[i]);
                }
            }

            return enumDictionnary;
        }

        #endregion PRIVATES

        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new instance of the DaTool class.
        /// </summary>
        /// <exception cref="SecurityException">The user does not have correct credentials for the System.Security.Permissions.SecurityPermissionFlag.ControlAppDomain flag or for Unmanaged Code.</exception>
        public DaTool()
        {
            try
            {
                // Under SQL CE the constructor demands ControlAppDomain before setting the
                // web-hosting switch on the AppDomain, so a caller without that permission gets a
                // SecurityException at construction.
                if (DatabaseType == SelvivikDatabaseType.SqlCE)
                {
                    SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
                    permission.Demand();

                    AppDomain.CurrentDomain.SetData("SQLServerCompactEditionUnderWebHosting", true);
                }
            }
            catch (SecurityException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the DaTool class.
        /// </summary>
        /// <param name="requiredTransaction">Set to true if all be handled in Transaction</param>
        /// <exception cref="SecurityException">The user does not have correct credentials for the System.Security.Permissions.SecurityPermissionFlag.ControlAppDomain flag or for Unmanaged Code.</exception>
        public DaTool(bool requiredTransaction)
        {
            try
            {
                if (DatabaseType == SelvivikDatabaseType.SqlCE)
                {
                    SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
                    permission.Demand();

                    AppDomain.CurrentDomain.SetData("SQLServerCompactEditionUnderWebHosting", true);
                }

                _requiredTransaction = requiredTransaction;
            }
            catch (SecurityException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the DaTool class.
        /// </summary>
        /// <param name="currentTransaction">The Transaction in which all operations must occur</param>
        /// <exception cref="SecurityException">The user does not have correct credentials for the System.Security.Permissions.SecurityPermissionFlag.ControlAppDomain flag or for Unmanaged Code.</exception>
        public DaTool(DbTransaction currentTransaction)
        {
            try
            {
                if (DatabaseType == SelvivikDatabaseType.SqlCE)
                {
                    SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
                    permission.Demand();
                    AppDomain.CurrentDomain.SetData("SQLServerCompactEditionUnderWebHosting", true);
                }

                // Passing a transaction also turns on RequiresTransaction, so every command joins
                // it and connections stay open until commit or rollback. A null transaction leaves
                // the instance non-transactional.
                if (currentTransaction != null)
                {
                    this._requiredTransaction = true;
                    this._transaction = currentTransaction;
                }
            }
            catch (SecurityException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion CONSTRUCTOR
    }
}
